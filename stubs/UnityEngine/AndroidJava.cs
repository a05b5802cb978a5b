// Stand-in for the engine's Android bridge: there is no device; each call is recorded in Calls as
// "class.method(arguments)" and answers a blank object or the default value.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class AndroidJavaObject : IDisposable {
		public static readonly List<string> Calls = new List<string>();
		readonly string className;

		internal AndroidJavaObject(string className) {
			this.className = className;
		}

		public T Call<T>(string method, params object[] args) { return Record<T>(method, args); }
		public void CallStatic(string method, params object[] args) { Record<object>(method, args); }
		public T CallStatic<T>(string method, params object[] args) { return Record<T>(method, args); }
		public T GetStatic<T>(string field) { return Record<T>(field, new object[0]); }
		public void Dispose() {
		}

		T Record<T>(string member, object[] args) {
			Calls.Add(className + "." + member + "(" + string.Join(", ", args) + ")");
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(typeof(T).Name) : default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {
		}
	}
}
