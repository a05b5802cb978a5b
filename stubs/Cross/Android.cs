// Stand-in for the Cross platform plugin's Android parts: the quit dialog's base, the ads, which report no ad loaded
// and no ad place unless a test sets AdManager.IsLoaded or AdManager.Percentages, the native plugin base, the storage
// folder and the alert dialog.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Cross {
	public enum AdSetting {
		ScreenSwitchingInterstitical
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class EnumLabel : Attribute {
		public EnumLabel(string label) {
		}
	}
}

namespace Cross.Android {
	// The Android back key: Escape runs Execute.
	public class AndroidBackButton : MonoBehaviour {
		void Update() {
			if(Input.GetKeyDown(KeyCode.Escape)) {
				Execute();
			}
		}

		protected virtual void Execute() {
		}
	}

	// The quit dialog: its buttons send Positive or Negative to this object.
	public class AndroidButtonDialogQuit : MonoBehaviour {
	}

	// A native plugin: the scene's instance, and static calls to its Java class through the engine's bridge.
	public abstract class AndroidBase<T> : MonoBehaviour where T : AndroidBase<T> {
		public static T Instance { get; private set; }
		protected static bool Skip { get { return Application.platform != RuntimePlatform.Android; } }
		protected static bool ExistAndroidJavaObject { get { return true; } }
		protected abstract string ClassName { get; }

		void Awake() {
			Instance = (T)this;
		}

		protected static void CallStatic(string method, params object[] args) {
			using(var java = new AndroidJavaClass(Instance.ClassName)) {
				java.CallStatic(method, args);
			}
		}
	}

	public static class UserData {
		// The device's external storage, where persistentDataPath is Android/data/<package>/files, as on a phone.
		public static string ExternalStorageDirectory {
			get { return Path.GetFullPath(Path.Combine(Application.persistentDataPath, "../../../..")); }
		}
	}

	// The native dialog: Show records it; its buttons send Positive, Neutral or Negative to the asking object.
	public static class AlertDialog {
		[Serializable]
		public class Paramater {
		}

		public static readonly List<Paramater> Shown = new List<Paramater>();

		public static void Show(Paramater paramater) {
			Shown.Add(paramater);
		}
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
		// The ad places the ad settings give: each place's id with the percentage of times its ad shows.
		public static readonly Dictionary<int, int> Percentages = new Dictionary<int, int>();
	}

	public class AdController : MonoBehaviour {
		// Shows the ad when one is loaded (counted in shown); the result tells whether it was.
		public int shown;
		public void Play() { Play(result => { }); }
		public void Play(Action<bool> result) {
			if(AdManager.IsLoaded) { shown++; }
			result(AdManager.IsLoaded);
		}
	}
}
