/*
 * Drives a settings screen. On Start it localizes the label sprites and texts, hides menu rows
 * that don't apply and closes the gaps they leave, then syncs the language check marks, the volume
 * bars and the start-mode choice. Update re-syncs the check-mark sprites from SaveData and
 * PlayerPrefs every frame. Toggle and Set methods change a stored flag and then refresh the
 * matching sprite. The language setters also store the choice in PlayerPrefs, retranslate through
 * MainManager and re-run InitSetting. Every sprite refresh method does nothing while
 * settingLogoFade is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Xml.Schema;


public class Setting : MonoBehaviour {

	const string SettingNameDispKey = "SettingNameDispKey";

	/// <summary>
	/// One menu row with col as its root object. catOnly rows hide when MainManager.catFlag is
	/// false. stageOneClear rows are marked delete when no stage stars are saved. InitSetting fills
	/// distance with the row's offset from the list entry before it.
	/// </summary>
	[Serializable]
	public class Contents{
		public GameObject col;
		public bool catOnly;
		public bool androidOnly;
		public bool delete;
		public bool stageOneClear;
		public Vector3 distance;
	}
	public List<Contents> contentsList = new List<Contents>();

	public UISprite settingLogo;
	public bool settingLogoFade = false;
	public MessageWindow window;
	public GameObject Filter;

	public UISprite lifeNotificationLabel;
	public UISprite babyNotificationLabel;
	public UISprite pushNotificationLabel;
	public UISprite seLabel;
	public UISprite languageLabel;
	public UISprite buttonLanguageLabel;
	public UISprite nameInputLabel;
	public UILabel nameInputButtonLabel;
	public UISprite helpLabel;
	public UISprite catNameLabel;

	public NameInputWindow nameInputWindow;

	public UISprite trainingNotificationLabel;
	public UILabel deviceChangeCodeTitleLabel;
	public UILabel deviceChangeCodeDesLabel;

	/// <summary>
	/// Set after the first InitSetting run. Later calls from the language setters then only relabel
	/// and never move rows a second time.
	/// </summary>
	private bool create = false;

	public UISprite SoundCheckSprite;
	public UISprite SECheckSprite;
	public UISprite lifeNotificationCheckSprite;
	public UISprite babyNotificationCheckSprite;
	public UISprite pushNotificationCheckSprite;
	public UISprite TrainingNotificationCheckSprite;
	public UISprite nameDispCheckSprite;
	public UISprite LanguageJpCheckSprite;
	public UISprite LanguageEnCheckSprite;
	public UISprite ButtonLanguageJpCheckSprite;
	public UISprite ButtonLanguageEnCheckSprite;
	[SerializeField]
	private UISprite desLabel;
	[SerializeField]
	private UILabel contactIDLabel;
	[SerializeField]
	private UILabel contactButtonLabel;
	[SerializeField]
	private UILabel inputButtonLabel;
	[SerializeField]
	private UIProgressBar bgmVolume;
	[SerializeField]
	private UIProgressBar seVolume;

	public UISprite cageStartSprite;
	public UISprite cageStartCheckSprite;
	public UISprite stageSelectStartCheckSprite;

	/// <summary>
	/// Each init runs once here; later changes arrive through the Toggle and Set methods and the
	/// per-frame polling in Update.
	/// </summary>
	private void Start() {
		InitSetting();
		InitLanguage();
		InitButtonLanguage();
		InitVolume();
		CageStartSpriteUpdate();
	}
	
	/// <summary>
	/// Chooses label sprites and the device-change texts by the main language and the name button
	/// caption by the button language. On the first call only, it then hides rows and lays them out
	/// again.
	/// </summary>
	private void InitSetting() {
		if( MainManager.instance.GetLanguageIsJapanese() ){
			lifeNotificationLabel.spriteName = "tx_setting_5";
			babyNotificationLabel.spriteName = "tx_setting_19";
			pushNotificationLabel.spriteName = "tx_setting_21";
			languageLabel.spriteName = "tx_setting_11";
			buttonLanguageLabel.spriteName = "tx_setting_9";
			nameInputLabel.spriteName = "tx_setting_13";
			catNameLabel.spriteName = "tx_setting_15";
			helpLabel.spriteName = "tx_setting_17";
			desLabel.spriteName = "tx_setting_28";
			cageStartSprite.spriteName = "tx_setting_23";
			trainingNotificationLabel.spriteName = "tx_setting_25";
		}else{
			lifeNotificationLabel.spriteName = "tx_setting_3";
			babyNotificationLabel.spriteName = "tx_setting_18";
			pushNotificationLabel.spriteName = "tx_setting_20";
			languageLabel.spriteName = "tx_setting_10";
			buttonLanguageLabel.spriteName = "tx_setting_8";
			nameInputLabel.spriteName = "tx_setting_12";
			catNameLabel.spriteName = "tx_setting_14";
			helpLabel.spriteName = "tx_setting_16";
			desLabel.spriteName = "tx_setting_29";
			cageStartSprite.spriteName = "tx_setting_24";
			trainingNotificationLabel.spriteName = "tx_setting_26";
		}
		// Passing true asks about the button-language setting, which SetJpButtonLanguage and
		// SetEnButtonLanguage change apart from the main language.
		if( MainManager.instance.GetLanguageIsJapanese(true) ){
			nameInputButtonLabel.text = "確認・変更";
		}else{
			nameInputButtonLabel.text = "Change";
		}
		InitChangeDeviceCodeText();
		if( create ){
			return;
		}
		create = true;
		bool androidFlag = false;
		bool deleteFlag = false;
		// Marks stage-gated rows as deleted when SaveData is loaded and stageStars is empty.
		// deleteFlag becomes true if any row ends up deleted, including one already flagged in the
		// Inspector.
		for( int i = 0; i < contentsList.Count; i++ ){
			if( contentsList[i] == null ) { continue; }
			if( contentsList[i].stageOneClear )
			{
				if(SaveData.instance!=null&&SaveData.instance.data!=null && SaveData.instance.data.stageStars.Count <= 0 ){
					contentsList[i].delete = true;
				}
			}
			if( contentsList[i].delete )
			{
				deleteFlag = true;
			}
		}
		// The row layout is only recomputed when some row may be hidden: catFlag is off or a row
		// is deleted.
		if( MainManager.instance.catFlag==false||androidFlag||deleteFlag )
		{
			//メニューリストの間隔調整
			for(int i = contentsList.Count - 1; i > 0; i--)
			{
				if( contentsList[i] == null) { continue; }
				if( contentsList[i-1] != null)
				{
					// Offsets come from the serialized positions before any row moves. A row that
					// follows a null entry keeps its serialized distance.
					contentsList[i].distance = contentsList[i].col.transform.localPosition - contentsList[i-1].col.transform.localPosition;
				}
			}
			// vectorIndex tracks the last visible row and starts at 0. Example: rows at y 0, -100
			// and -200 with row 1 deleted. Row 0 stays at 0 and row 1 is hidden. Row 2 goes to row
			// 0's y plus its own distance of -100, so it lands at -100 and the gap closes.
			int vectorIndex = 0;
			bool firstLoopCheck = true;
			for(int i = 0; i < contentsList.Count; i++)
			{
				if( contentsList[i] == null) { continue; }
				if(	(contentsList[i].catOnly && MainManager.instance.catFlag == false) || (contentsList[i].androidOnly && androidFlag) || contentsList[i].delete )
				{
					contentsList[i].col.SetActive(false);
				}else{
					if(firstLoopCheck)
					{
						firstLoopCheck = false;
						// vectorIndex is still 0 here, so the first visible row takes row 0's slot
						// even when leading rows are hidden.
						contentsList[i].col.transform.localPosition = contentsList[vectorIndex].col.transform.localPosition;
					}
					else if(i != vectorIndex && contentsList[vectorIndex] != null)
					{
						// Placing each row relative to the last visible row's new position drops
						// the offsets of the hidden rows between them.
						contentsList[i].col.transform.localPosition = contentsList[vectorIndex].col.transform.localPosition + contentsList[i].distance;
					}
					vectorIndex = i;
				}
			}
		}
	}
	
	/// <summary>
	/// Polling keeps the check marks matched to the stored flags every frame. The contact ID and
	/// its two button texts are also rewritten each frame.
	/// </summary>
	private void Update() {
		MuteButtonSpriteUpdate();
		MuteSEButtonSpriteUpdate();
		LifeNotificationSpriteUpdate();
		BabyNotificationSpriteUpdate();
		PushNotificationSpriteUpdate();
		TrainingNotificationSpriteUpdate();
		NameDispSpriteUpdate();

		UpdateContactID();
	}
	
	/// <summary>
	/// Unmuting restarts MainManager.bgm with Play and muting stops it. The check mark is refreshed
	/// before the audio call.
	/// </summary>
	private void ToggleMute() {
		SaveData.instance.data.muteFlag = !SaveData.instance.data.muteFlag;
		MuteButtonSpriteUpdate();

		if( !SaveData.instance.data.muteFlag ){
			MainManager.instance.bgm.Play();
		}else{
			MainManager.instance.bgm.Stop();
		}
	}

	private void MuteButtonSpriteUpdate() {
		if( settingLogoFade ){ return; }
		if( !SaveData.instance.data.muteFlag ){
			if( !SoundCheckSprite.gameObject.activeSelf ) { SoundCheckSprite.gameObject.SetActive(true); }
		}else{
			if( SoundCheckSprite.gameObject.activeSelf ) { SoundCheckSprite.gameObject.SetActive(false); }
		}
	}
	
	/// <summary>
	/// Muting SE also stops sounds already playing through StopSoundAll. Unmuting starts nothing.
	/// </summary>
	private void ToggleMuteSE() {
		SaveData.instance.data.muteSEFlag = !SaveData.instance.data.muteSEFlag;
		MuteSEButtonSpriteUpdate();
		if( SaveData.instance.data.muteSEFlag ){
			MainManager.instance.StopSoundAll();
		}
	}
	
	private void MuteSEButtonSpriteUpdate() {
		if( settingLogoFade ){ return; }
		if( !SaveData.instance.data.muteSEFlag ){
			if( !SECheckSprite.gameObject.activeSelf ) { SECheckSprite.gameObject.SetActive(true); }
		}else{
			if( SECheckSprite.gameObject.activeSelf ) { SECheckSprite.gameObject.SetActive(false); }
		}
	}
	
	/// <summary>
	/// Like the other Toggle methods, this flips a SaveData flag and refreshes at once rather than
	/// waiting for the next Update.
	/// </summary>
	private void ToggleNotification() {
		SaveData.instance.data.notificationFlag = !SaveData.instance.data.notificationFlag;
		LifeNotificationSpriteUpdate();
	}
	
	private void LifeNotificationSpriteUpdate() {
		if( settingLogoFade ){ return; }
		lifeNotificationCheckSprite.gameObject.SetActive( !SaveData.instance.data.notificationFlag );
	}
	
	private void ToggleBabyNotification() {
		SaveData.instance.data.babyNotificationFlag = !SaveData.instance.data.babyNotificationFlag;
		BabyNotificationSpriteUpdate();
	}
	
	private void BabyNotificationSpriteUpdate() {
		if( settingLogoFade ){ return; }
		babyNotificationCheckSprite.gameObject.SetActive( SaveData.instance.data.babyNotificationFlag );
	}
	
	private void TogglePushNotification() {
		SaveData.instance.data.pushNotificationFlag = !SaveData.instance.data.pushNotificationFlag;
		PushNotificationSpriteUpdate();
	}
	
	private void PushNotificationSpriteUpdate() {
		if( settingLogoFade ){ return; }
		pushNotificationCheckSprite.gameObject.SetActive( SaveData.instance.data.pushNotificationFlag );
	}
	
	private void ToggleTrainingNotification() {
		SaveData.instance.data.trainingNotificationFlag = !SaveData.instance.data.trainingNotificationFlag;
		TrainingNotificationSpriteUpdate();
	}
	
	private void TrainingNotificationSpriteUpdate() {
		if( settingLogoFade ){ return; }
		TrainingNotificationCheckSprite.gameObject.SetActive( !SaveData.instance.data.trainingNotificationFlag );
	}
	
	/// <summary>
	/// Stored in PlayerPrefs rather than SaveData as 1 or 0. When the key has never been written,
	/// the default of 1 makes the getter return true.
	/// </summary>
	public static bool SettingNameDispFlag{
		get{
			return PlayerPrefs.GetInt(SettingNameDispKey, 1) == 1; 
		}
		set{
			PlayerPrefs.SetInt(SettingNameDispKey, value ? 1 : 0); 
		}
	}
	
	private void ToggleNameDisp() {
		SettingNameDispFlag = !SettingNameDispFlag;
		NameDispSpriteUpdate();
	}

	private void NameDispSpriteUpdate() {
		if( settingLogoFade ){ return; }
		nameDispCheckSprite.gameObject.SetActive( SettingNameDispFlag );
	}
	private void InitLanguage() {
		LanguageSpriteUpdate();
	}
	
	/// <summary>
	/// Returns early when Japanese is already set, so retranslation runs only on a real change.
	/// InitSetting then relabels, while the create flag keeps the row layout as it is.
	/// </summary>
	private void SetJpLanguage() {
		if( MainManager.instance.GetLanguageIsJapanese() ){
			return;
		}
		PlayerPrefs.SetInt(MainManager.settingLanguageKey, MainManager.languageJapanese);
		MainManager.instance.AllSpriteTranslationJapanese();
		InitSetting();
		LanguageSpriteUpdate();
	}
	
	/// <summary>
	/// Mirrors SetJpLanguage for English, with the same early return when English is already
	/// active.
	/// </summary>
	private void SetEnLanguage() {
		if( MainManager.instance.GetLanguageIsJapanese() == false ){
			return;
		}
		PlayerPrefs.SetInt(MainManager.settingLanguageKey, MainManager.languageEnglish);
		MainManager.instance.AllSpriteTranslationEnglish();
		InitSetting();
		LanguageSpriteUpdate();
	}
	
	private void LanguageSpriteUpdate() {
		if( settingLogoFade ){ return; }
		if( MainManager.instance.GetLanguageIsJapanese() ){
			if( !LanguageJpCheckSprite.gameObject.activeSelf ) { LanguageJpCheckSprite.gameObject.SetActive(true); }
			if( LanguageEnCheckSprite.gameObject.activeSelf ) { LanguageEnCheckSprite.gameObject.SetActive(false); }
		}else{
			if( LanguageJpCheckSprite.gameObject.activeSelf ) { LanguageJpCheckSprite.gameObject.SetActive(false); }
			if( !LanguageEnCheckSprite.gameObject.activeSelf ) { LanguageEnCheckSprite.gameObject.SetActive(true); }
		}
	}

	private void InitButtonLanguage() {
		ButtonLanguageSpriteUpdate();
	}
	
	/// <summary>
	/// Same pattern as SetJpLanguage, but it uses the button-language key and the overloads that
	/// take true.
	/// </summary>
	private void SetJpButtonLanguage() {
		if( MainManager.instance.GetLanguageIsJapanese(true) ){
			return;
		}
		PlayerPrefs.SetInt(MainManager.settingButtonLanguageKey, MainManager.languageJapanese);
		MainManager.instance.AllSpriteTranslationJapanese(true);
		InitSetting();
		ButtonLanguageSpriteUpdate();
	}
	
	private void SetEnButtonLanguage() {
		if( MainManager.instance.GetLanguageIsJapanese(true) == false ){
			return;
		}
		PlayerPrefs.SetInt(MainManager.settingButtonLanguageKey, MainManager.languageEnglish);
		MainManager.instance.AllSpriteTranslationEnglish(true);
		InitSetting();
		ButtonLanguageSpriteUpdate();
	}
	
	/// <summary>
	/// Keeps exactly one of the two button-language check marks active. Each SetActive call runs
	/// only when the state actually differs.
	/// </summary>
	private void ButtonLanguageSpriteUpdate() {
		if( settingLogoFade ){ return; }
		if( MainManager.instance.GetLanguageIsJapanese(true) ){
			if( !ButtonLanguageJpCheckSprite.gameObject.activeSelf ) { ButtonLanguageJpCheckSprite.gameObject.SetActive(true); }
			if( ButtonLanguageEnCheckSprite.gameObject.activeSelf ) { ButtonLanguageEnCheckSprite.gameObject.SetActive(false); }
		}else{
			if( ButtonLanguageJpCheckSprite.gameObject.activeSelf ) { ButtonLanguageJpCheckSprite.gameObject.SetActive(false); }
			if( !ButtonLanguageEnCheckSprite.gameObject.activeSelf ) { ButtonLanguageEnCheckSprite.gameObject.SetActive(true); }
		}
	}
	
	private void Open() {
		window.openFlag = true;
	}
	
	private void Close() {
		window.openFlag = false;
	}

	private void OpenPlivacyPolicy(){
		Application.OpenURL ("http://policy-site.example/policy.html");
	}

	private void InitChangeDeviceCodeText()
	{
		if( MainManager.instance.GetLanguageIsJapanese() ){
			deviceChangeCodeTitleLabel.text = "データ引き継ぎ";
			deviceChangeCodeDesLabel.text = "機種変更を行う際に、ゲームデータを引き継いでプレイすることができます。";
		}else{
			deviceChangeCodeTitleLabel.text = "Game data at device change";
			deviceChangeCodeDesLabel.text = "Game data is preserved. User can continue playing after changing device model!";
		}
	}

	private void OpenNameInputWindow()
	{
		nameInputWindow.Open();
	}

	/// <summary>
	/// Shows the registered ID only when SaveData, its data and a non-empty ID all exist; otherwise
	/// the label is cleared.
	/// </summary>
	private void UpdateContactID()
	{
		if ((null != SaveData.instance) &&
			(null != SaveData.instance.data) &&
			(!string.IsNullOrEmpty(SaveData.instance.data.resisteredId)))
		{
			contactIDLabel.text = SaveData.instance.data.resisteredId;
		}
		else
		{
			contactIDLabel.text = string.Empty;
		}

		if( MainManager.instance.GetLanguageIsJapanese() ){
			contactButtonLabel.text = "お問い合わせ";
		}else{
			contactButtonLabel.text = "Contact";
		}
		
		if( MainManager.instance.GetLanguageIsJapanese() ){
			inputButtonLabel.text = "コード入力";
		}else{
			inputButtonLabel.text = "Input";
		}
	}

	/// <summary>
	/// Bars left unassigned are skipped. Assigned bars start from MainManager's current BGM and SE
	/// volumes.
	/// </summary>
	private void InitVolume()
	{
		if (null != bgmVolume)
		{
			bgmVolume.value = MainManager.instance.BGMVolume;
		}
		if (null != seVolume)
		{
			seVolume.value = MainManager.instance.SEVolume;
		}
	}

	/// <summary>
	/// Reads UIProgressBar.current, which NGUI sets only while it dispatches a bar's change event.
	/// Calling this outside that callback reads whatever current holds at the time.
	/// </summary>
	public void SetBGMVolume()
	{
		MainManager.instance.SetBGMVolume(UIProgressBar.current.value);
	}

	public void SetSEVolume()
	{
		MainManager.instance.SetSEVolume(UIProgressBar.current.value);
	}

	/// <summary>
	/// CageStart and StageSelectStart set cageStartFlag to true or false outright, while this
	/// method flips it. Each one then refreshes the paired check marks.
	/// </summary>
	private void ToggleCageStartFlag() {
		SaveData.instance.data.cageStartFlag = !SaveData.instance.data.cageStartFlag;
		CageStartSpriteUpdate();
	}

	private void CageStart() {
		SaveData.instance.data.cageStartFlag = true;
		CageStartSpriteUpdate();
	}

	private void StageSelectStart() {
		SaveData.instance.data.cageStartFlag = false;
		CageStartSpriteUpdate();
	}
	
	/// <summary>
	/// Shows exactly one of the two check marks, matching cageStartFlag. If either sprite is
	/// unassigned, nothing changes.
	/// </summary>
	private void CageStartSpriteUpdate() {
		if( settingLogoFade ){ return; }
		if(	   null == cageStartCheckSprite 
			|| null == stageSelectStartCheckSprite ){ return; }
		cageStartCheckSprite.gameObject.SetActive( SaveData.instance.data.cageStartFlag );
		stageSelectStartCheckSprite.gameObject.SetActive( !SaveData.instance.data.cageStartFlag );
	}
}
