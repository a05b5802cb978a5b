/*
 * Runs a rewarded-video button together with a heart gauge that fills as videos are watched.
 * Update shows the button while DiamondShop.UnityAdsActive is set and a video is ready. It also
 * animates the loading dots and moves the gauge toward unityAdsHeartNum / UnityAdsHeartMaxNum; a
 * full gauge grants the configured item. Clicking plays an Adfurikun video. Its FINISH status, a
 * Chartboost reward or OnVideoFinished all route through SendActionCategoryHistory, which, unless
 * resultTouchMessageOnly is set, counts the view and posts it to the server. The static
 * VideoPlaying, AnimationFlag and orientation fields are shared by every instance.
 */
using UnityEngine;
using System.Collections;

using ObveZa.MonoBehaviour.WWW.Json;

public class UnityAdsButton : MonoBehaviour {
	[SerializeField]
	private GameObject buttonObject;
	[SerializeField]
	private MessageWindow loadWindow;
	[SerializeField]
	private MessageWindow getItemWindow;
	[SerializeField]
	private UISprite getItemSprite;
	[SerializeField]
	private MessageWindow infoWindow;
	[SerializeField]
	private UISprite heartSprite;
	[SerializeField]
	private UILabel infoLabel;
	[SerializeField]
	private UILabel restNumLabel;

	/// <summary>
	/// The target fill, computed each frame from save data; heartDispPercent is the fill actually
	/// drawn and moves toward this target.
	/// </summary>
	private float heartPercent;
	private float heartDispPercent;

	public static bool AnimationFlag;

	[SerializeField]
	private GameObject animationFilter;

	/// <summary>
	/// Moves the gauge by about 1/120 per frame, so going from empty to full takes 120 frames.
	/// </summary>
	private const float HeartSpeed = 0.008333334f;

	[SerializeField]
	private BuyDiamondWindow.Category category = BuyDiamondWindow.Category.LifeUp;
	[SerializeField]
	private int itemNum = 1;

	private void Start(){
		AnimationFlag = false;

		// Each newly started instance replaces the static Chartboost callbacks, so only the most
		// recently started instance receives them.
		ChartboostCustom.RewardAction = null;
		ChartboostCustom.RewardAction = ChartboostReward;
		ChartboostCustom.CloseAction = null;
		ChartboostCustom.CloseAction = ChartboostClose;

	}

	private int loadCount = 0;
	private const int LoadPointMax = 3;
	private const int LoadPointFrame = 20;
	private float loadWindowTime;

