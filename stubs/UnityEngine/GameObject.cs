// Stand-in for the engine's GameObject: components, the hierarchy's active state and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool selfActive = true;
		internal bool keep;

		public GameObject(string name) : this(name, true) {
		}
		internal GameObject(string name, bool active) {
			this.name = name;
			selfActive = active;
			Attach(new Transform());
			Player.roots.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy {
			get { return selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if(selfActive == value) { return; }
			bool was = activeInHierarchy;
			selfActive = value;
			if(!was && activeInHierarchy) { Activate(); }
			else if(was && !activeInHierarchy) { Deactivate(); }
		}

		internal void Attach(Component c) {
			c.owner = this;
			components.Add(c);
		}

		// Awake and OnEnable for this object and its children as they become active.
		internal void Activate() {
			if(!activeInHierarchy) { return; }
			foreach(Component c in components.ToArray()) { c.Activated(); }
			foreach(Transform child in transform.children.ToArray()) { child.gameObject.Activate(); }
		}
		internal void Deactivate() {
			foreach(Transform child in transform.children.ToArray()) {
				if(child.gameObject.selfActive) { child.gameObject.Deactivate(); }
			}
			foreach(Component c in components.ToArray()) { c.Deactivated(); }
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if(activeInHierarchy) { c.Activated(); }
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) {
			foreach(Component c in components) {
				if(type.IsInstanceOfType(c) && !c.destroyed) { return c; }
			}
			return null;
		}
		public T[] GetComponents<T>() { return components.FindAll(c => c is T && !c.destroyed).ConvertAll(c => (T)(object)c).ToArray(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			var found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}
		void Collect<T>(List<T> found, bool includeInactive) {
			if(!includeInactive && !activeInHierarchy) { return; }
			found.AddRange(GetComponents<T>());
			foreach(Transform child in transform.children) { child.gameObject.Collect(found, includeInactive); }
		}

		/// <summary>
		/// Only a whole name matches here; the engine also reads a name containing '/' as a path
		/// down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) {
			foreach(GameObject go in Player.AllObjects()) {
				if(go.name == name && go.activeInHierarchy) { return go; }
			}
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			bool received = false;
			if(activeInHierarchy) {
				foreach(Component c in components.ToArray()) {
					received |= Player.Call(c, methodName, value);
				}
			}
			if(!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}
		// To the object and each of its parents.
		public void SendMessageUpwards(string methodName, object value) {
			bool received = false;
			for(Transform t = transform; t != null; t = t.parent) {
				if(t.gameObject.activeInHierarchy) {
					foreach(Component c in t.gameObject.components.ToArray()) { received |= Player.Call(c, methodName, value); }
				}
			}
			if(!received) { Debug.LogError("SendMessage " + methodName + " has no receiver!"); }
		}
	}
}
