using UnityEngine;

/// <summary>
/// The training level (minimal until the cage comes: every player is at level 1).
/// </summary>
public class TrainingLevelManager : MonoBehaviour {
	public static int ChangeLevelNum() {
		return 1;
	}
}
