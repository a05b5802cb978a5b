/*
 * Drives the shared top bar of the stage-select and cage scenes. It reads SaveData every frame to
 * refresh the life, diamond, coin, cat and dress counts and the sale timers, and it decides once
 * per scene load which buttons are shown, locked or greyed. Awake may start the starter-pack sale
 * and save; Start lays out the buttons through InitSceneObject and hides the whole header in visit
 * mode; Update then runs the per-frame refreshers. Event, weekly-event and race windows open
 * through static request flags that other code sets and the update methods consume once an event
 * id is known. The header-hide choice is kept in PlayerPrefs, so it survives restarts.
 */
using UnityEngine;
using System.Collections.Generic;
using Cross.Android.Analytics;

public class Header : MonoBehaviour 
{
	/// <summary>
	/// PlayerPrefs key behind HideHeaderFlag. A stored 1 means hidden; a missing key reads as 0, so
	/// the header starts visible.
	/// </summary>
	private const string HideHeaderFlagKey="HideHeaderFlagKey";
	public UILabel timerLabel;

	public UILabel heartLabel;		//ライフ

	public BuyDiamondButton lifePointBuyButton;

	public UILabel timerLabel2;
	
	public UILabel heartLabel2;		//ライフ2

	public MessageWindow shopWindow;

	public MessageWindow diamondShopWindow;	//ダイヤモンドショップウィンドウ

	public MessageWindow coinShopWindow;

	public MessageWindow furnitureShopWindow;	//コインショップウィンドウ

	public MessageWindow dressUpWindow;

	public MessageWindow saleWindow;			//セール限定パックウィンドウ

	public GameObject furnitureHelpObject;
	
	public GameObject furnitureShopTapJoyObject;
	
	public GameObject normalShopTapJoyObject;
	
	public UILabel saleTimerLabel;		//セール限定パックタイマー

	public UILabel startersaleTimerLabel;

	public UILabel startersaleTimerLabel2;

	public GameObject saleButton;		//セール限定パックボタン

	public bool saleWindowOpenFlag = false;

	public UILabel diamondNum;

	public UILabel diamondNumDummy;

	/// <summary>
	/// Target offset in diamonds that the dummy label counts toward. UpdateDiamond moves
	/// diamondDummyNow one step per frame until it matches this value.
	/// </summary>
	public int diamondDummy;

	public int diamondDummyNow;
	
	public UISprite saleSprite;

	public UILabel coinNum;
	
	public UISprite coinSaleSprite;

	public GameObject saleAnimation;

	public GameObject coinSaleAnimation;

	public GameObject lifeSaleAnimation;

	public GameObject life_2SaleAnimation;

	public GameObject saleTimer;
	
	public UILabel catNum;

	public GameObject catHousePanel;

	public UISprite fingerSprite;

	public GameObject sceneMoveButton;

	public UISprite sceneMoveButtonSprite;

    public AnalyticsButton sceneMoveAnalyticsButton;

    public TouchMessage SceneMoveButtonMessage;

	public GameObject shopButton;

	public GameObject furnitureShopButton;

	public HelpManager helpManager;
	
	public GameObject catHelpButton;

	public HelpManager catHelpManager;

	public NoLifeWindow noLifeWindow;

	public GameObject visitButton;

	public GameObject visitReturnButton;

	public GameObject visitGoodButton;

	public GameObject strokeRankingButton;

	public GameObject screenShotButton;

	public GameObject eventSwitchButton;

	public GameObject coinButton;

    public GameObject createButton;

	public Vector3 coinButtonPos;

	public GameObject interchangeButton;

	public GameObject trainingRankingButton;

	public GameObject collectionButton;

	public GameObject gachaButton;

	public GameObject dressUpSceneButton;

	public UISprite dressUpSceneButtonSprite;

	public GameObject dressUpButton;

	public GameObject hideDressScene;

	public MenuHidenButton visitButtonHidden;

	public MenuHidenButton mixHidden;
    
    public List<GameObject> hideHeaderObjectList=new List<GameObject>();

	public EventRankingManager eventRankingManager;

	public GameObject eventButton;

	public GameObject eventMapBackButton;

	public UILabel eventMapBackButtonLabel;

	public GameObject achieveButton;

	public GameObject helpButton;

	public static bool EventWindowStartOpen = false;	//イベントウィンドウを開くリクエスト

	public WeeklyEventRankingManager weeklyEventRankingManager;

	public GameObject weeklyEventButton;

	public static bool WeeklyEventWindowStartOpen = false;	//イベントウィンドウを開くリクエスト

