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
}

namespace Cross.Android.Ad {
	public static class AdManager {
		public static bool IsLoaded;
	}

	public class AdController : MonoBehaviour {
		// Shows the ad when one is loaded; the result tells whether it was shown.
		public void Play(Action<bool> result) { result(AdManager.IsLoaded); }
	}
}
