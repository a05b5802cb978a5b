/*
 * A data-only component holding a sprite, movement vector, two timers and block type.
 */
using UnityEngine;

public class BlackHole : MonoBehaviour
{
	public UISprite sprite;
	public Vector3 move;
	public float timerX;
	public float timerY;
	public BlockManager.Type changeType;
}