	private void Update(){
		if (buttonObject != null) {
			// The button is re-evaluated every frame, and the checks below can still move it or
			// hide it again in the same frame.
			buttonObject.SetActive (DiamondShop.UnityAdsActive && MainManager.IsVideoReady ());

			if (buttonObject.activeSelf && SaveData.instance.data.StarterTimer > 0f) {
				//広告中カウンターがスタート中なら表示位置をずらす
				this.transform.localPosition = new Vector3 (190, 225, 0);
			} else {
				//それ以外はここがデフォ
				this.transform.localPosition = new Vector3 (190, 295, 0);
			}

			// In the Cage scene the button is hidden, overriding the SetActive call above.
			if (Application.loadedLevelName == "Cage"){
				buttonObject.SetActive(false);
			}
		}

		if (loadWindow != null && loadWindow.gameObject.activeSelf) {
			loadWindow.text = "Loading";
			// The dot count is loadCount / 20 + 1, and loadCount wraps at 3 × 20 = 60. For
			// example, loadCount 45 gives 45 / 20 + 1 = 3 dots, and 0 to 19 give one dot.
			for (int i = 0, iMax = ((loadCount / LoadPointFrame) + 1);i < iMax;i++){
				loadWindow.text += ".";
			}
			loadCount++;
			if (loadCount >= LoadPointMax * LoadPointFrame){
				loadCount = 0;
			}

			loadWindowTime -= Time.deltaTime;
			if (loadWindowTime <= 0f){
				loadWindowTime = 0f;
				loadWindow.gameObject.SetActive(false);
			}
		}

		if (heartSprite != null && heartSprite.gameObject.activeInHierarchy) {
			// Both counts are cast to float so that a partial gauge is fractional. For example, 2
			// of 5 gives 0.4 rather than the integer result 0.
			heartPercent = ((float)SaveData.instance.data.unityAdsHeartNum / (float)DiamondShop.UnityAdsHeartMaxNum);
			bool animation = false;
			// Steps toward the target and clamps on overshoot. For example, with the drawn fill at
			// 0.395 and the target at 0.4, one step gives 0.4033, which is clamped to 0.4.
			if (heartDispPercent < heartPercent){
				animation = true;
				//加算アニメ
				heartDispPercent += HeartSpeed;
				if (heartDispPercent >= heartPercent){
					heartDispPercent = heartPercent;
				}
			}
			else if (heartDispPercent > heartPercent){
				animation = true;
				//減算
				heartDispPercent -= HeartSpeed;
				if (heartDispPercent <= heartPercent){
					heartDispPercent = heartPercent;
				}
			}

			// The drawn fill reaches 1 only when the saved count is at the maximum. The gauge then
			// snaps to 0 and GetItem sets the count back to 0, so the item is granted once for
			// each full gauge.
			if (heartDispPercent >= 1f){
				animation = false;
				heartDispPercent = 0f;
				heartPercent = 0f;
				//アイテム入手
				GetItem();
			}

			heartSprite.fillAmount = heartDispPercent;

			if (infoLabel != null){
				infoLabel.text = MainManager.Japanese(false) ? "動画を見てライフをゲットしちゃおう！" : "Watch videos to recover hearts!";
			}

			if (restNumLabel != null){
				// For example, a maximum of 5 and a count of 3 give num 2 and show "2 more
				// videos."; a count at or above the maximum shows "Complete!".
				int num = DiamondShop.UnityAdsHeartMaxNum - SaveData.instance.data.unityAdsHeartNum;
				if (num > 0){
					restNumLabel.text = MainManager.Japanese(false) ? "あと" + num + "回でライフ1つゲット！" : num + " more videos.";
				}
				else{
					restNumLabel.text = MainManager.Japanese(false) ? "満タン！" : "Complete!";
				}
			}

			// True only while the gauge is still moving and the saved count has reached the
			// maximum, that is, during the final fill toward the item; the filter object follows
			// this flag.
			AnimationFlag = (animation && SaveData.instance.data.unityAdsHeartNum >= DiamondShop.UnityAdsHeartMaxNum);
			if (animationFilter != null){
				animationFilter.SetActive(AnimationFlag);
			}
		}

		// While a video plays, the display filter is switched on again every frame.
		if (VideoPlaying){
			MainManager.instance.DisplayFillter = true;
		}
	}

	[SerializeField]
	private bool resultTouchMessageOnly = false;
	[SerializeField]
	private TouchMessage resultTouchMessage;

	private void OnClick(){
		Show();
	}

	[SerializeField]
	private bool rouletteFlag;

	private void Show(){
		if (MainManager.instance == null || MainManager.instance.adfurikunMovieRewardUtility == null){
			return;
		}

		// The orientation is captured once, before the first video, and stored in static fields,
		// so MovieRewardCallback restores the same value for every instance.
		if (!InitOrientation){
			Orientation = Screen.orientation;
			InitOrientation = true;
		}

		// This GameObject is passed to the reward utility as its source object before playback
		// starts; nothing plays unless a video is ready.
		MainManager.instance.adfurikunMovieRewardUtility.setMovieRewardSrcObject(gameObject);
		if (MainManager.IsVideoReady()){
			MainManager.instance.adfurikunMovieRewardUtility.playMovieReward();
		}
	}

	public static bool VideoPlaying;

	//アイテム受け取りからの処理
	private void MovieRewardCallback(ArrayList vars) {
		if (MainManager.instance == null || MainManager.instance.adfurikunMovieRewardUtility == null){
			return;
		}

		// After the first capture in Show, every callback turns off autorotation and restores the
		// saved orientation, whatever the status.
		if (InitOrientation){
			Screen.autorotateToPortrait = false;
			Screen.autorotateToLandscapeLeft = false;
			Screen.autorotateToLandscapeRight = false;
			Screen.autorotateToPortraitUpsideDown = false;
			Screen.orientation = Orientation;
		}

		// The status, movie name and message are read from vars by position.
		int state = (int)vars[0];
		string movieName = (string)vars[1];
		string msg = (string)vars[2];
		switch ((AdfurikunMovieRewardUtility.ADF_MovieStatus)state) {
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.START:
			//動画スタート
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PLAYING:
			//動画スタート中（動画スタートとたまに重複して呼び出されてしまう場合があります）
			break;
		// Of the statuses listed, only FINISH credits a view, reported as category 111.
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.FINISH:
			//動画終了
			SendActionCategoryHistory("111");
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.CHANCEPLAY_OK:
			break;
		default:
			return;
		}
	}