	public RaceRankingManager raceRankingManager;

	public GameObject raceButton;

	public UISprite raceButtonSprite;

	public MessageWindow raceWindow;

	public static bool raceWindowStartOpen = false;	//イベントウィンドウを開くリクエスト

	[SerializeField]
	private MessageWindow levelShortageWindow;

    [SerializeField]
    private GameObject difficultButton;

    [SerializeField]
    private GameObject difficultButtonLevelLockSprite;

    [SerializeField]
    private UISprite difficultButtonSprite;

	[SerializeField]
	private GameObject difficultBaloon;

	[SerializeField]
	private GameObject difficultFree;

    [SerializeField]
    private UILabel difficultBaloonLabel;	//難しいステージはタイムセールでは無いけど何か文字を付けたい

	/// <summary>
	/// Alternates on each furniture shop opening while the furniture reward entry is shown. It
	/// starts true, so the first opening shows the help object.
	/// </summary>
	private bool helpDispFlag = true;

	private static WorldManager.Mode prevWorldMode;
	
	[SerializeField]
	private GameObject userStageButton;

	[SerializeField]
	private GameObject userStageButtonLevelLockSprite;

	[SerializeField]
	private UISprite userStageButtonSprite;
	
	public UILabel dressUpNum;

	/// <summary>
	/// Starts the starter-pack sale at most once. All four conditions must hold: enough cleared
	/// stages, no running starter timer, itemPack still -1 and the StageSelect000 scene. Setting
	/// itemPack to 1 makes the -1 test fail on later loads, and Save persists that straight away.
	/// </summary>
	void Awake()
	{
		//ガチャに入るセール(started)のトリガーセット
		if(SaveData.instance.data.stageStars.Count>= DiamondShop.FirstSaleStage-1 && SaveData.instance.data.StarterTimer<=0 && SaveData.instance.data.itemPack==-1
		   && Application.loadedLevelName=="StageSelect000"){
			SaveData.instance.data.itemPack=1;
			// セール時間をstarterpackに表示
			SaveData.instance.data.StarterTimer=DiamondShop.FirstSaleTimer;
			// Read by other code that opens the sale window.
			saleWindowOpenFlag = true;
			TapjoyUnity.Tapjoy.TrackEvent("StarterPack", 0);
			SaveData.instance.Save();
		}
	}
	
	/// <summary>
	/// InitSceneObject runs before the header can be deactivated, so the button layout is set even
	/// in visit mode. An inactive GameObject gets no Update calls, so in visit mode none of the
	/// per-frame refreshers run.
	/// </summary>
	void Start () 
	{
		InitSceneObject();
		DiamondShop.LoadProductInfo();
		TapjoyUnity.Tapjoy.GetCurrencyBalance();
		if(VisitManager.VisitMode){
			this.gameObject.SetActive(false);	
		}
	}
	
	void Update () 
	{
		UpdateLife(timerLabel);
		UpdateLife2();
		UpdateShop();
		UpdateDiamond();
		UpdateCatNum();
		UpdateEventWindow();
		UpdateWeeklyEventWindow();
        UpdateDifficultButton();
		UpdateDressUpNum();
		//残り時間を過ぎたらStarterPackウィンドウは閉じる
		if(saleWindow.openFlag && SaveData.instance.data.StarterTimer<=0){
			saleWindow.Close();
		}
	}
	
	//ライフのセットアップ
	void InitLife()
	{
	}
	
	//ライフのアップデート
	public void UpdateLife(UILabel label)
	{
		//フリーモードならそっちの数字を表示する
		if(SaveData.instance.data.stageFreeTimer<=0){
			if(SaveData.instance.data.chancePoint>0){
				// Subtracts Heart.HeartAnimeNum from the saved count before display.
				heartLabel.text=(SaveData.instance.data.chancePoint-Heart.HeartAnimeNum).ToString();
			}
			else{
				heartLabel.text="0";
			}
			
			if(SaveData.instance.data.chancePoint>=5){
				label.text="FULL";
			}
			else{
				// Seconds are shown as MM:SS. For example, an addChanceTimer of 125 gives 125/60=2
				// and 125%60=5, which displays "02:05".
				string min=""+((int)SaveData.instance.data.addChanceTimer/60).ToString("00");
				string sec=":"+((int)SaveData.instance.data.addChanceTimer%60).ToString("00");
				string time=min+sec;
				label.text=time;
			}
		}
		//フリーモードは特別表記
		else{
			string min=""+((int)SaveData.instance.data.stageFreeTimer/60).ToString("00");
			string sec=":"+((int)SaveData.instance.data.stageFreeTimer%60).ToString("00");
			string time=min+sec + "";
			label.text=time;
			
			heartLabel.text=string.Empty;
		}
	}

