using UnityEngine;

/// <summary>
/// The game's main manager on the boot object.
/// </summary>
public class MainManager : MonoBehaviour {
	/// <summary>
	/// Size in percent that a newly got animal starts with: full grown.
	/// </summary>
	public static int NewanimalsScale(int catNo) {
		return 100;
	}
}