	private void GetItem(){
		//ハートMAX
		SaveData.instance.data.unityAdsHeartNum = 0;
		// Turning UnityAdsActive off hides the button on the next Update.
		DiamondShop.UnityAdsActive = false;
		//アイテム入手
		BuyDiamondWindow.GetItem(category, 0, itemNum, 0, true);
		// The reward sprite and window are set up only when both are assigned; the item itself is
		// granted either way.
		if (getItemWindow != null && getItemSprite != null){
			BuyDiamondWindow.SetSpriteName(getItemSprite, category, 0, false);
			getItemWindow.openFlag = true;
		}

		AnimationFlag = false;
		infoWindow.openFlag = false;
	}

	private void SendActionCategoryHistory(string actionCategory){
		// When resultTouchMessageOnly is false, this counts one view and posts the ad limit, the
		// new count, chance points, the daily limit, unityAdsDaily + 1, diamonds and the given
		// category.
		if (!resultTouchMessageOnly){
			SaveData.instance.data.unityAdsHeartNum ++;
			JsonOperation json = JsonManager.Create(
				JsonManager.protocol + JsonManager.baseUrl + "/history/insertUserAction",
				new string[] {
					"device_id", Global.deviceId,
					"action_state01", DiamondShop.UnityAdsHeartMaxNum.ToString(),
					"action_state02", SaveData.instance.data.unityAdsHeartNum.ToString(),
					"action_state03", SaveData.instance.data.chancePoint.ToString(),
					"user_state01", DiamondShop.UnityAdsDailyDispNum.ToString(),
					"user_state02", (SaveData.instance.data.unityAdsDaily + 1).ToString(),
					"user_state03", SaveData.instance.data.diamondPoint.ToString(),
					"action_category", actionCategory,
					"app_ver", "1"
				});
			json.Start();
		}

		// Each configured target receives its method name and string parameter; a target without
		// that method is ignored because of DontRequireReceiver.
		if (resultTouchMessage != null){
			for (int i = 0;i < resultTouchMessage.sendObjects.Count;i++){
				if (resultTouchMessage.sendObjects[i].sendObject != null){
					resultTouchMessage.sendObjects[i].sendObject.SendMessage(
						resultTouchMessage.sendObjects[i].methodName,
						resultTouchMessage.sendObjects[i].stringParam,
						SendMessageOptions.DontRequireReceiver
						);
				}
			}
		}

		ResultTouchMessage();
	}

	private void ResultTouchMessage(){
		// Roulette buttons also report their chance and diamond points as category 107.
		if (rouletteFlag){
			//通知
			JsonOperation json = JsonManager.Create(
				JsonManager.protocol + JsonManager.baseUrl + "/history/insertUserAction",
				new string[] {
					"device_id", Global.deviceId,
					"action_state01", (SaveData.instance.data.chancePoint).ToString(),
					"action_state02", (SaveData.instance.data.diamondPoint).ToString(),
					"action_category", "107",
					"app_ver", "1"
				});
			json.Start();
		}
	}

	public void onAppLovinEventReceived(string ev) {
	}

	/// <summary>
	/// Credits a view as category 109, but only when the ad was actually shown.
	/// </summary>
	private void OnVideoFinished(bool ad_was_shown) {
		if(ad_was_shown){
			SendActionCategoryHistory("109");
		}
	}

	/// <summary>
	/// Records a Chartboost reward that arrived while VideoPlaying was true, so ChartboostClose can
	/// credit it after playback ends.
	/// </summary>
	private bool chartReward;

	private void ChartboostReward(){
		chartReward = true;
		if (!VideoPlaying) {
			GetChartboostReward();
		}
	}

	private void ChartboostClose(){
		VideoPlay(false);
		// Playback state is cleared first, then any pending reward is credited.
		if (chartReward){
			GetChartboostReward();
		}
	}

	private void GetChartboostReward(){
		// The flag is cleared before crediting, so a reward is counted only once even though both
		// ChartboostReward and ChartboostClose can reach this method.
		chartReward = false;
		SendActionCategoryHistory("110");
	}

	/// <summary>
	/// Sets the shared playing flag and the display filter together. It pauses or resumes the BGM,
	/// and it stops all sounds only when play is true.
	/// </summary>
	private void VideoPlay(bool play){
		VideoPlaying = play;
		MainManager.instance.DisplayFillter = play;

		MainManager.instance.PauseBGM(play);
		if (play){
			MainManager.instance.StopSoundAll();
		}
	}

	private static ScreenOrientation Orientation;
	private static bool InitOrientation;
}
