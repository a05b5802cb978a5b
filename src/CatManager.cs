using UnityEngine;

/// <summary>
/// An animal (minimal until the cage comes): the strokes given and the map's cat, which walks to where
/// the player taps.
/// </summary>
public class CatManager : MonoBehaviour {
	public static int StrokeNum;

	public UISprite catSprite;

	public void ChangeCatCage() {
	}

	public void InitWall(float right, float top, float left, float bottom) {
	}

	public void CheckCollisionWall() {
	}

	public void SetTouchVelocity(Vector3 pos, bool toy) {
		iTween.MoveTo(gameObject, iTween.Hash("position", pos, "islocal", true, "time", 1f));
	}
}