	public void OpenLifePointBuyWindow()
	{
		lifePointBuyButton.OpenBuyWindow();
	}
	

	//ライフのアップデート
	public void UpdateLife2()
	{
		if(SaveData.instance.data.life_2>0){
			heartLabel2.text=(SaveData.instance.data.life_2-Heart2.HeartAnimeNum).ToString();
		}
		else{
			heartLabel2.text="0";
		}
		
		//Life2はフリー概念無し
		if(SaveData.instance.data.life_2>=DiamondShop.Heart_2Max){
			timerLabel2.text="FULL";
		}
		else{
			string min=""+((int)SaveData.instance.data.addlife_2Timer/60).ToString("00");
			string sec=":"+((int)SaveData.instance.data.addlife_2Timer%60).ToString("00");
			string time=min+sec;
			timerLabel2.text=time;
		}
	}


	//ショップを開くボタン処理
	void OpenShopWindow()
	{
		//ショップボタンを押したら、ウィンドウを開く
		shopWindow.openFlag=true;
	}

	//ダイヤモンドショップを開くボタン処理
	void OpenDiamondShopWindow()
	{
		//ダイヤモンドショップボタンを押したら、ウィンドウを開く
		diamondShopWindow.openFlag=true;
	}

	//コインショップを開くボタン処理
	void OpenCoinShopWindow()
	{
		//コインショップボタンを押したら、ウィンドウを開く
		coinShopWindow.openFlag=true;
	}

	//コインショップを開くボタン処理
	void OpenFurnitureShopWindow()
	{
		//コインショップボタンを押したら、ウィンドウを開く
		if(DiamondShop.TapjoyAndCARewardList[(int)DiamondShop.TapjoyPlace.FurnitureShop].show){
			furnitureHelpObject.SetActive(helpDispFlag);
			furnitureShopTapJoyObject.SetActive(!helpDispFlag);
			helpDispFlag=!helpDispFlag;
		}
		else{
			furnitureHelpObject.SetActive(true);
			furnitureShopTapJoyObject.SetActive(false);
		}

		furnitureShopWindow.openFlag=true;
	}

	void OpenDressUpWindow()
	{
		dressUpWindow.openFlag=true;
	}

	void UpdateShop()
	{
	}

	/// <summary>
	/// Animates the diamond count after a change. While the dummy label is active, the real label
	/// is hidden and the shown value is diamondPoint minus diamondDummyNow, with diamondDummyNow
	/// stepping one unit per frame toward diamondDummy. For example, with point 100, Now 3 and
	/// dummy 0, the label shows 98, 99, then 100, and on the next frame the real label takes over.
	/// </summary>
	void UpdateDiamond()
	{
		diamondNumDummy.gameObject.SetActive(diamondDummyNow!=diamondDummy || diamondDummy!=0);

		if(diamondNumDummy.gameObject.activeSelf){
			diamondNum.gameObject.SetActive(false);
			if(diamondDummyNow>diamondDummy){
				diamondDummyNow--;
			}
			else if(diamondDummyNow<diamondDummy){
				diamondDummyNow++;
			}
			diamondNumDummy.text=(SaveData.instance.data.diamondPoint-diamondDummyNow).ToString();
		}
		else{
			diamondNum.gameObject.SetActive(true);
			diamondNum.text=SaveData.instance.data.diamondPoint.ToString();
		}

		// Every optional UI reference below is null-checked, so a header prefab may leave any of
		// them unassigned.
		if(saleSprite!=null){
			saleSprite.gameObject.SetActive(DiamondShop.SaleFlag);
		}
		if(coinSaleSprite!=null){
			coinSaleSprite.gameObject.SetActive(DiamondShop.CoinSaleFlag);
		}
		if(coinNum!=null){
			coinNum.text=SaveData.instance.data.coinNum.ToString();
		}
		if(coinSaleAnimation!=null){
			coinSaleAnimation.SetActive(DiamondShop.CoinSaleFlag);
		}
		if(saleAnimation!=null){
			// The diamond sale animation is held back while firstPlayTimer still runs. During that
			// time saleTimer is shown instead.
			saleAnimation.SetActive(DiamondShop.SaleFlag && SaveData.instance.data.firstPlayTimer<=0);
		}
		if(lifeSaleAnimation!=null){
			lifeSaleAnimation.SetActive(DiamondShop.HeartSale);
		}
		if(life_2SaleAnimation!=null){
			life_2SaleAnimation.SetActive(DiamondShop.Heart_2Sale);
		}
		if(saleTimer!=null){
			saleTimer.SetActive(SaveData.instance.data.firstPlayTimer>0);
		}
		if(saleTimerLabel!=null && SaveData.instance.data.firstPlayTimer>0){
			// Seconds are shown as HH:MM:SS. For example, 3725 gives 01 hours, 62%60=02 minutes
			// and 3725%60=05 seconds, which displays "01:02:05".
			string time=""+((int)(SaveData.instance.data.firstPlayTimer/60/60)%60).ToString("00");
			time+=":"+((int)(SaveData.instance.data.firstPlayTimer/60)%60).ToString("00");
			time+=":"+((int)SaveData.instance.data.firstPlayTimer%60).ToString("00");
			saleTimerLabel.text=time;
		}
		if(startersaleTimerLabel!=null && SaveData.instance.data.StarterTimer>0){
			string time=""+((int)(SaveData.instance.data.StarterTimer/60/60)%60).ToString("00");
			time+=":"+((int)(SaveData.instance.data.StarterTimer/60)%60).ToString("00");
			time+=":"+((int)SaveData.instance.data.StarterTimer%60).ToString("00");
			startersaleTimerLabel.text=time;
			// The second starter label mirrors the first, so both are only updated while
			// StarterTimer is positive.
			startersaleTimerLabel2.text=startersaleTimerLabel.text;
		}
		if(saleButton!=null){
			saleButton.SetActive(SaveData.instance.data.StarterTimer>0);
		}
	}


