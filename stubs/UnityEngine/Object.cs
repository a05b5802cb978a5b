// Stand-in for the engine's UnityEngine.Object: names, Instantiate, deferred Destroy and the engine's null comparison.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		internal bool destroyQueued;
		string objectName;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public static bool operator ==(Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if(aNull || bNull) { return aNull && bNull; }
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) {
			if(obj != null) { Player.QueueDestroy(obj); }
		}
		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// The root of the target's hierarchy is kept even when the target is a child; the
			// engine applies this only to root objects or components on them.
			if(go != null) { go.transform.root.gameObject.keep = true; }
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static Object Instantiate(Object original) {
			if(!(original is GameObject) && !(original is Component)) { return (Object)original.MemberwiseClone(); }
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			foreach(var pair in map) {
				if(pair.Key is Component from && !(from is Transform)) { CopyFields(from, (Component)pair.Value, map); }
			}
			copy.transform.position = source.transform.position;
			copy.transform.rotation = source.transform.rotation;
			copy.transform.localScale = source.transform.localScale;
			copy.SetActive(source.activeSelf);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			var copy = new GameObject(source.name + (parent == null ? "(Clone)" : ""), false);
			copy.selfActive = parent == null ? false : source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			if(parent != null) {
				copy.transform.SetParent(parent, false);
				copy.transform.localPosition = source.transform.localPosition;
				copy.transform.localRotation = source.transform.localRotation;
				copy.transform.localScale = source.transform.localScale;
			}
			foreach(Component c in source.components) {
				if(c is Transform) { continue; }
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(n);
				map[c] = n;
			}
			foreach(Transform child in source.transform) { CloneTree(child.gameObject, copy.transform, map); }
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			if(from is Behaviour b) { ((Behaviour)to).isEnabled = b.isEnabled; }
			for(Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				bool all = t.Assembly == typeof(Object).Assembly;
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if(!all && !Player.IsSerialized(f)) { continue; }
					f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
				}
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth) {
			if(v == null || v is string || v.GetType().IsValueType || v is Delegate) { return v; }
			if(v is Object o) { return map.TryGetValue(o, out Object m) ? m : o; }
			// From the fifth level of nested arrays, lists or classes on, the copy gets the same
			// instance as the original rather than a new one, while the engine copies serialized
			// nesting deeper than this.
			if(depth > 4) { return v; }
			if(v is Array a) {
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for(int i = 0; i < a.Length; i++) { n.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i); }
				return n;
			}
			if(v is IList list && v.GetType().IsGenericType) {
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach(object e in list) { n.Add(CopyValue(e, map, depth + 1)); }
				return n;
			}
			if(v.GetType().IsDefined(typeof(SerializableAttribute), false) && v.GetType().GetConstructor(Type.EmptyTypes) != null) {
				object n = Activator.CreateInstance(v.GetType());
				foreach(FieldInfo f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					f.SetValue(n, CopyValue(f.GetValue(v), map, depth + 1));
				}
				return n;
			}
			return v;
		}
	}

	public enum SendMessageOptions {
		RequireReceiver,
		DontRequireReceiver
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute {
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute {
	}
}
