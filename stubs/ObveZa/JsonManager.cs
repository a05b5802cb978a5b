// Stand-in for the ObveZa library's JsonManager: creates the requests to the game server.
using System;

namespace ObveZa.MonoBehaviour.WWW.Json {
	public static class JsonManager {
		public static string protocol = "https://";
		public static string baseUrl = "api.example/ForestLife_2Web/rest";

		// fields alternate name then value.
		public static JsonOperation Create(string url, params string[] fields) {
			return new JsonOperation(url, null, null, null, fields);
		}

		public static JsonOperation Create(string url, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, params string[] fields) {
			return new JsonOperation(url, success, failure, @finally, fields);
		}
	}
}
