using UnityEngine;
using Cross.Android.Ad;

/// <summary>
/// The banner ad: how often it was shown and the ad controller that plays it.
/// </summary>
public class BannerObject : MonoBehaviour {
	public static int bannerviewCount;
	public static AdController controller;

	void Awake() {
		controller = GetComponent<AdController>();
	}
}
