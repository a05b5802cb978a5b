using System;
using System.Globalization;
using UnityEngine;
using DarkTonic.MasterAudio;
using ObveZa.MonoBehaviour.WWW.Json;
using Cross.Android.Ad;

/// <summary>
/// The game's main manager on the boot object: language, sound, ads and the user status on the
/// server. It survives scene loads.
/// </summary>
public class MainManager : MonoBehaviour {
	public static MainManager instance;
	// Counted down by one on each login bonus day.
	public static int NewsLaterDay;

	public const string settingLanguageKey = "SettingLanguageKey";
	public const string settingButtonLanguageKey = "SettingButtonLanguageKey";
	public const int languageJapanese = 1;
	public const int languageEnglish = 2;
	const string BGMVolumeKey = "BGMVolume";
	const string SEVolumeKey = "SEVolume";
	const string AppVer = "120";

	public enum SoundType {
		TouchSound,
		Wheel,
		StageLockOpen,
		BookFlip,
		SetFood,
		StageOpen
	}

	public enum BgmType {
		BgmCage,
		BgmMap
	}

	[Serializable]
	public class AdList {
		[Serializable]
		public class Ad {
			public int id;
			public int percentage;
		}

		public System.Collections.Generic.List<Ad> ads = new System.Collections.Generic.List<Ad>();
	}

	public bool catFlag = true;
	public CatAtlasList catAtlasList;
	public AudioSource bgm;
	public AdList adList;
	public bool adReferrerFlag;
	public bool backbuttonAdFlag;
	public AdController referrerInterstitial;
	public AdfurikunMovieRewardUtility adfurikunMovieRewardUtility;
	public bool DisplayFillter;
	public FacebookInviteManager facebookInviteManager;
	public bool LoadUserStatusFirst;
	public MessageWindow tapJoyMessageWindow;
	// The cage changed since the server last got it (its animals are what friends see on a visit).
	public bool updateUserOuchiInfo;
	const string FirstUserFlagKey = "FirstUserFlag";

	void Awake() {
		if(instance != null && instance != this) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		Global.deviceId = SystemInfo.deviceUniqueIdentifier;
		Global.country = RegionInfo.CurrentRegion.TwoLetterISORegionName;
		bgm.volume = BGMVolume;
		MasterAudio.MasterVolumeLevel = SEVolume;
	}

	void Start() {
		// The ad places as the ad plugin's settings give them.
		adList = new AdList();
		foreach(var place in AdManager.Percentages) {
			adList.ads.Add(new AdList.Ad { id = place.Key, percentage = place.Value });
		}
		Service.UpdateUserStatusDeleteFlg(null, null, null, Global.deviceId);
		InitUserStatus();
	}

	/// <summary>
	/// True until the first launch's opening is over.
	/// </summary>
	public static bool FirstUserFlag {
		get { return PlayerPrefs.GetInt(FirstUserFlagKey, 1) == 1; }
		set { PlayerPrefs.SetInt(FirstUserFlagKey, value ? 1 : 0); }
	}

	/// <summary>
	/// Size in percent that a newly got animal starts with: full grown.
	/// </summary>
	public static int NewanimalsScale(int catNo) {
		return 100;
	}

	#region Language
	/// <summary>
	/// button picks the language of the buttons, else of the texts; unset, Japanese in Japan.
	/// </summary>
	public static bool Japanese(bool button = false) {
		int standard = Global.country == "JP" ? languageJapanese : languageEnglish;
		return PlayerPrefs.GetInt(button ? settingButtonLanguageKey : settingLanguageKey, standard) == languageJapanese;
	}

	public bool GetLanguageIsJapanese(bool button = false) {
		return Japanese(button);
	}

	public void AllSpriteTranslationInit() {
		AllSpriteTranslation(Japanese(false), false);
		AllSpriteTranslation(Japanese(true), true);
	}

	public void AllSpriteTranslationJapanese(bool button = false) {
		AllSpriteTranslation(true, button);
	}

	public void AllSpriteTranslationEnglish(bool button = false) {
		AllSpriteTranslation(false, button);
	}

	/// <summary>
	/// A sprite of text has a Japanese twin named with "_jp" in its atlas; button sprites start
	/// with "bt_".
	/// </summary>
	void AllSpriteTranslation(bool japanese, bool button) {
		foreach(UISprite sprite in Resources.FindObjectsOfTypeAll(typeof(UISprite)) as UISprite[]) {
			string name = sprite.spriteName;
			if(sprite.atlas == null || string.IsNullOrEmpty(name) || name.StartsWith("bt_") != button) {
				continue;
			}
			string english = name.EndsWith("_jp") ? name.Substring(0, name.Length - 3) : name;
			if(sprite.atlas.spriteNames.Contains(english + "_jp")) {
				sprite.spriteName = japanese ? english + "_jp" : english;
			}
		}
	}
	#endregion

	#region Sound
	public float BGMVolume {
		get { return PlayerPrefs.GetFloat(BGMVolumeKey, 1f); }
	}

	public float SEVolume {
		get { return PlayerPrefs.GetFloat(SEVolumeKey, 1f); }
	}

	public void SetBGMVolume(float volume) {
		PlayerPrefs.SetFloat(BGMVolumeKey, volume);
		bgm.volume = volume;
	}

