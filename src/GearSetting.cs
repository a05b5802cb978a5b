/*
 * Animates a group of UI elements open and closed by moving one progress value, alpha, between 0
 * and 1. Start records each target's rest position and the gear sprite's rest rotation, then hides
 * everything. Each Update steps alpha toward 1 while open or toward 0 while closed, and
 * SetAlphaAndPos maps it through per-component curves to opacity, position and scale. Open toggles
 * the state, and a finished close restores the hidden start state.
 */
using UnityEngine;
using System.Collections.Generic;

public class GearSetting : MonoBehaviour
{
	/// <summary>
	/// One animated element; target, posCurve, sclXCurve and sclYCurve are used without null
	/// checks, so they must be assigned.
	/// </summary>
	[System.Serializable]
	public class GearComponent
	{
		public GameObject target = null;
		public UISprite sprite = null;
		public UISprite spriteSub = null;
		public UILabel label = null;
		public AnimationCurve posCurve = null;
		public AnimationCurve sclXCurve = null;
		public AnimationCurve sclYCurve = null;
		public Vector3 pos;
		public bool activeChange = true;
	}

	/// <summary>
	/// Seconds for a full open or close; with 0.5 and 0.1-second frames alpha moves 0.2 per frame,
	/// reaching the end in five frames.
	/// </summary>
	[SerializeField] float gearTime = 0.0f;
	[SerializeField] GameObject fillter = null;

	float alpha = 1.0f;
	Vector3 gearSpriteRot;
	Vector3 pos;

	[SerializeField] bool openFlag = false;

	//Spriteを徐々に表示するListに入れる
	[SerializeField]
	List<GearComponent> gearComponentList = new List<GearComponent>();

	[SerializeField]
	UISprite gearSprite = null;

	void Awake()
	{
	}

	void Start()
	{
		InitSetting();
	}

	void InitSetting()
	{
		openFlag = false;

		for(int i = 0, iMax = gearComponentList.Count; i < iMax; ++i)
		{
			if(gearComponentList[i] == null)
			{
				continue;
			}
			// Captured before SetInitSprite zeros the positions, because it is the end point the
			// open animation scales toward.
			gearComponentList[i].pos = gearComponentList[i].target.transform.localPosition;
		}
		
		if(gearSprite != null)
		{
			gearSpriteRot = gearSprite.transform.localEulerAngles;
			gearSprite.transform.localEulerAngles = Vector3.zero;
		}

		SetInitSprite();
	}

	void Update()
	{
		if(openFlag)
		{
			UpdateSpriteOpen();
		}
		else
		{
			UpdateSpriteClose();
		}
	}

	//開く時の更新
	void UpdateSpriteOpen()
	{
		if(alpha < 1.0f)
		{
			alpha += Time.deltaTime / gearTime;
			if(alpha >= 1.0f)
			{
				alpha = 1.0f;
			}

			if(gearSprite != null)
			{
				gearSprite.transform.localEulerAngles = alpha * gearSpriteRot;
			}

			SetAlphaAndPos();
		}
	}

	//閉じる時の更新
	void UpdateSpriteClose()
	{
		if(alpha > 0.0f)
		{
			alpha -= Time.deltaTime / gearTime;
			if(alpha <= 0.0f)
			{
				// Resets alpha to exactly 0 and hides activeChange targets, so the rotation and
				// curves below are evaluated at 0.
				SetInitSprite();
			}
			if(gearSprite != null)
			{
				gearSprite.transform.localEulerAngles = alpha * gearSpriteRot;
			}
			SetAlphaAndPos();
		}
	}

	void SetAlphaAndPos()
	{
		float val = 0.0f;
		Vector3 scl;
		for(int i = 0, iMax = gearComponentList.Count; i < iMax; ++i)
		{
			if(gearComponentList[i] == null)
			{
				continue;
			}
			// The position curve also drives opacity, so one curve value both fades the element
			// and slides it from the origin toward its rest position.
			val = gearComponentList[i].posCurve.Evaluate(alpha);
			if(gearComponentList[i].sprite != null)
			{
				gearComponentList[i].sprite.alpha = val;
			}
			if(gearComponentList[i].spriteSub != null)
			{
				gearComponentList[i].spriteSub.alpha = val;
			}
			if(gearComponentList[i].label != null)
			{
				gearComponentList[i].label.alpha = val;
			}
			gearComponentList[i].target.transform.localPosition = val * gearComponentList[i].pos;
			
			// Scale curves add to 1, so a curve value of 0 means natural size.
			scl.x = 1.0f + gearComponentList[i].sclXCurve.Evaluate(alpha);
			scl.y = 1.0f + gearComponentList[i].sclYCurve.Evaluate(alpha);
			scl.z = 1.0f;
			gearComponentList[i].target.transform.localScale = scl;
		}
	}
	
	//開く処理
	public bool Open()
	{
		if(!openFlag)
		{
			openFlag = true;

			for(int i = 0, iMax = gearComponentList.Count; i < iMax; ++i)
			{
				if(gearComponentList[i] == null)
				{
					continue;
				}

				if(gearComponentList[i].activeChange)
				{
					gearComponentList[i].target.gameObject.SetActive(true);
				}
			}

			if(fillter != null)
			{
				fillter.SetActive(true);
			}
		}
		else
		{
			// Calling Open while already open starts the close animation; the return value tells
			// the caller the new state.
			openFlag = false;
			if(fillter != null)
			{
				fillter.SetActive(false);
			}
		}

		return openFlag;
	}

	//閉じる処理
	void Close()
	{
		openFlag = false;
	}

	//初期状態にする
	void SetInitSprite()
	{
		alpha = 0.0f;
		for(int i = 0, iMax = gearComponentList.Count; i < iMax; ++i)
		{
			if(gearComponentList[i] == null)
			{
				continue;
			}

			gearComponentList[i].target.transform.localPosition = Vector3.zero;

			if(gearComponentList[i].activeChange)
			{
				gearComponentList[i].target.gameObject.SetActive(false);
			}

			if(gearComponentList[i].sprite != null)
			{
				gearComponentList[i].sprite.alpha = 0.0f;
			}

			if(gearComponentList[i].spriteSub != null)
			{
				gearComponentList[i].spriteSub.alpha = 0.0f;
			}
			
			if(gearComponentList[i].label != null)
			{
				gearComponentList[i].label.alpha = 0.0f;
			}
		}
	}
}
