// The host program: boots the game, runs the frame loop and prints the log.
using UnityEngine;

static class Program {
	static int Main() {
		Host.Boot();
		for(int frame = 0; frame < 600 && Application.loadedLevelName != "Title"; frame++) { Player.Frame(); }
		Player.Run(2);
		Debug.Log("Scene: " + Application.loadedLevelName);
		return Application.loadedLevelName == "Title" ? 0 : 1;
	}
}
