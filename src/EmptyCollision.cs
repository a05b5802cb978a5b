/*
 * Handles touches on empty cage space. A second touch-down within half a second of the first is
 * converted to cage coordinates and passed to CageManager.DoubleTouch. While catchFlag is set,
 * horizontal finger movement scrolls every panel in panelList. SetStationary starts that drag by
 * recording the touch and dimming stationarySpriteList to half alpha; InitStationary, run on
 * touch-up, ends it and restores full alpha.
 */
using System.Collections.Generic;
using UnityEngine;

public class EmptyCollision : MonoBehaviour
{
	public CageManager cageManager;
	public Camera camera;
	public List<UIPanel> panelList;
	public List<UISprite> stationarySpriteList;
	private const float DoubleTouchForgiveTime = .5f;
	private bool touchFlag = false;
	private float noneTouchTime = 0f;
	private Vector3 pos;
	private Touch touch;
	private const float Speed = 4f;
	public bool catchFlag = false;
	private const float CatchLimit = .6f;
	private float count = 0;
	private Vector3 catchPos;
	private Vector3 touchPos;

	void Start ()
	{
		Init (false);
	}

	void Init (bool touchFlag)
	{
		this.touchFlag = touchFlag;
		noneTouchTime = 0;
	}

	void Update ()
	{
		// touchFlag means one tap is pending; once noneTouchTime reaches 0.5 s the tap is
		// forgotten.
		if (this.touchFlag) {
			noneTouchTime += Time.deltaTime;
			if (noneTouchTime >= DoubleTouchForgiveTime) {
				Init (false);
			}
		}
		UpdateTouch ();
	}

	void UpdateTouch ()
	{
		if (catchFlag == false) {
			return;
		}
		touchPos = Vector3.zero;
		if (Input.touchCount > 0) {
			touch = Input.GetTouch (0);
			touchPos = touch.position;
		}

		// The finger's movement since the last frame is scaled by Speed and kept on x only, so a
		// 10-pixel swipe right moves the panels 40 units.
		pos = (touchPos - catchPos) * Speed;
		pos.y = 0;
		pos.z = 0;

		Vector3 localPos = Vector3.zero;
		float WIDTH = 240f;
		for (int i = 0; i < panelList.Count; i++) {
			if (panelList [i] == null) {
				continue;
			}
			panelList [i].transform.localPosition += pos;
			// Each panel is clamped to x in [-240, 240] after moving; 230 plus 40 gives 270, which
			// is set back to 240.
			if (panelList [i].transform.localPosition.x > WIDTH) {
				localPos = panelList [i].transform.localPosition;
				localPos.x = WIDTH;
				panelList [i].transform.localPosition = localPos;
			} else if (panelList [i].transform.localPosition.x < -WIDTH) {
				localPos = panelList [i].transform.localPosition;
				localPos.x = -WIDTH;
				panelList [i].transform.localPosition = localPos;
			}
		}
		Debug.Log ("違い = " + pos);

		// Storing this frame's position keeps the next delta incremental.
		catchPos = touchPos;
	}

	void TouchEventDown ()
	{
		// While a cage window is open, taps neither start nor complete a double touch.
		if (cageManager.CheckWindowOpen ()) {
			return;
		}

		if (touchFlag) {
			pos = UnityEngine.Vector3.zero;
			if (UnityEngine.Input.touchCount > 0) {
				touch = UnityEngine.Input.GetTouch (0);
				pos = touch.position;
			}
			// The screen point is projected 10 units ahead, taken into camera-local space, and
			// offset by the first panel's scroll before the camera's local position is added back.
			pos.z = 10;
			pos = this.camera.ScreenToWorldPoint (pos);
			pos = this.camera.transform.InverseTransformPoint (pos);
			if (panelList != null && panelList.Count > 0) {
				pos -= panelList [0].transform.localPosition;
			}
			pos.z = 0;
			cageManager.DoubleTouch (pos + this.camera.transform.localPosition);
			Init (false);
		} else {
			Init (true);
		}
	}

	void TouchEventMove ()
	{
		
	}

	void TouchEventUp ()
	{
		InitStationary ();
	}

	void TouchEventStationary ()
	{
		if (catchFlag == false && cageManager.CheckWindowOpen () == false && cageManager.CheckCatsCatch () == false) {
		}
		count = 0;
	}

	void SetStationary ()
	{
		count = 0;
		catchFlag = true;
		for (int i = 0; i < stationarySpriteList.Count; i++) {
			if (stationarySpriteList [i] == null) {
				continue;
			}
			stationarySpriteList [i].alpha = 0.5f;
		}
		catchPos = Vector3.zero;
		if (Input.touchCount > 0) {
			touch = Input.GetTouch (0);
			catchPos = touchPos = touch.position;
		}
	}

	public void InitStationary ()
	{
		count = 0;
		catchFlag = false;
		for (int i = 0; i < stationarySpriteList.Count; i++) {
			if (stationarySpriteList [i] == null) {
				continue;
			}
			stationarySpriteList [i].alpha = 1;
		}
	}
}
