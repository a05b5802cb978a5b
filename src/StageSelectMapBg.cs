using UnityEngine;

/// <summary>
/// One background tile of the stage map; bgNo picks its picture.
/// </summary>
public class StageSelectMapBg : MonoBehaviour {
	public int bgNo;
	public string bgName;
	public UISprite sprite;

	public void SetSprite() {
		sprite.spriteName = bgName + (bgNo + 1);
	}
}
