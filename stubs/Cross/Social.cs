// Stand-in for the Cross platform plugin's social parts: Facebook login (initialized at once; a login signs in
// only when a test sets AcceptLogin), LINE and Twitter (the apps are missing unless a test sets IsExistApplication;
// a message to an installed app succeeds and calls back) and the LINE send count, kept by the game server.
// Scores, pictures and friends are never answered.
using System;
using ObveZa.MonoBehaviour.WWW.Json;
using UnityEngine;

namespace Cross {
	public static class FacebookManager {
		public static bool AcceptLogin;
		public static bool Initialized { get { return true; } }

		public static void Login(Action<FBResult> callback = null) {
			FB.IsLoggedIn |= AcceptLogin;
			if(callback != null) { callback(new FBResult()); }
		}

		public static void Logout() {
			FB.IsLoggedIn = false;
		}

		// Nothing is answered: no friend, score or picture comes back.
		public enum Fields {
			me,
			score
		}

		public enum PictureType {
			normal
		}

		public static void PostScore(int score, Action<FBResult> callback) {
		}
		public static void GetPicture(string id, PictureType type, Action<string, FBResult> callback) {
		}
		public static void GetPicture(PictureType type, Action<string, FBResult> callback, params string[] ids) {
		}
		public static void GetFriends(int limit, Action<FBResult> callback, Fields[] fields) {
		}
	}

	public class FacebookResult {
		public class User {
			public string id;
		}

		public class Data {
			public User user;
			public string first_name;
			public int score;
		}

		public Data[] data;
	}

	public static class FBResultCustom {
		public static FacebookResult Deserialize(FBResult result) { return null; }
	}
}

namespace Cross.Android {
	public static class LineManager {
		public static bool IsExistApplication;

		public static void SendMessage(string text, GameObject target, string callback) {
			if(IsExistApplication) { target.SendMessage(callback, "success", SendMessageOptions.DontRequireReceiver); }
		}
	}

	public static class TwitterManager {
		public static bool IsExistApplication;

		public static void Tweet(string text, GameObject target, string callback) {
			if(IsExistApplication) { target.SendMessage(callback, "success", SendMessageOptions.DontRequireReceiver); }
		}
	}

	// Sends its text to LINE; LINE's answer comes to LineResult.
	public class LineSendMessageButton : MonoBehaviour {
		public string text = string.Empty;

		protected void OnClick() {
			LineManager.SendMessage(text, gameObject, "LineResult");
		}
	}

	// The server counts this device's messages of that type this month and answers the count.
	public static class LineService {
		public static void SendMessage(string deviceId, int type, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally) {
			JsonManager.Create(JsonManager.protocol + JsonManager.baseUrl + "/line/sendMessage", success, failure, @finally, "device_id", deviceId, "type", type.ToString()).Start();
		}
	}

	public class UtilityJsonObject {
		public int count;
	}
}
