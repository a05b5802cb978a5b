// Stand-in for the engine's Component, Behaviour and MonoBehaviour: lifecycle messages and coroutines.
using System;
using System.Collections;

namespace UnityEngine {
	public class Component : Object {
		internal GameObject owner;
		internal bool awoken;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name {
			get { return owner.name; }
			set { owner.name = value; }
		}

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
		public void SendMessageUpwards(string methodName, object value) { owner.SendMessageUpwards(methodName, value); }

		internal virtual void Activated() {
			if(!awoken) {
				awoken = true;
				Player.Call(this, "Awake", null);
			}
		}
		internal virtual void Deactivated() {
		}
	}

	public class Behaviour : Component {
		internal bool isEnabled = true;
		internal bool started;

		public bool enabled {
			get { return isEnabled; }
			set {
				if(isEnabled == value) { return; }
				isEnabled = value;
				if(!awoken || !gameObject.activeInHierarchy) { return; }
				Player.Call(this, value ? "OnEnable" : "OnDisable", null);
			}
		}
		public bool isActiveAndEnabled { get { return isEnabled && owner != null && owner.activeInHierarchy; } }

		internal override void Activated() {
			base.Activated();
			if(isEnabled && owner.activeInHierarchy && !destroyed) { Player.Call(this, "OnEnable", null); }
		}
		internal override void Deactivated() {
			if(awoken && isEnabled) { Player.Call(this, "OnDisable", null); }
		}
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartCoroutine(this, routine); }

		internal override void Deactivated() {
			base.Deactivated();
			Player.StopCoroutines(this);
		}
	}

	public class YieldInstruction {
	}

	public sealed class Coroutine : YieldInstruction {
		internal readonly MonoBehaviour owner;
		internal readonly System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
		internal object waiting;
		internal bool done;
		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			stack.Push(routine);
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction {
	}
}
