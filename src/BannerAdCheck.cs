/*
 * When Set is called, it shows or hides the serialized banner object so that it matches
 * DiamondShop.BannerDisp.
 */
using UnityEngine;

public class BannerAdCheck : MonoBehaviour {

	/**
	 * 広告オブジェクトで制御
	 */
	[SerializeField]
	private GameObject adBanner;

	public void Set()
	{
		if (adBanner == null)
		{
			return;
		}
		
		if (adBanner.activeSelf != DiamondShop.BannerDisp)
		{
			adBanner.SetActive(DiamondShop.BannerDisp);
		}
	}
}
