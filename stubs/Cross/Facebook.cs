// Stand-in for the Cross plugin's Facebook parts: no user is signed in, so no request is answered.
using System;

namespace Cross {
	public static class FacebookManager {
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

namespace CrossField.Basic {
	public static class Basic {
	}
}
