/*
 * Swing furniture that also sets a roof sprite named swing_<itemNo>_2 and, while CageManager
 * reports a swinging cat, runs a timer that wraps after one second.
 */
using UnityEngine;

public class SwingManager : FurnitureManager
{
	public UISprite roof;
	public UISprite useHideSprite;
	private float sePlayTime = 0;

	void Start ()
	{
		Init ();
		ChangeSprite (itemNo);
	}

	void Update ()
	{
		if (stationaryMove == null || stationaryMove.cageManager == null) {
			return;
		}

		if (stationaryMove.cageManager.CheckSwingCat ()) {
			if (sePlayTime > 1f) {
				sePlayTime = 0f;
			}
			sePlayTime += Time.deltaTime;
		}
	}

	public void Reset ()
	{
		
	}

	public void End ()
	{
		transform.localScale = Vector3.one;
	}

	public void ChangeSprite (int itemNo)
	{
		base.ChangeSprite (itemNo);
		roof.spriteName = string.Concat ("swing_", itemNo, "_2");
	}
}