	//キャットの所持数処理
	void UpdateCatNum()
	{
		catNum.text=CageManager.catNum+"/"+SaveData.instance.data.catCapacityCurrent;
	}

	/// <summary>
	/// Runs once from Start and sets the visibility, lock state and sprites of every scene button.
	/// The cage scene is detected by the level name "Cage"; anything else is treated as the stage
	/// map.
	/// </summary>
	void InitSceneObject()
	{
		bool isCageScene=Application.loadedLevelName=="Cage";
		string durtyFixFlag=string.Empty;
		if(MainManager.instance.GetLanguageIsJapanese(true)){
			// The suffix is appended to the sprite names of the scene-move and dress-up buttons to
			// select their Japanese variants.
			durtyFixFlag="_jp";
		}

		
		//おうちプレートボタンはケージシーンでは邪魔(だからHeader.prefabから除外したかったが、レイアウトに影響するので不可能だった)
		catHousePanel.SetActive(isCageScene && !CageManager.DressUpScene);

		eventButton.SetActive(!isCageScene && WorldManager.worldMode==WorldManager.Mode.Normal && DiamondShop.EventButtonActive);
		weeklyEventButton.SetActive(!isCageScene && WorldManager.worldMode==WorldManager.Mode.Normal && DiamondShop.WeeklyEventButtonActive);
		
		eventSwitchButton.SetActive(!isCageScene && WorldManager.worldMode==WorldManager.Mode.Normal);
		eventMapBackButton.SetActive(!isCageScene && WorldManager.worldMode!=WorldManager.Mode.Normal);
		
		raceButton.SetActive(isCageScene && CageManager.DressUpScene && DiamondShop.RaceButtonActive);

        catHelpButton.SetActive(catHelpManager.HelpFlag);
        achieveButton.SetActive(isCageScene && CageManager.CatTutorialFlag && !CageManager.DressUpScene);

		// helpButton must be settled before the visit, screenshot and interchange lines further
		// down, because they read helpButton.activeSelf. Moving those lines above this point would
		// use the prefab's state instead.
		helpButton.SetActive(!helpManager.HelpFlag && MainManager.instance.catFlag);
		if(SaveData.instance.data.loginTotal>=5){
			helpButton.SetActive(false);
		}

        // Both init methods receive the cage flag. The difficult-button lock is set in
        // InitDifficultButton before the balloon lines that read it.
        InitDifficultButton(isCageScene);
		InitSelectStageButton(isCageScene);
		
		furnitureShopButton.SetActive(isCageScene);


		//HACK:ほんとは下のメソッド内で処理したかったが、タイミングの問題か有効にならなかった。TapJoyButtonフェードアウトのプロセス全体を見てtuning必要
		furnitureShopTapJoyObject.SetActive(DiamondShop.TapjoyAndCARewardList[(int)DiamondShop.TapjoyPlace.FurnitureShop].show);
		normalShopTapJoyObject.SetActive(DiamondShop.TapjoyAndCARewardList[(int)DiamondShop.TapjoyPlace.NormalShop].show);


		
		if(isCageScene){
			//みんなでしまうボタンは一部を残して隠したいので、配下の操作後隠すリストに詰め替える
			InitHideHeaderObject();

			//coinButtonはCageシーンの時にだけ移動したい
			coinButton.transform.parent=furnitureShopWindow.transform;
			coinButton.transform.localPosition=coinButtonPos;
			lifePointBuyButton.gameObject.SetActive(false);
		}
        
        if(createButton!=null){
            createButton.SetActive(!isCageScene && WorldManager.worldMode==WorldManager.Mode.Normal);
        }
		
		//チュートリアル未の人は戻せず(ｺﾝﾌﾘｸﾄ厨のために)、ケージではみんなでしまうも無し
        if(SaveData.instance.data.stageStars.Count<=0){
        	// The inner test reduces to !cageStartFlag || !isCageScene. A player with no cleared
        	// stages loses these buttons everywhere, except in the cage once cageStartFlag is set.
        	if(!SaveData.instance.data.cageStartFlag ||
        		   (SaveData.instance.data.cageStartFlag && !isCageScene)
        	  ){
				sceneMoveButton.SetActive(false);
				furnitureShopButton.SetActive(false);
				eventButton.SetActive(false);
				weeklyEventButton.SetActive(false);
                achieveButton.SetActive(false);
                difficultButton.SetActive(false);
				eventSwitchButton.SetActive(false);
				if(createButton!=null) createButton.SetActive(false);
        	}
        }

        // The tutorial's hide above stays.
        if(SceneMoveButtonMessage!=null){
            // The scene-move button shows in the cage or in Normal world mode. The trailing term
            // repeats the tutorial test above, so this line cannot re-enable a button that block
            // hid.
            sceneMoveButton.SetActive((isCageScene || WorldManager.worldMode==WorldManager.Mode.Normal) && !(SaveData.instance.data.stageStars.Count<=0 && (!SaveData.instance.data.cageStartFlag || !isCageScene)));
        }
		
		if(isCageScene){
			// In the cage the button leads to StageSelect000, and on the map it leads to Cage. The
			// analytics label is switched to match each direction.
			sceneMoveButtonSprite.spriteName="go_out"+durtyFixFlag;
			SceneMoveButtonMessage.nextSceneName="StageSelect000";
            sceneMoveAnalyticsButton.label="Cage_StageSelect";
		}
		else{
			//外へ

			sceneMoveButtonSprite.spriteName="go_home"+durtyFixFlag;
			SceneMoveButtonMessage.nextSceneName="Cage";
            sceneMoveAnalyticsButton.label="StageSelect_Cage";
		}
		fingerSprite.gameObject.SetActive(!NameInputWindow.AlreadyNameInputFlag && !isCageScene);

		
		if(visitButtonHidden!=null){
			// These three lines share one condition and must be kept in step. A newUser==1 player
			// stays locked while TrainingLevelManager.ChangeLevelNum() is below DiamondShop.frendsVisit.
			visitButtonHidden.colider.enabled=isCageScene && !helpButton.activeSelf && !VisitManager.VisitMode && DiamondShop.VisitButtonActive && !(SaveData.instance.data.newUser==1 && TrainingLevelManager.ChangeLevelNum()<DiamondShop.frendsVisit); //チュートリアルラスボス戦突破までは鍵付き;
			visitButtonHidden.lockSprite.gameObject.SetActive(!(isCageScene && !helpButton.activeSelf && !VisitManager.VisitMode && DiamondShop.VisitButtonActive && !(SaveData.instance.data.newUser==1 && TrainingLevelManager.ChangeLevelNum()<DiamondShop.frendsVisit)));
			visitButtonHidden.sprite.color=(!isCageScene || helpButton.activeSelf || VisitManager.VisitMode || !DiamondShop.VisitButtonActive || (SaveData.instance.data.newUser==1 && TrainingLevelManager.ChangeLevelNum()<DiamondShop.frendsVisit))?Color.gray:Color.white;
		}
		if(mixHidden!=null){
			// A level test with no window. Only a newUser==1 player below level 3 gets the mix
			// button locked and grey.
			mixHidden.colider.enabled=CheckLevel(3,false);
			mixHidden.lockSprite.gameObject.SetActive(!(CheckLevel(3,false)));
			mixHidden.sprite.color=(!CheckLevel(3,false))?Color.gray:Color.white;
		}
		
		//ケージでありヘルプじゃなければ、かつvisit(電話)受けてたら戻るボタンは表示
		if(visitReturnButton!=null){
			visitReturnButton.SetActive(isCageScene && !helpButton.activeSelf && VisitManager.VisitMode);
		}
		if(visitGoodButton!=null){
			// The good button also disappears once the daily count reaches 3.
			visitGoodButton.SetActive(isCageScene && !helpButton.activeSelf && VisitManager.VisitMode && SaveData.instance.data.cageGoodNumDaily<3);
		}
		if(strokeRankingButton!=null){
			strokeRankingButton.SetActive(isCageScene && !VisitManager.VisitMode);
		}

		if(screenShotButton!=null){
			screenShotButton.SetActive(isCageScene && !helpButton.activeSelf && !VisitManager.VisitMode);
		}
		
		if(interchangeButton!=null){
			interchangeButton.SetActive(isCageScene && !helpButton.activeSelf && !VisitManager.VisitMode);
		}
		if(collectionButton!=null){
			collectionButton.SetActive(isCageScene && !VisitManager.VisitMode);
		}
		if(gachaButton!=null){
			gachaButton.SetActive(isCageScene && CageManager.CatTutorialFlag && DiamondShop.GachaButtonFlag);
		}

		if(dressUpSceneButton!=null){
			dressUpSceneButton.SetActive(isCageScene);//二周目以降直接来れる
		}

		if(dressUpSceneButtonSprite!=null){
			if(isCageScene){
				dressUpSceneButtonSprite.spriteName=((CageManager.DressUpScene)?"cage":"playground")+durtyFixFlag;
			}
		}

		if(dressUpButton!=null){
			dressUpButton.SetActive(isCageScene && CageManager.CatTutorialFlag && CageManager.DressUpScene);
		}

		// Unity's Object bool conversion is false for an unassigned or destroyed object, so this
		// acts as a null check.
		if(hideDressScene){
			hideDressScene.SetActive(!CageManager.DressUpScene);
		}
	}



