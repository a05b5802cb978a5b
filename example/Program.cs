// The host program: boots the game, runs the frame loop until the title shows, presses its start button
// as the player would, lets the stage select and its map come up, prints the log, and ends the run as the app is closed.
using UnityEngine;

static class Program {
	static int Main() {
		Debug.Log("Boot");
		Host.Boot();
		new GameObject("StartManager").AddComponent<StartManager>();
		for(int frame = 0; frame < 600 && Application.loadedLevelName != "Title"; frame++) { Player.Frame(); }
		Player.Run(2);
		Debug.Log("Title shown: the player touches start");
		GameObject.Find("StartButton").SendMessage("OnClick");
		Player.Run(3);
		Debug.Log("Scene: " + Application.loadedLevelName);
		if(GameObject.Find("001") != null) { Debug.Log("Stage map shown: stage 1 " + (GameObject.Find("001").GetComponent<StageIcon>().unlockFlag ? "open" : "locked")); }
		int result = Application.loadedLevelName == "Title" ? 1 : 0;
		Player.Reset();
		return result;
	}
}
