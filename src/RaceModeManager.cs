using UnityEngine;

/// <summary>
/// The race's mode: the tutorial first, then the start (Go), when a press dashes, then the run.
/// </summary>
public class RaceModeManager : MonoBehaviour {
	public enum Mode {
		Tutorial,
		Go,
		Run
	}

	public static Mode CurrentMode;
	public float goTime = 1f;
	float timer;

	void Start() {
		CurrentMode = Mode.Tutorial;
	}

	void Update() {
		if(CurrentMode == Mode.Go) {
			timer += Time.deltaTime;
			if(timer >= goTime) {
				CurrentMode = Mode.Run;
			}
		}
	}

	public void TutorialEnd() {
		timer = 0f;
		CurrentMode = Mode.Go;
	}
}