	public void SetSEVolume(float volume) {
		PlayerPrefs.SetFloat(SEVolumeKey, volume);
		MasterAudio.MasterVolumeLevel = volume;
	}

	public void PlaySound(SoundType type) {
		if(SaveData.instance.data.muteSEFlag) {
			return;
		}
		MasterAudio.PlaySound(type.ToString());
	}

	public void SetBGM(BgmType type) {
		bgm.clip = Resources.Load(type.ToString()) as AudioClip;
		if(!SaveData.instance.data.muteFlag) {
			bgm.Play();
		}
	}

	public void StopSoundAll() {
		MasterAudio.StopEverything();
	}

	public void PauseBGM(bool pause) {
		if(pause) {
			bgm.Pause();
		}
		else {
			bgm.UnPause();
		}
	}
	#endregion

	#region Ads
	// The ad set for that place, or null when none is.
	public AdList.Ad GetAdFlag(int id) {
		return adList == null ? null : adList.ads.Find(ad => ad.id == id);
	}

	// Shows the ad of that place as often as its percentage says.
	public void PlaySpecialAd(int id) {
		AdList.Ad ad = GetAdFlag(id);
		if(ad != null && UnityEngine.Random.Range(0, 100) < ad.percentage) {
			referrerInterstitial.Play();
		}
	}

	// The plugin's own placement, as on a scene switch: shown whenever an ad is loaded.
	public void PlaySpecialAd(Cross.AdSetting setting) {
		referrerInterstitial.Play();
	}

	// The operator's notice for a place (1 the stage, 5 the cage): this version is sent none.
	public void OpenInformationDialog(int place) {
	}

	public string GetFacebookButtonLabel() {
		return Japanese() ? "シェアする" : "Share";
	}

	public string GetTweetButtonLabel() {
		return Japanese() ? "ツイートする" : "Tweet";
	}

	public void ReferrerInterstitialResult(bool result) {
		Debug.Log("Referrer interstitial shown: " + result);
	}

	public static bool IsVideoReady() {
		return instance != null && instance.adfurikunMovieRewardUtility != null && instance.adfurikunMovieRewardUtility.isPreparedMovieReward();
	}

	/// <summary>
	/// After a banner moved the layout, each banner check shows or hides its banner.
	/// </summary>
	public void SetBannerAdCheck() {
		foreach(BannerAdCheck check in Resources.FindObjectsOfTypeAll(typeof(BannerAdCheck)) as BannerAdCheck[]) {
			check.Set();
		}
	}
	#endregion

	#region User status
	/// <summary>
	/// Sends the user's status to the server, as at each start and after the name changes.
	/// </summary>
	public void InitUserStatus() {
		SaveUserStatus(SaveUserStatusFinish, SaveUserStatusFailure);
	}

	public void SaveUserStatus(Action<JsonOperation> success, Action<JsonOperation> failure) {
		SaveData.Data data = SaveData.instance.data;
		ORMAccess database = SaveData.instance.oRMAccess;
		int star = 0;
		foreach(int stars in data.stageStars) {
			star += stars;
		}
		// The first animal and the bed in the cage: friends see them in the visit list and in the visited cage.
		Service.UpdateUserStatus(success, failure, null, AppVer, Global.deviceId, Global.country, data.userName
			, data.stageStars.Count, Time.realtimeSinceStartup, 0, star, data.level, 0, 0
			, data.diamondPoint, data.coinNum, "", "", "", "", data.notificationFlag, ""
			, database.GetDataItemOneId(ORMAccess.CategoryType.Cat, ORMAccess.UseFlagType.Cage1)
			, database.GetDataItemOneId(ORMAccess.CategoryType.Bed, ORMAccess.UseFlagType.Cage1), 0);
	}

	/// <summary>
	/// The server's answer names the user: the id is the serial code a new device asks for.
	/// </summary>
	public void SaveUserStatusFinish(JsonOperation jo) {
		UserStatus status = jo.GetJson<UserStatus>();
		if(status != null && status.user_id > 0) {
			SaveData.instance.data.resisteredId = status.user_id.ToString();
			SaveData.instance.data.user_id = status.user_id;
			SaveData.instance.Save();
		}
	}

	public void SaveUserStatusFailure(JsonOperation jo) {
		Debug.Log("User status not saved");
	}

	/// <summary>
	/// After a device change: the server's status of this device replaces the saved data, then
	/// the title starts again.
	/// </summary>
	public void LoadDataForcing() {
		Service.LoadUserStatusJewel12(LoadDataForcingSuccess, null, null, Global.deviceId);
	}

	void LoadDataForcingSuccess(JsonOperation jo) {
		UserStatus status = jo.GetJson<UserStatus>();
		if(status == null) {
			return;
		}
		SaveData.Data data = SaveData.instance.data;
		data.userName = status.user_name ?? "";
		data.level = status.user_state05;
		data.diamondPoint = status.user_state10;
		data.coinNum = status.user_state11;
		data.resisteredId = status.user_id.ToString();
		data.user_id = status.user_id;
		SaveData.instance.Save();
		SceneManager2.instance.Load("Title");
	}

	public class UserStatus {
		public int user_id;
		public string user_name;
		public int user_state05;
		public int user_state10;
		public int user_state11;
	}
	#endregion

	public void Finish() {
		ApplicationQuit();
	}

	public void ApplicationQuit() {
		SaveData.instance.Save();
		Application.Quit();
	}
}
