/*
 * Wheel furniture animated by a decaying power value. StartRotation adds an impulse and sets the
 * direction. While useFlag holds, power also grows each frame, capped at MaxPower, or at MinPower
 * in game mode. Power accumulates into animeCount, and every 3 units step through three frames
 * named wheel_<itemNo>_<1..3>, backward when flipped. Power then drains at DownRotationPower per
 * second, and a wheel sound plays roughly once a second while the wheel is in use.
 */
using UnityEngine;

public class WheelManager : FurnitureManager
{
	public const float MaxAnimeSpan = 3f;
	public const float MaxAnimeFrame = 24f;

	public bool useFlag = false;
	private int AnimeMax = 3;
	public float animeCount = 0f;
	public float rotationPower = 0f;
	public float AddRotaionPower = 22f;
	public float DownRotationPower = 7f;
	public float MaxPower = 80f;
	public float MinPower = 80f;
	public int animeIndexCount = 0;
	public bool flipFlag = false;
	public bool gameFlag = false;
	public float timeScale = 1f;
	private float sePlayTime = 0;

	/// <summary>
	/// All timing is scaled by timeScale, so 0 freezes the wheel and 2 doubles its speed.
	/// </summary>
	float DeltaTime {
		get {
			return Time.deltaTime * timeScale;
		}
	}

	void Start ()
	{
		Init ();
		ChangeSprite (itemNo);

		if (gameFlag) {
			if (itemNo <= 0) {
				ChangeSprite (1);
			}
		}
	}

	void Update ()
	{
		if (useFlag) {
			if (gameFlag) {
				if (rotationPower < MinPower) {
					rotationPower += AddRotaionPower * DeltaTime;
					if (rotationPower > MinPower) {
						rotationPower = MinPower;
					}
				}
			} else {
				rotationPower += AddRotaionPower * DeltaTime;
			}
			
			if (rotationPower >= MaxPower) {
				rotationPower = MaxPower;
			}
			sePlayTime += DeltaTime;
		}

		// The loop lets a large animeCount advance several frames in one update; for example, 7
		// advances two frames and leaves 1.
		while (animeCount >= MaxAnimeSpan) {
			if (flipFlag == false) {
				animeIndexCount++;
				if (animeIndexCount >= AnimeMax) {
					animeIndexCount = 0;
				}
			} else {
				animeIndexCount--;
				if (animeIndexCount < 0) {
					animeIndexCount = AnimeMax - 1;
				}
			}
			animeCount -= MaxAnimeSpan;
			itemSprite.spriteName = string.Concat ("wheel_", itemNo, "_", animeIndexCount + 1);
		}
		animeCount += rotationPower * DeltaTime;
		rotationPower -= DownRotationPower * DeltaTime;
		if (rotationPower <= 0) {
			rotationPower = 0;
		}

		if (sePlayTime > 1f) {
			MainManager.instance.PlaySound (MainManager.SoundType.Wheel);
			sePlayTime = 0;
		}
	}

	public void StartRotation (bool flip)
	{
		useFlag = true;
		flipFlag = flip;
		// The impulse equals 30 frames of growth; at 60 fps it is 22 × 30 / 60 = 11 power.
		rotationPower += AddRotaionPower * 30f * DeltaTime;
		MainManager.instance.PlaySound (MainManager.SoundType.Wheel);
	}

	public void Stop ()
	{
		rotationPower = 0f;
		useFlag = false;
	}

	public void Reset ()
	{
		animeCount = 0;
		rotationPower = 0f;
		animeIndexCount = 0;
	}
}
