using UnityEngine;

/// <summary>
/// A door on the stage that opens (hides) once its value is reached: for LockType.Score, the score.
/// </summary>
public class LockDoor : MonoBehaviour {
	public enum LockType {
		Score,
	}

	public LockType lockType;
	public int openValue;
}
