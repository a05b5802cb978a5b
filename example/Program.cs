// The host program: boots the game, runs the frame loop until the title shows, presses its start button
// as the player would, and prints the log.
using UnityEngine;

static class Program {
	static int Main() {
		Host.Boot();
		new GameObject("StartManager").AddComponent<StartManager>();
		for(int frame = 0; frame < 600 && Application.loadedLevelName != "Title"; frame++) { Player.Frame(); }
		Player.Run(2);
		Debug.Log("Title shown: the player touches start");
		GameObject.Find("StartButton").SendMessage("OnClick");
		Player.Run(2);
		Debug.Log("Scene: " + Application.loadedLevelName);
		return Application.loadedLevelName == "Title" ? 1 : 0;
	}
}