	/// <summary>
	/// Persisted in PlayerPrefs, so it is shared across scenes and sessions. Writing false stores 0
	/// and true stores 1.
	/// </summary>
	public static bool HideHeaderFlag//平常オーナー制御フラグ
	{
		get {
			return PlayerPrefs.GetInt(HideHeaderFlagKey, 0) == 1;
		}
		set {
			PlayerPrefs.SetInt(HideHeaderFlagKey, (value == false) ? 0 : 1 );
		}
	}
	
	
	//その他機能ボタンを隠せるよ切り替え
	public void SetHideHeaderObject()
	{
		HideHeaderFlag=!HideHeaderFlag;
		InitHideHeaderObject();
	}

	public void InitHideHeaderObject()
	{
		// Null entries are skipped, so destroyed or empty slots in the list do not throw.
		for(int i=0,max=hideHeaderObjectList.Count;i<max;i++){
			if(hideHeaderObjectList[i]==null){
				continue;
			}
			hideHeaderObjectList[i].SetActive(!HideHeaderFlag);
		}
	}

	void SetRankingToStage()
	{
		RankingManager.stageSelectToRankingFlag=true;
	}

	//イベントが起こったらイベントウィンドウを開く
	public void OpenEventWindow()
	{
		//タイトル情報欲しいので？
		if(StageSelectManager.ReadyActive){
			return;
		}
		StageSelectManager.ReadyActive=true;
		
		eventRankingManager.SetHowToLabel();
		eventRankingManager.SetGiftLabel();
		eventRankingManager.eventWindow.Open();
	}

