using UnityEngine;
/// <summary>
/// タイトルの状態を管理する
/// </summary>
public class TitleManager : MonoBehaviour {
	void Awake() {
	}
	bool alreadyInitFlag;
	void Start() {
		MainManager.instance.AllSpriteTranslationInit();
		TapjoyUnity.Tapjoy.GetCurrencyBalance();
		InitMoreButton();
	}
	void Update() {
		//初回時
		if(!alreadyInitFlag && MainManager.instance.adList != null) {
			alreadyInitFlag = true;
		}
		UpdateAdExitDialog();
	}
	void TouchToStart() {
		var scene = "StageSelect000";
		if(SaveData.instance != null && SaveData.instance.data != null && SaveData.instance.data.cageStartFlag)//ケージを開放してる場合はケージへ
		{
			scene = "Cage";
		}
		SceneManager2.instance.Load(scene);
		SceneChangeFlag = true;
	}
	void InitAdExitDialog() {
	}
	void UpdateAdExitDialog() {
		adExitDialog.SetActive(!MainManager.instance.adReferrerFlag);
		if(MainManager.instance.adReferrerFlag) {
			adExitDialogReferrer.SetActive(exitInterstitialEndFlag);
			if(MainManager.instance.backbuttonAdFlag && Input.GetKeyUp(KeyCode.Escape) && !exitInterstitialStartFlag) {
				exitInterstitialStartFlag = true;
				MainManager.instance.referrerInterstitial.Play(delegate(bool result) {
					exitInterstitialEndFlag = true;
					MainManager.instance.ReferrerInterstitialResult(result);
				});
			}
		}
		else {
			adExitDialogReferrer.SetActive(false);
		}
	}
	void Positive() {
		MainManager.instance.Finish();
	}
	public static bool SceneChangeFlag;
	public GameObject adExitDialog;//広告なしの時はこっち表示
	public GameObject adExitDialogReferrer;//広告ありの時はこっち表示
	public GameObject exitDialog;
	bool exitInterstitialStartFlag;
	bool exitInterstitialEndFlag;
	public GameObject androidMoreButton;
	public GameObject iOSMoreButton;
	void InitMoreButton() {
		#if UNITY_ANDROID
		bool isAndroid = true;
		#else
		bool isAndroid = false;
		#endif
		//androidのストアの場合、androidだけ有効、他は無効
		if(androidMoreButton != null) {
			androidMoreButton.SetActive(isAndroid);
		}
		//iOSのストアの場合、iOSだけ有効、他は無効
		if(iOSMoreButton != null) {
			iOSMoreButton.SetActive(!isAndroid);
		}
	}
}
