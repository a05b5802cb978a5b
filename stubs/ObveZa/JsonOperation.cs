// Stand-in for the ObveZa library's JsonOperation: one HTTP POST of form fields to the server named by
// GAME_SERVER_URL (it replaces the scheme and host; the path stays); callbacks run on the frame loop.
using System;
using System.Collections.Generic;
using System.Net.Http;
using LitJson;
using UnityEngine;

namespace ObveZa.MonoBehaviour.WWW.Json {
	public class JsonOperation {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		internal static readonly HashSet<JsonOperation> running = new HashSet<JsonOperation>();
		readonly string url;
		readonly string[] fields;
		readonly Action<JsonOperation> success, failure, @finally;
		string text;

		public JsonOperation() {}

		internal JsonOperation(string url, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, string[] fields) {
			this.url = url;
			this.success = success;
			this.failure = failure;
			this.@finally = @finally;
			this.fields = fields ?? new string[0];
		}

		// Requests started whose callbacks have not run yet (the host's, for tests).
		public static int Running { get { return running.Count; } }

		public void Start() {
			running.Add(this);
			string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			if(string.IsNullOrEmpty(server) || url == null) {
				Debug.Log("GAME_SERVER_URL is not set: " + url + " fails");
				Player.Post(() => Finish(false));
				return;
			}
			var form = new List<KeyValuePair<string, string>>();
			for(int i = 0; i + 1 < fields.Length; i += 2) { form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1])); }
			string target = new Uri(server).GetLeftPart(UriPartial.Authority) + new Uri(url).PathAndQuery;
			Send(target, new FormUrlEncodedContent(form));
		}

		async void Send(string target, HttpContent content) {
			bool ok = false;
			try {
				using HttpResponseMessage response = await client.PostAsync(target, content);
				text = await response.Content.ReadAsStringAsync();
				ok = response.IsSuccessStatusCode;
			}
			catch(Exception e) {
				Debug.Log("Request " + target + " failed: " + e.Message);
			}
			Player.Post(() => Finish(ok));
		}

		void Finish(bool ok) {
			running.Remove(this);
			if(ok) { success?.Invoke(this); }
			else { failure?.Invoke(this); }
			@finally?.Invoke(this);
		}

		// The answer as T; null when there is none or it does not parse.
		public T GetJson<T>() {
			if(string.IsNullOrEmpty(text)) { return default(T); }
			try { return JsonMapper.ToObject<T>(text); }
			catch(Exception) { return default(T); }
		}
	}
}
