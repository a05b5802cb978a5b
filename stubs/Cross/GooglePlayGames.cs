// Stand-in for the Cross platform plugin's Google Play Games sign-in (signed out; a login signs in only when a test
// sets AcceptLogin; the achievements, when shown, are noted), its device language, loading indicator and object helper.
using System;
using System.Globalization;
using UnityEngine;

namespace Cross {
	public static class GooglePlayGamesManager {
		public static bool IsLoggedIn;
		public static bool AcceptLogin;
		public static bool AchievementsShown;

		public static void Login(Action<bool> callback) {
			IsLoggedIn |= AcceptLogin;
			callback(IsLoggedIn);
		}

		public static void ShowAchievementsUI() {
			AchievementsShown = true;
		}
	}

	public static class GooglePlayGamesInitialize {
		public static void UpdateStatus() {
		}
	}

	public static class Utility {
		public static bool Japanese { get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja"; } }
	}

	public static class Loading {
		public static void On(bool cancel, bool dark, string message) {
		}

		public static void Off() {
		}
	}

	public static class GameObjectCustom {
		public static void Destroy(GameObject target) {
			UnityEngine.Object.Destroy(target);
		}
	}
}
