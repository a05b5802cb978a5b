// Stand-in for the SocialConnector plugin (the device's share sheet): each share is recorded in Shared as
// { text, url, textureUrl }.
using System.Collections.Generic;

namespace SocialConnector {
	public static class SocialConnector {
		public static readonly List<string[]> Shared = new List<string[]>();

		public static void Share(string text, string url) {
			Share(text, url, null);
		}

		public static void Share(string text, string url, string textureUrl) {
			Shared.Add(new[] { text, url, textureUrl });
		}
	}
}
