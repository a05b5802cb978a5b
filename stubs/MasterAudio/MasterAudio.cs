// Stand-in for the MasterAudio sound library: it plays nothing and records what was asked.
using System.Collections.Generic;

namespace DarkTonic.MasterAudio {
	public class MasterAudio : UnityEngine.MonoBehaviour {
		public static readonly List<string> Played = new List<string>();
		public static bool Playing;
		public static float MasterVolumeLevel = 1f;

		public static void PlaySound(string soundGroupName) {
			Played.Add(soundGroupName);
			Playing = true;
		}
		public static void StopEverything() { Playing = false; }
	}
}
