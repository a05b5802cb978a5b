// Not an engine API: the host's part of the engine stand-in. The frame loop (Frame, Run, Reset), scene
// builders registered by name, messages by reflection, and Fill/Create, which set a component's unset
// serialized references as a scene file would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Player {
		public const float FrameTime = 1f / 60f;
		internal static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> destroys = new List<Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();
		static readonly System.Collections.Concurrent.ConcurrentQueue<Action> posted = new System.Collections.Concurrent.ConcurrentQueue<Action>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static string nextScene;

		// Set by Application.Quit: the host's loop stops.
		public static bool Quitting { get; internal set; }

		// What Resources.Load answers for that path. A GameObject becomes a prefab: out of the scene, active as its clones start.
		public static void RegisterResource(string path, Object asset) {
			resources[path] = asset;
			if(asset is GameObject go) {
				roots.Remove(go);
				go.selfActive = true;
			}
		}
		static bool nextAdditive;

		// The builder creates the objects of the scene loaded under that name.
		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

		// Ends the run as a phone closes the app (it is paused first), then empties the engine.
		public static void Reset() {
			SendToAll("OnApplicationPause", true);
			foreach(GameObject root in roots.ToArray()) { DestroyNow(root); }
			coroutines.Clear();
			destroys.Clear();
			posted.Clear();
			ObveZa.MonoBehaviour.WWW.Json.JsonOperation.running.Clear();
			scenes.Clear();
			resources.Clear();
			nextScene = null;
			Quitting = false;
			Application.loadedLevelName = "";
			Time.time = Time.realtimeSinceStartup = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Input.held.Clear();
			Input.pressed.Clear();
			Input.released.Clear();
			Input.touches.Clear();
			Random.InitState(0);
			PlayerPrefs.Reload();
			AndroidJavaObject.Calls.Clear();
		}

		public static void Run(int frames) {
			for(int i = 0; i < frames && !Quitting; i++) { Frame(); }
		}

		public static void Frame() {
			Time.frameCount++;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += FrameTime;
			foreach(Behaviour b in Behaviours()) {
				if(!b.started && b.isActiveAndEnabled) {
					b.started = true;
					Call(b, "Start", null);
				}
			}
			foreach(Behaviour b in Behaviours()) {
				if(b.started && b.isActiveAndEnabled && !b.destroyed) { Call(b, "Update", null); }
			}
			Resume(false);
			while(posted.TryDequeue(out Action action)) { action(); }
			foreach(Behaviour b in Behaviours()) {
				if(b.started && b.isActiveAndEnabled && !b.destroyed) { Call(b, "LateUpdate", null); }
			}
			Resume(true);
			foreach(Object o in destroys.ToArray()) { DestroyNow(o); }
			destroys.Clear();
			if(nextScene != null) { LoadNow(); }
			Input.pressed.Clear();
			Input.released.Clear();
		}

		// A message to every active behaviour, as the engine sends OnApplicationPause and OnApplicationQuit.
		internal static void SendToAll(string name, object arg) {
			foreach(Behaviour b in Behaviours()) {
				if(b.isActiveAndEnabled) { Call(b, name, arg); }
			}
		}

		// Runs an action on the frame loop, in the next frame's update; any thread may post.
		internal static void Post(Action action) { posted.Enqueue(action); }

		internal static IEnumerable<GameObject> AllObjects() {
			var all = new List<GameObject>();
			foreach(GameObject root in roots.ToArray()) { AddTree(root.transform, all); }
			return all;
		}
		static void AddTree(Transform t, List<GameObject> all) {
			all.Add(t.gameObject);
			foreach(Transform child in t.children) { AddTree(child, all); }
		}
		static List<Behaviour> Behaviours() {
			var list = new List<Behaviour>();
			foreach(GameObject go in AllObjects()) {
				foreach(Component c in go.components) {
					if(c is Behaviour b) { list.Add(b); }
				}
			}
			return list;
		}

		// Calls a message on one component, private methods included; an IEnumerator result runs as a coroutine.
		internal static bool Call(Component c, string name, object arg) {
			MethodInfo m = Method(c.GetType(), name, arg?.GetType());
			if(m == null || c.destroyed) { return false; }
			object result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
			if(result is IEnumerator routine && c is MonoBehaviour mb) { StartCoroutine(mb, routine); }
			return true;
		}
		// Of overloads, the one whose parameter takes the argument, as the engine picks it.
		static MethodInfo Method(Type type, string name, Type argType) {
			if(methods.TryGetValue((type, name, argType), out MethodInfo found)) { return found; }
			MethodInfo other = null;
			for(Type t = type; t != null && found == null; t = t.BaseType) {
				foreach(MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					ParameterInfo[] ps = m.GetParameters();
					if(m.Name != name || ps.Length > 1) { continue; }
					if(ps.Length == 0 || argType == null || ps[0].ParameterType.IsAssignableFrom(argType)) {
						found = m;
						break;
					}
					other = other ?? m;
				}
			}
			methods[(type, name, argType)] = found ?? other;
			return found ?? other;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			var co = new Coroutine(owner, routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}
		internal static void StopCoroutines(MonoBehaviour owner) {
			foreach(Coroutine co in coroutines) {
				if(co.owner == owner) { co.done = true; }
			}
			coroutines.RemoveAll(co => co.done);
		}
		static void Resume(bool endOfFrame) {
			foreach(Coroutine co in coroutines.ToArray()) {
				if(co.done || (co.waiting is WaitForEndOfFrame) != endOfFrame) { continue; }
				if(co.waiting is Coroutine inner && !inner.done) { continue; }
				Step(co);
			}
			coroutines.RemoveAll(co => co.done);
		}
		static void Step(Coroutine co) {
			while(co.stack.Count > 0) {
				IEnumerator top = co.stack.Peek();
				if(!top.MoveNext()) {
					co.stack.Pop();
					continue;
				}
				if(top.Current is IEnumerator nested) {
					co.stack.Push(nested);
					continue;
				}
				co.waiting = top.Current;
				return;
			}
			co.done = true;
		}

		internal static void QueueDestroy(Object o) {
			if(!o.destroyQueued) {
				o.destroyQueued = true;
				destroys.Add(o);
			}
		}
		static void DestroyNow(Object o) {
			if(o.destroyed) { return; }
			if(o is GameObject go) {
				if(go.activeInHierarchy) { go.Deactivate(); }
				if(go.transform.parent != null) { go.transform.parent.children.Remove(go.transform); }
				roots.Remove(go);
				foreach(GameObject g in new List<GameObject>(Tree(go))) {
					foreach(Component c in g.components) {
						if(c.awoken) { Call(c, "OnDestroy", null); }
					}
				}
				foreach(GameObject g in Tree(go)) { Kill(g); }
			}
			else if(o is Component c) {
				if(c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) { Call(c, "OnDisable", null); }
				if(c.awoken) { Call(c, "OnDestroy", null); }
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				if(c is MonoBehaviour mb) { StopCoroutines(mb); }
			}
		}
		static List<GameObject> Tree(GameObject go) {
			var all = new List<GameObject>();
			AddTree(go.transform, all);
			return all;
		}
		static void Kill(GameObject go) {
			go.destroyed = true;
			foreach(Component c in go.components) {
				c.destroyed = true;
				if(c is MonoBehaviour mb) { StopCoroutines(mb); }
			}
		}

		internal static void QueueLoad(string name, bool additive) {
			nextScene = name;
			nextAdditive = additive;
		}
		static void LoadNow() {
			string name = nextScene;
			nextScene = null;
			if(!nextAdditive) {
				foreach(GameObject root in roots.ToArray()) {
					if(!root.keep) { DestroyNow(root); }
				}
				Application.loadedLevelName = name;
			}
			Debug.Log("Load scene " + name + (nextAdditive ? " (additive)" : ""));
			if(scenes.TryGetValue(name, out Action builder)) { builder(); }
			else { Debug.Log("Scene " + name + " has no builder: it is empty"); }
		}

		internal static bool IsSerialized(FieldInfo f) {
			// The engine keeps no array of more than one dimension either.
			if(f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || f.FieldType.IsArray && f.FieldType.GetArrayRank() > 1) { return false; }
			return f.IsPublic || f.IsDefined(typeof(SerializeField));
		}

		// A new component on its own object, set up by the caller, its unset references filled, then active.
		public static T Create<T>(Action<T> setup = null) where T : Component {
			var go = new GameObject(typeof(T).Name, false);
			T c = go.AddComponent<T>();
			setup?.Invoke(c);
			Fill(c);
			go.SetActive(true);
			return c;
		}

		// Gives each unset Component field the component of that type on the object or a parent, as a scene would;
		// else, as each unset GameObject or Transform field, a new blank object, a child of the component's object,
		// filled in turn to the given depth. An unset list or array is empty, as a scene's is. Set fields stay.
		public static void Fill(Component target, int depth = 4) {
			for(Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if(!IsSerialized(f) || f.GetValue(target) is object set && !(set is Object o && o == null)) { continue; }
					Type type = f.FieldType;
					if(type.IsArray) {
						f.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
					}
					else if(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
						f.SetValue(target, Activator.CreateInstance(type));
					}
					else if(type == typeof(GameObject)) {
						f.SetValue(target, Blank(target, f.Name));
					}
					else if(typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) {
						Component owner = null;
						for(Transform p = target.transform; p != null && owner == null; p = p.parent) {
							owner = p.gameObject.GetComponent(type);
							if(owner == target) { owner = null; }
						}
						if(owner != null && type != typeof(Transform)) {
							f.SetValue(target, owner);
							continue;
						}
						GameObject go = Blank(target, f.Name);
						Component c = type == typeof(Transform) ? go.transform : go.AddComponent(type);
						f.SetValue(target, c);
						if(depth > 1) { Fill(c, depth - 1); }
					}
				}
			}
		}
		static GameObject Blank(Component parent, string name) {
			var go = new GameObject(name);
			go.transform.SetParent(parent.transform, false);
			return go;
		}
	}
}
