/*
 * Forwards Chartboost rewarded-video events to static callbacks that other scripts assign. While
 * the component is enabled it subscribes to the SDK's cache, complete, dismiss and close events.
 * Completion invokes RewardAction, and both dismiss and close invoke CloseAction. Start asks the
 * SDK to cache a video for the default location, and Update polls whether one is available into
 * the static HasRewardedVideo flag.
 */
using UnityEngine;
using System;

public class ChartboostCustom : MonoBehaviour {
	public static bool HasRewardedVideo;

	void OnEnable(){
		// Listen to all impression-related events
		ChartboostSDK.Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
		ChartboostSDK.Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		ChartboostSDK.Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
		ChartboostSDK.Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
	}
	
	/// <summary>
	/// Removes the same handlers that OnEnable added, so the static SDK events no longer point at
	/// this component once it is disabled.
	/// </summary>
	void OnDisable() { 
		ChartboostSDK.Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
		ChartboostSDK.Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
		ChartboostSDK.Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
		ChartboostSDK.Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
	}
	
	void didCacheRewardedVideo(ChartboostSDK.CBLocation location) {
		Debug.Log("didCacheRewardedVideo: " + location);
	}

	void didCompleteRewardedVideo(ChartboostSDK.CBLocation location, int reward) {
		Debug.Log(String.Format("didCompleteRewardedVideo: reward {0} at location {1}", reward, location));
		// RewardAction is static and may be null, so it is invoked only when some script has
		// assigned it.
		if (RewardAction != null){
			RewardAction();
		}
	}

	void didDismissRewardedVideo(ChartboostSDK.CBLocation location) {
		Debug.Log("didDismissRewardedVideo: " + location);
		if (CloseAction != null){
			CloseAction();
		}
	}

	void didCloseRewardedVideo(ChartboostSDK.CBLocation location) {
		Debug.Log("didCloseRewardedVideo: " + location);
		if (CloseAction != null){
			CloseAction();
		}
	}

	void Start () {
		ChartboostSDK.Chartboost.cacheRewardedVideo(ChartboostSDK.CBLocation.Default);
	}
	
	// Update is called once per frame
	private int frameCount;

	void Update () {
		frameCount++;
		// frameCount is incremented before the check, so the SDK is queried each time the count
		// reaches 31, and the count then restarts from 0.
		if (frameCount > 30){
			HasRewardedVideo = ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.Default);
			frameCount = 0;
		}
	}

	public static System.Action RewardAction;
	public static System.Action CloseAction;

	public static void ShowRewardedVideo(){
			ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.Default);
	}
}
