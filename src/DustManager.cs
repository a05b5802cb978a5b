/*
 * Removes a dust object on touch down or move, unless a cage window or catch is active, then
 * awards training points and decrements the saved dust count.
 */
using UnityEngine;


public class DustManager : MonoBehaviour
{


	public BoxCollider boxCollider;


	public TrainingLevelManager trainingLevelManager;


	public CageManager cageManager;


	void TouchEventMove ()
	{
		DustDestroy ();
	}


	void TouchEventDown ()
	{
		DustDestroy ();
	}


	void DustDestroy ()
	{
		if (cageManager.CheckWindowOpen () == true || cageManager.CheckCatsCatch () == true || cageManager.CheckItemCatch() == true) {
			return;
		}
		Destroy (gameObject);
		
		// Destroy takes effect at frame end, so the position and scale are still readable; VIP
		// level 3 earns 2 points, others 1.
		trainingLevelManager.AddLevelPoint (SaveData.instance.vipLevel != 3 ? 1 : 2, false, gameObject.transform.localPosition, gameObject.transform.localScale);
		
		SaveData.instance.data.dustNum --;
	}
}
