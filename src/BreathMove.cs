/*
 * Makes an object sway around its starting local position, scale and Euler angles, with each axis
 * on its own sine wave. Start records the starting values, picks one function per axis (move it or
 * keep its current value) and picks the per-frame routine. Update then runs either a delay counter
 * or the motion, and the delay counter switches to the motion once startTime has passed. All nine
 * axes share one phase value, curve, which each axis multiplies by its own speed.
 */
using UnityEngine;

public class BreathMove : MonoBehaviour
{

	public float startTime;
	public Vector3 posMoveRadius;//デフォルト値に対し変位させる
	public Vector3 posMoveSpeed;//ラジアンだと円で移動する距離
	public Vector3 sclMoveRadius;//デフォルト値に対し変位させる
	public Vector3 sclMoveSpeed;//ラジアンだと円で移動する距離
	public Vector3 rotMoveRadius;//デフォルト値に対し変位させる
	public Vector3 rotMoveSpeed;//ラジアンだと円で移動する距離

	/// <summary>
	/// Overwritten in Start with the transform's current values, so values set before Start are
	/// replaced.
	/// </summary>
	public Vector3 posDef;
	public Vector3 sclDef;
	public Vector3 rotDef;
	
	/// <summary>
	/// Shared phase in seconds, kept between about -π and π.
	/// </summary>
	float curve;
	float timer;

	Vector3 tempVec;

	System.Action update;


	void Start ()
	{
		posDef = transform.localPosition;
		sclDef = transform.localScale;
		rotDef = transform.localEulerAngles;

		// A nonzero startTime delays the motion; a negative one switches to it on the first frame.
		if (startTime != 0) {
			update = UpdateTime;
		} else {
			update = UpdateMove;
		}


		// Axis functions are chosen only here, so a speed changed from zero after Start leaves
		// that axis still.
		if (posMoveSpeed.x != 0) {
			updatePosX = UpdateValue;
		} else {
			updatePosX = UpdateValueDummy;
		}
		if (posMoveSpeed.y != 0) {
			updatePosY = UpdateValue;
		} else {
			updatePosY = UpdateValueDummy;
		}
		if (posMoveSpeed.z != 0) {
			updatePosZ = UpdateValue;
		} else {
			updatePosZ = UpdateValueDummy;
		}

		if (sclMoveSpeed.x != 0) {
			updateSclX = UpdateValue;
		} else {
			updateSclX = UpdateValueDummy;
		}
		if (sclMoveSpeed.y != 0) {
			updateSclY = UpdateValue;
		} else {
			updateSclY = UpdateValueDummy;
		}
		if (sclMoveSpeed.z != 0) {
			updateSclZ = UpdateValue;
		} else {
			updateSclZ = UpdateValueDummy;
		}

		if (rotMoveSpeed.x != 0) {
			updateRotX = UpdateValue;
		} else {
			updateRotX = UpdateValueDummy;
		}
		if (rotMoveSpeed.y != 0) {
			updateRotY = UpdateValue;
		} else {
			updateRotY = UpdateValueDummy;
		}
		if (rotMoveSpeed.z != 0) {
			updateRotZ = UpdateValue;
		} else {
			updateRotZ = UpdateValueDummy;
		}
	}


	void Update ()
	{ 
		update ();
	}



	void UpdateTime ()
	{
		timer += Time.deltaTime;

		if (timer >= startTime) {
			update = UpdateMove;
		}
	}

	// Update is called once per frame
	void UpdateMove ()
	{ 
		// The phase grows by frame time and jumps back to -π once it reaches π, so one pass lasts
		// about 2π ≈ 6.28 s. With speed 1 an axis completes one sine cycle per pass, and with
		// speed 2 it completes two.
		curve = (curve < Mathf.PI) ? curve + Time.deltaTime : -Mathf.PI;

		tempVec = transform.localPosition;
		tempVec.x = updatePosX (tempVec.x, posDef.x, posMoveRadius.x, posMoveSpeed.x);
		tempVec.y = updatePosY (tempVec.y, posDef.y, posMoveRadius.y, posMoveSpeed.y);
		tempVec.z = updatePosZ (tempVec.z, posDef.z, posMoveRadius.z, posMoveSpeed.z);
		transform.localPosition = tempVec;

		tempVec = transform.localScale;
		tempVec.x = updateSclX (tempVec.x, sclDef.x, sclMoveRadius.x, sclMoveSpeed.x);
		tempVec.y = updateSclY (tempVec.y, sclDef.y, sclMoveRadius.y, sclMoveSpeed.y);
		tempVec.z = updateSclZ (tempVec.z, sclDef.z, sclMoveRadius.z, sclMoveSpeed.z);
		transform.localScale = tempVec;

		tempVec = transform.localEulerAngles;
		tempVec.x = updateRotX (tempVec.x, rotDef.x, rotMoveRadius.x, rotMoveSpeed.x);
		tempVec.y = updateRotY (tempVec.y, rotDef.y, rotMoveRadius.y, rotMoveSpeed.y);
		tempVec.z = updateRotZ (tempVec.z, rotDef.z, rotMoveRadius.z, rotMoveSpeed.z);
		transform.localEulerAngles = tempVec;
	}


	System.Func<float, float, float, float, float> updatePosX;
	System.Func<float, float, float, float, float> updatePosY;
	System.Func<float, float, float, float, float> updatePosZ;
	System.Func<float, float, float, float, float> updateSclX;
	System.Func<float, float, float, float, float> updateSclY;
	System.Func<float, float, float, float, float> updateSclZ;
	System.Func<float, float, float, float, float> updateRotX;
	System.Func<float, float, float, float, float> updateRotY;
	System.Func<float, float, float, float, float> updateRotZ;


	float UpdateValue (float floatValue, float defValue, float radius, float speed)
	{

		// Example: def 1, radius 0.5, speed 1 and curve π/2 give 1 + 1 × 0.5 = 1.5.
		return defValue + Mathf.Sin (curve * speed) * radius;
	}

	float UpdateValueDummy (float floatValue, float defValue, float radius, float speed)
	{
		// Returns the current value unchanged, so an axis with zero speed keeps whatever other
		// code set.
		return floatValue;
	}




}
