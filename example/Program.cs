// The host: creates the boot scene's objects, registers a builder for each scene the code loads by name,
// runs the frame loop and prints the log.
using UnityEngine;

static class Program {
	static int Main() {
		new GameObject("SceneManager2").AddComponent<SceneManager2>();
		new GameObject("StartManager").AddComponent<StartManager>();
		for(int frame = 0; frame < 600 && Application.loadedLevelName != "Title"; frame++) { Player.Frame(); }
		Player.Run(2);
		Debug.Log("Scene: " + Application.loadedLevelName);
		return Application.loadedLevelName == "Title" ? 0 : 1;
	}
}
