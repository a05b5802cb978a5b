/*
 * Holds inspector data only: a position, a target object and a Y value, with no behavior of its
 * own.
 */
using UnityEngine;

public class OldIphoneBalance : MonoBehaviour {
	public Vector3 newPosition;
	public GameObject iPhoneBalanceObject;
	public float balancePosY;
}