	//イベントウィンドウを開けるかチェック
	public void UpdateEventWindow()
	{
		// The back label is only rewritten while the map back button is active, which
		// InitSceneObject allows only outside Normal world mode.
		if(eventMapBackButton.activeSelf){
			eventMapBackButtonLabel.text = (MainManager.instance.GetLanguageIsJapanese(true)?"もどる":"Return");
		}

		//デバッグ中でよく落ちてきたが調べる間も無い上に、getIndex失敗が絡んで気づいた
		if(eventRankingManager.rankingWindow){
			// Keeps AndroidBackButtonCustom in step with whether the ranking window is showing.
			// When the window reference is missing, the flag is false.
			AndroidBackButtonCustom.EventRankingFlag=eventRankingManager.rankingWindow.gameObject.activeSelf;
		}
		else{
			AndroidBackButtonCustom.EventRankingFlag=false;
		}
		
		//イベントランキングがもし開いていたら閉じてもらう
		//クリックイベントの方にも同じ管理機能、Escキー同じだよ
		if(Input.GetKeyDown(KeyCode.Escape) && eventRankingManager.rankingWindow && eventRankingManager.rankingWindow.gameObject.activeSelf){
			eventRankingManager.rankingWindow.openFlag=false;
		}
		
		//イベントウィンドウを開けるようになったら開く
		if(EventWindowStartOpen && EventRankingManager.EventId!=-1){
			EventWindowStartOpen=false;

			if(noLifeWindow!=null){
				if(!noLifeWindow.noLifeWindow.gameObject.activeSelf){
					OpenEventWindow();
				}
			}
			else{
				OpenEventWindow();
			}
		}
	}
	
	
	//イベントが起こったらイベントウィンドウを開く
	public void OpenWeeklyEventWindow()
	{
		//タイトル情報欲しいので？
		if(StageSelectManager.ReadyActive){
			return;
		}
		StageSelectManager.ReadyActive=true;
		
		weeklyEventRankingManager.SetHowToLabel();
		weeklyEventRankingManager.SetGiftLabel();
		weeklyEventRankingManager.eventWindow.Open();
	}

