using System;
using UnityEngine;

/// <summary>
/// Lets the player move a piece of furniture: a finger held still on it catches it, it follows the
/// finger inside the cage and stays where it is let go; thrown (when the cage listens for throws), it
/// flies on and slows down. The cage is told at each step.
/// </summary>
public class StationaryMove : MonoBehaviour {
	const float CatchTime = 0.6f;
	const float ThrowSpeed = 100f;
	const float ThrowDown = 0.9f;

	public CageManager cageManager;
	public bool catchFlag;
	public float WallYUnderGap;
	public Action<Vector3> catchAction;
	public Action<Vector3> throwAction;
	public Action<Vector3> stopAction;
	float stationaryTimer;
	Vector3 touchLast;
	Vector3 velocity;
	float wallX = CageManager.ScaleX / 2;
	float wallMinY = -400;
	float wallMaxY = 300;

	void Start() {
		InitWallReset();
	}

	void Update() {
		if(catchFlag) {
			Follow();
		}
		else if(velocity != Vector3.zero) {
			transform.localPosition += velocity * Time.deltaTime;
			CheckWall();
			velocity *= ThrowDown;
			if(velocity.magnitude < 10f) {
				Stop();
			}
		}
	}

	/// <summary>
	/// The cage's walls, the floor raised by WallYUnderGap; the furniture is brought back inside.
	/// </summary>
	public void InitWallReset() {
		wallMinY = -400 + WallYUnderGap;
		CheckWall();
	}

	void TouchEventDown() {
		stationaryTimer = 0;
	}

	void TouchEventMove() {
		stationaryTimer = 0;
	}

	void TouchEventStationary() {
		if(catchFlag || cageManager.CheckWindowOpen() || cageManager.CheckCatsCatch() || cageManager.CheckItemCatch()) {
			return;
		}
		stationaryTimer += Time.deltaTime;
		if(stationaryTimer >= CatchTime) {
			catchFlag = true;
			velocity = Vector3.zero;
			touchLast = TouchPosition();
			cageManager.InitStationaryNotCat();
			if(catchAction != null) {
				catchAction(transform.localPosition);
			}
		}
	}

	void TouchEventUp() {
		stationaryTimer = 0;
		if(!catchFlag) {
			return;
		}
		catchFlag = false;
		if(throwAction != null && velocity.magnitude >= ThrowSpeed) {
			throwAction(new Vector3(transform.localPosition.x, transform.localPosition.y, velocity.x));
			return;
		}
		Stop();
	}

	void Follow() {
		if(Input.touchCount == 0) {
			return;
		}
		Vector3 pos = TouchPosition();
		velocity = (pos - touchLast) / Time.deltaTime;
		velocity.z = 0;
		touchLast = pos;
		pos.z = transform.localPosition.z;
		transform.localPosition = pos;
		CheckWall();
		if(catchAction != null) {
			catchAction(transform.localPosition);
		}
	}

	void Stop() {
		velocity = Vector3.zero;
		if(stopAction != null) {
			stopAction(transform.localPosition);
		}
		FurnitureManager furniture = GetComponent<FurnitureManager>();
		if(furniture != null) {
			furniture.UpdatePositionDatabase();
		}
	}

	void CheckWall() {
		Vector3 pos = transform.localPosition;
		if(pos.x < -wallX || pos.x > wallX) {
			velocity.x = -velocity.x;
		}
		if(pos.y < wallMinY || pos.y > wallMaxY) {
			velocity.y = -velocity.y;
		}
		pos.x = Mathf.Clamp(pos.x, -wallX, wallX);
		pos.y = Mathf.Clamp(pos.y, wallMinY, wallMaxY);
		transform.localPosition = pos;
	}

	Vector3 TouchPosition() {
		Vector3 pos = Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : transform.position;
		return transform.parent.InverseTransformPoint(cageManager.catCamera.ScreenToWorldPoint(pos));
	}
}
