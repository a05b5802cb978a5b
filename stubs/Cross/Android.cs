// Stand-in for the Cross platform plugin's Android parts: the quit dialog's base and the ads, which report no ad loaded
// unless a test sets AdManager.IsLoaded.
using System;
using UnityEngine;

namespace Cross {
	[AttributeUsage(AttributeTargets.Field)]
	public class EnumLabel : Attribute {
		public EnumLabel(string label) {
		}
	}
}

namespace Cross.Android {
	// The quit dialog: its buttons send Positive or Negative to this object.
	public class AndroidButtonDialogQuit : MonoBehaviour {
	}

	// A plugin behind a Java class; without the Android player there is none, so nothing is called.
	public abstract class AndroidBase<T> : MonoBehaviour where T : AndroidBase<T> {
		public static T Instance;
		protected static bool Skip { get { return false; } }
		protected static bool ExistAndroidJavaObject { get { return false; } }
		protected abstract string ClassName { get; }
		protected static void CallStatic(string method, params object[] args) {
		}
		void Awake() { Instance = (T)this; }
	}
}

namespace Cross.Android.Analytics {
	// What a button reports when tapped.
	public class AnalyticsButton : MonoBehaviour {
		public string category;
		public string action;
		public string label;
	}
}

namespace Cross.Android.Ad {
	public static class AdManager {
		public static bool IsLoaded;
	}

	public class AdController : MonoBehaviour {
		// Shows the ad when one is loaded; the result tells whether it was shown.
		public void Play(Action<bool> result) { result(AdManager.IsLoaded); }
		public void Play() { Play(shown => { }); }
	}
}