	//イベントウィンドウを開けるかチェック
	public void UpdateWeeklyEventWindow()
	{
		if(weeklyEventRankingManager.rankingWindow){
			AndroidBackButtonCustom.WeeklyEventRankingFlag=weeklyEventRankingManager.rankingWindow.gameObject.activeSelf;
		}
		else{
			AndroidBackButtonCustom.WeeklyEventRankingFlag=false;
		}
		
		//イベントランキングがもし開いていたら閉じてもらう
		//クリックイベントの方にも同じ管理機能、Escキー同じだよ
		if(Input.GetKeyDown(KeyCode.Escape) && weeklyEventRankingManager.rankingWindow && weeklyEventRankingManager.rankingWindow.gameObject.activeSelf){
			weeklyEventRankingManager.rankingWindow.openFlag=false;
		}
		
		//イベントウィンドウを開けるようになったら開く
		if(WeeklyEventWindowStartOpen && WeeklyEventRankingManager.EventId!=-1){
			WeeklyEventWindowStartOpen=false;
			
			if(noLifeWindow!=null){
				if(!noLifeWindow.noLifeWindow.gameObject.activeSelf){
					OpenWeeklyEventWindow();
				}
			}
			else{
				OpenWeeklyEventWindow();
			}
		}
	}
	
	//イベントが起こったらイベントウィンドウを開く
	public void OpenRaceWindow()
	{
		raceRankingManager.SetHowToLabel();
		raceRankingManager.SetGiftLabel();
		raceRankingManager.eventWindow.Open();
	}

	//イベントウィンドウを開けるかチェック
	public void UpdateRaceWindow()
	{
		if(raceRankingManager.rankingWindow){
			AndroidBackButtonCustom.RaceRankingFlag=raceRankingManager.rankingWindow.gameObject.activeSelf;
		}
		else{
			AndroidBackButtonCustom.RaceRankingFlag=false;
		}
		
		//イベントランキングがもし開いていたら閉じてもらう
		//クリックイベントの方にも同じ管理機能、Escキー同じだよ
		if(Input.GetKeyDown(KeyCode.Escape) && raceRankingManager.rankingWindow && raceRankingManager.rankingWindow.gameObject.activeSelf){
			raceRankingManager.rankingWindow.openFlag=false;
		}
		
		//イベントウィンドウを開けるようになったら開く
		if(raceWindowStartOpen && RaceRankingManager.EventId!=-1){
			raceWindowStartOpen=false;
			if(noLifeWindow!=null){
				if(!noLifeWindow.noLifeWindow.gameObject.activeSelf){
					OpenRaceWindow();
				}
			}
			else{
				OpenRaceWindow();
			}
		}		
	}


	//レベルチェックして不足だった時は必要レベルウィンドウを有効化
	void CheckLevel(string level)
	{
		// int.Parse throws FormatException on a non-numeric string, and the bool result is
		// discarded here.
		CheckLevel(int.Parse(level), true);
	}
	
	//レベルチェックして不足だった時は必要レベルウィンドウを有効化,ランク欲しい時はハードコード
	public bool CheckLevel(int level,bool window)
	{
		//ランクが足りなかったら代わり表示
		if(SaveData.instance.data.newUser==1 && SaveData.instance.data.level<level){
			if(levelShortageWindow!=null){
				if(window){
					levelShortageWindow.openFlag=true;
					if(MainManager.instance.GetLanguageIsJapanese(false)){
						levelShortageWindow.text="ステージレベル" + level + "で\n解放されるよ！";
					}
					else{
						levelShortageWindow.text="Please stage level\n" + level + " to unlock.";
					}
				}
			}
			return false;
		}
		return true;
	}

    public void PlaySpecialAd(string indexString)
    {
        // Same int.Parse rule: the index string must be numeric.
        int index = int.Parse(indexString);
        MainManager.instance.PlaySpecialAd(index);
    }

	//難しいステージへのボタン
	void InitDifficultButton(bool cageSceneFlag)
	{
		//無効になったものも、表示だけ残しておき、回遊だけ封じる
		difficultButton.SetActive((DiamondShop.DifficultStageButtonActive && WorldManager.worldMode==WorldManager.Mode.Normal || WorldManager.worldMode==WorldManager.Mode.Difficult)  && !cageSceneFlag );
		// The lock shows only for a newUser==1 player below level 11. The balloon and free tag
		// below stay hidden while it is active.
		difficultButtonLevelLockSprite.gameObject.SetActive((SaveData.instance.data.newUser==1 && SaveData.instance.data.level<11));
        
        // In Difficult mode the button offers the way back, so it gets the normal sprite and no
        // free tags.
        if(WorldManager.worldMode==WorldManager.Mode.Difficult){
			difficultButtonSprite.spriteName=MainManager.instance.GetLanguageIsJapanese(true)?"normal_jp":"normal";
			difficultBaloon.SetActive(false);
			difficultFree.SetActive(false);
        }
		else{
			difficultButtonSprite.spriteName=MainManager.instance.GetLanguageIsJapanese(true)?"difficult_jp":"difficult";
			difficultBaloon.SetActive(DiamondShop.DifficultStageFree && !difficultButtonLevelLockSprite.activeSelf);
			difficultFree.SetActive(DiamondShop.DifficultStageFree && !difficultButtonLevelLockSprite.activeSelf);
		}
	}

	/// <summary>
	/// Runs every frame, so the balloon text follows a language change without a scene reload.
	/// </summary>
	void UpdateDifficultButton()
	{
		//難しいステージの見栄え「期間限定」の文言切り換え
		difficultBaloonLabel.text=MainManager.instance.GetLanguageIsJapanese(false)?"期間限定":"Limited time";
	}
	
	//難しい⇔通常
	void SetDifficultWorld()
	{
		//トグルで切り替え
		if(WorldManager.worldMode==WorldManager.Mode.Difficult){
			WorldManager.SetWorld(WorldManager.Mode.Normal);
		}
		else{
			WorldManager.SetWorld(WorldManager.Mode.Difficult);
		}
	}

	void SetSelectStageWorld()
	{
		//トグルで切り替え
		if(WorldManager.worldMode==WorldManager.Mode.SelectStage){
			WorldManager.SetWorld(WorldManager.Mode.Normal);
		}
		else{
			WorldManager.SetWorld(WorldManager.Mode.SelectStage);
		}
	}

	//ユーザーステージ選択ボタン
	void InitSelectStageButton(bool cageSceneFlag)
	{
		//無効になったものも、表示だけ残しておき、回遊だけ封じる
		userStageButton.SetActive(SaveData.instance.data.stageStars.Count>0 && !cageSceneFlag && CageManager.CatTutorialFlag && WorldManager.worldMode==WorldManager.Mode.Normal  && (DiamondShop.StageSelectionButton && SaveData.instance.oRMAccess.GetStarStageCreateMaxNo()>0));
		
		// The lock shows for a newUser==1 player below level 5.
		userStageButtonLevelLockSprite.gameObject.SetActive((SaveData.instance.data.newUser==1 && SaveData.instance.data.level<5));
		if(WorldManager.worldMode==WorldManager.Mode.SelectStage){
			userStageButtonSprite.spriteName=MainManager.instance.GetLanguageIsJapanese(true)?"normal_jp":"normal";
		}
		else{
			userStageButtonSprite.spriteName=MainManager.instance.GetLanguageIsJapanese(true)?"bt_selection_jp":"bt_selection";
		}
	}
	
	//ドレスアップ数字表記、やっつけ
	public void UpdateDressUpNum()
	{
		// Skips the update when the label is unassigned or inactive anywhere up its hierarchy, so
		// a hidden counter costs no GetDressUseNum call.
		if(dressUpNum==null || !dressUpNum.gameObject.activeInHierarchy){
			return;
		}
		dressUpNum.text=SaveData.instance.GetDressUseNum() + "/" +SaveData.instance.data.dressCapacity;
	}
}
