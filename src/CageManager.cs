/*
 * Runs the pet room scene. Start builds a fixed pool of pet objects from the player's save data or
 * from a visited user's data, scatters dust, hooks furniture drag callbacks and shows the scene
 * objects for the current room type; Update then refreshes draw order and timed effects every
 * frame. Two finger-pointer tutorials run as step machines: the basic one through SetFinger,
 * holding its step in fingerIndex, and the dress-up one through SetDressFinger, saving its step in
 * PlayerPrefs with -1 meaning finished. Both push one highlighted object to the front through the
 * shared objPosition and oldindex and put it back when the step changes. Static flags keep their
 * values while the "Cage" scene reloads, so room type and pending windows survive SetDressUpScene.
 */
using System.Collections.Generic;
using UnityEngine;
using Cross.Android.Analytics;

public class CageManager : MonoBehaviour
{
	public const int XMax = 1;
	/// <summary>
	/// Width of the room in scene units; DustMaxX is half of it, so dust x is drawn from -240 up to
	/// (but not including) 240.
	/// </summary>
	public const int ScaleX = 480;
	public const int CreateCatMax = 12;

	/// <summary>
	/// Half-extents of the dust area around the dust parent's origin. InitDust clamps each piece so
	/// its collider stays inside ±240 by ±200.
	/// </summary>
	private const int DustMaxX = ScaleX / 2;
	private const int DustMaxY = 200;
	/// <summary>
	/// Largest offset of a dust piece from the previous piece in the same cluster. Unity's integer
	/// Random.Range excludes its upper bound, so each axis moves by -32 to 31.
	/// </summary>
	private const int DustLen = 32;
	/// <summary>
	/// Bounds for a fresh dust count. Random.Range(5, 8) on ints yields 5, 6 or 7, never 8.
	/// </summary>
	private const int DustNumMin = 5;
	private const int DustNumMax = 8;

	public CatManager catBase;
	public CatSelectWindow catSelectWindow;
	public AchieveManager achieveManager;
	public List<FurnitureManager> ground = new List<FurnitureManager>();
	public List<FurnitureManager> backGround = new List<FurnitureManager>();
	public List<FurnitureManager> fence = new List<FurnitureManager>();
	public BowlManager bowl;
	public BedManager bed;
	public FurnitureManager pool;
	public FurnitureManager hurdle;
	public FurnitureManager toy;
	public FurnitureManager slide;
	public WheelManager wheel;
	public SwingManager swing;
	public DecorationManager decorationManager;
	public EmptyCollision emptyCollision;
	public GameObject background;
	/// <summary>
	/// Always holds CreateCatMax clones once CreateCat has run. Slots are reused by ChangeCatAtlas
	/// rather than created or destroyed, and inactive slots are empty places.
	/// </summary>
	public List<CatManager> catList = new List<CatManager>();
	/// <summary>
	/// Draggable items checked by CheckItemCatch; null and inactive entries are skipped.
	/// </summary>
	public List<StationaryMove> moveItemList;

	public Camera catCamera;
	public VisitManager visitManager;
	public Animator hurdleAnimator;

	public MessageWindow catOverWindow;
	public UnlockManager unlockManager;
	public UIScrollView catDraggablePanel;
	public GameObject achieveButton;

	public MessageWindow menuWindow;

	public UIScrollView shopDraggablePanel;
	public UIScrollView shopTabDraggablePanel;

	public ShopWindow furniturShopWindow;

	/// <summary>
	/// Filled once in Start with every MessageWindow Unity knows of, inactive ones included, so
	/// CheckWindowOpen can tell whether any window is showing.
	/// </summary>
	private MessageWindow[] messageWindowList;

	private int cageNo;

	/// <summary>
	/// Scratch vector shared by GetRandomPosition, SetCatOverWindow and ChangeItemDepth. Its value
	/// has no meaning between calls.
	/// </summary>
	private Vector3 pos;

	/// <summary> ドレスアップ部屋用背景家具管理クラス. </summary>
	public CageItem dressUp;
	/// <summary>通常部屋用背景家具管理クラス.  </summary>
	public CageItem normalCage;

	//------------------------------------------------------------
	#region チュートリアル関連

	//念のためUnity上でCageTutorialに表示項目を格納。
	public List<GameObject> tutorialFlontObj;
	public GameObject tutorialFillter;
	public BoxCollider funitureShopCoinCollider;

	/// <summary>
	/// Count of active pet slots. It is static so other classes can read it. CreateCat resets it to
	/// 0 and counts up, and ChangeCatAtlas adds or removes one for each pet shown or hidden.
	/// </summary>
	public static int catNum = 0;
	/// <summary>
	/// Half the pet sprite width, set in CreateCat before any position is picked. GetRandomPosition
	/// uses it so a whole sprite fits inside the room.
	/// </summary>
	private float catScaleHalf;

	/// <summary>
	/// Current step of the basic tutorial as a FingerIndex value; -1 (Default) means no step yet.
	/// </summary>
	private int fingerIndex = (int)FingerIndex.Default;
	public UISprite finger;

	/// <summary>
	/// Finger position for each FingerIndex step, 11 entries matching steps 0 to 10. ClickBowl,
	/// StrokeCat and ClickDust ignore their entry and follow the bowl, a pet or a dust piece
	/// instead.
	/// </summary>
	private List<Vector3> fingerPos = new List<Vector3>{new Vector3(61, 318, 0), new Vector3(-116, 46, 0), new Vector3(201, 190, 0), new Vector3(120, -212, 0), new Vector3(-40, -212, 0), new Vector3(-10, 100, 0), new Vector3(-97, -122, 0), new Vector3(200, 180, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0)};
	private List<Vector3> fingerRot = new List<Vector3>{new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 180), new Vector3(0, 0, 180), new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 180), new Vector3(0, 0, 180), new Vector3(0, 0, 180)};

	public GameObject tutorialMessage;
	public UILabel tutorialLabel;

	/// <summary>
	/// One message per FingerIndex step. An empty string hides the message panel for that step (see
	/// UpdateTutorial).
	/// </summary>
	private List<string> tutorialMessageList = new List<string>{"まずはどうぶつを\n出してみよう。", "どうぶつをタップしてね。", "", "チュートリアル終わりだよ。\nお散歩でどうぶつを\n増やしましょう。", "お店に行ってみよう。", "お店でエサ入れを\n買ってみよう。", "エサ入れを出してみよう。", "", "ちゃんとエサをあげてね。", "どうぶつをなでると\n育成ゲージがたまるよ。", "部屋を綺麗にして\n育成ゲージをためよう。"};
	private List<string> tutorialMessageListEn = new List<string>{"Let's put animals.", "Please tap the animals.", "", "Tutorial ended.\nLet's got a animals\n on stage.", "Let's go to the shop.", "Try to buy a bowl.", "Please put the bowl.", "", "Please give the food\nto the animals.", "Please stroking\nthe animals.", "Please clean the room."};

	public GameObject trainingLevelWindow;
	public BoxCollider furnitureShopButtonCollider;
	/// <summary>
	/// True only while the basic tutorial is running; set in InitFinger. SetFinger and
	/// UpdateTutorial do nothing while it is false.
	/// </summary>
	private bool tutorialFlag = false;
	/// <summary>
	/// Set once the tutorial reaches the bowl part (after a pet has been stroked or when the
	/// starter pet is already in cage 1). The shop and bowl handlers do nothing until it is set,
	/// and the cat-select steps are ignored after it is set.
	/// </summary>
	private bool trainingTutorialFlag = false;
	public HelpManager catHelpManager;

	public NameInputWindow nameInputWindow;
	public MessageWindow nameInputMessageWindowPanel;

	//チュートリアルの座標保持用。
	Vector3 objPosition;
	/// <summary>
	/// Index of the object SetFinger or SetDressFinger last moved to the front. objPosition holds
	/// that object's original position so it can be put back. Both tutorials share the pair.
	/// </summary>
	int oldindex = 0;

	/// <summary>ペットステータスの呼び出し用
	///  </summary>
	public CatStatusWindow catStatusWindow;

	public MessageWindow userTiredWindow;

	public MessageWindow userTiredMaxWindow;

	public UILabel buyLifeLabel;

	/// <summary>
	/// Static, so the "no energy" window opens at most once while the app runs, even across scene
	/// reloads.
	/// </summary>
	private static bool TiredFirst = true;

	//------------------------------------------------------------
	#region なでなで数の演出
	/// <summary> なでなで数のスプライト（背景） </summary>
	[SerializeField]
	private UISprite strokeNumSprite;
	/// <summary> なでなで数のスプライト（枠） </summary>
	[SerializeField]
	private UISprite strokeNumFrame;
	/// <summary> なでなで数のラベル </summary>
	[SerializeField]
	private UILabel strokeNumLabel;
	/// <summary> ルーレットボタン </summary>
	[SerializeField]
	private GameObject rouletteButton;

	/// <summary> なでなで数のスプライトが表示されてから完全に表示されるまでの経過時間 </summary>
	private float strokeNumStartClearDsipTimer = 0f;
	/// <summary> なでなで数のスプライトが画面に表示されている時間 </summary>
	private float strokeNumDispTimer = 0f;
	/// <summary> なでなで数のスプライトが表示されてから完全に表示されるまでの時間 </summary>
	private const float StrokeNumStartClearlyDispTime = 0.5f;
	/// <summary> なでなで数のスプライトが表示されている時間の最大値 </summary>
	private const float StrokeNumDispTime = 2.5f;
	/// <summary> なでなで数のスプライトが完全に表示されている時間 </summary>
	private const float StrokeNumClearlyDispTime = 2f;

	/// <summary> ゴミの管理クラス. </summary>
	public DustManager dustManagerBase;
	/// <summary>
	/// Anchor points of the two dust clusters, picked at random in InitDust.
	/// </summary>
	private int dustPosX1;
	private int dustPosY1;
	private int dustPosX2;
	private int dustPosY2;
	/// <summary>
	/// Dust pieces created in InitDust. Destroyed pieces compare equal to null under Unity's object
	/// equality, which CheckActiveDust relies on.
	/// </summary>
	private List<DustManager> dustList = new List<DustManager>();

	#endregion
	//------------------------------------------------------------
	#region 初回起動時に四角い何かが何かするアレ
	/// <summary> 初回起動時に表示する壁紙. </summary>
	[SerializeField]
	private GameObject firstWallPaper;
	/// <summary> 初回起動時に表示する壁紙用UIPanel. </summary>
	[SerializeField]
	private UIPanel firstWallPaperPanel;
	/// <summary> 初回起動時に表示する壁紙を動かしているかどうか. </summary>
	private bool firstWallPaperAnime = false;
	/// <summary> 初回起動時に表示する壁紙のα. </summary>
	private float firstWallPaperAlpha = 1f;
	/// <summary> 初回起動時に表示する壁紙のαを動かす速度. </summary>
	private const float FirstWallPaperAlphaSpeed = 1.0f;
	#endregion
	//------------------------------------------------------------
	#region ドレスアップ機能追加
	/// <summary> ドレスアップ関連仮 </summary>
	[SerializeField]
	private MessageWindow dressUpWindow;

	/// <summary> ドレスアップ関連仮 </summary>
	[SerializeField]
	private UILabel dressUpLabel;

	/// <summary>being view character animation script.</summary>
	public HamsterAnimation animalsAnimation;
	/// <summary> ドレスアップルーム限定オブジェクト群. </summary>
	public List<GameObject> dressUpSceneObjectList;
	/// <summary> 通常部屋限定オブジェクト群. </summary>
	public List<GameObject> nomalCageObjectList;
	/// <summary> ドレスアップルームを表示しているかどうか.  </summary>
	public static bool DressUpScene;
	/// <summary> 一つ前の部屋でのドレスアップルームフラグ.  </summary>
	public static bool DressUpScenePrev;
	/// <summary> オープンフラグ.  </summary>
	public static bool OpenVisitWindow;

	/// <summary>
	/// Set before a scene load to open the visitor window in Start; Start clears it and
	/// OpenVisitWindow after use.
	/// </summary>
	public static bool OpenVisitorWindow;

	#endregion
	//------------------------------------------------------------
	#region 広告表示領域に応じた位置調整

	private const float WallYUnderCap = -100.0f;

	[SerializeField]
	private BannerAdBalance bannerAdBalance;
	/// <summary>
	/// Makes sure the banner offset is applied only once, even though InitBannerAdBalance is called
	/// every frame.
	/// </summary>
	private bool initBannerAdBalance;

	#endregion
	//------------------------------------------------------------
	#region ドレスアップ機能追加
	/// <summary> ドレスアップ関連仮 </summary>
	[SerializeField]
	private GameObject dressUpLock;

	/// <summary> ガチャ操作用ロック. </summary>
	[SerializeField]
	private GameObject dressGachaLock;

	/// <summary> ドレスアップウィンドウ. </summary>
	[SerializeField]
	private DressUpWindow dressWindow;

	/// <summary> ドレスアップ用指先. </summary>
	[SerializeField]
	private GameObject dressFinger;

	/// <summary>　ドレスアップ用指先親オブジェクト. </summary>
	[SerializeField]
	private GameObject dressItemParentObj;

	/// <summary>
	/// Tab and item of the first owned dress part, found at dress step 5 and used at step 6 and in
	/// EndDressTutorial to point at and match that part.
	/// </summary>
	private int dressUpTabNo = 0;
	private int dressUpItemNo = 0;
	[SerializeField]
	private List<GameObject> parentListDress = new List<GameObject>();
	/// <summary>
	/// Finger x offset over the tab of the chosen part type: 110 for head, -130 for clothes, 0 for
	/// face.
	/// </summary>
	private float dressUpTabOffsetX = 0;

	/// <summary>
	/// The finger's parent before step 6 re-parents it onto the dress item list. Later steps
	/// restore it.
	/// </summary>
	private Transform orgFingerParent = null;

	/// <summary>
	/// Static gate for the dress tutorial. InitDressUpTutorial sets it when the tutorial may run,
	/// and SetDressFinger returns early without it unless noreturn is passed.
	/// </summary>
	public static bool DressTutorialFinishFlag = false;

	public List<GameObject> dressTutorialFlontObj;

	public GameObject dressTutorialFillter;

	public BoxCollider dressCapasityButtonColider;

	public BoxCollider gachaColider;
	public BoxCollider gachaCoinColider;
	/// <summary>
	/// Finger position and rotation for each dress step. SetDressFinger skips the move when an
	/// index is past the end of either list.
	/// </summary>
	private List<Vector3> fingerPosDress = new List<Vector3>{new Vector3(-120, -210, 0), new Vector3(100, -140, 0), new Vector3(205, 175, 0), new Vector3(42, -208, 0), new Vector3(61, 318, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(207, 160, 0), new Vector3(42, -208, 0), new Vector3(-117, -151, 0)};
	private List<Vector3> fingerRotDress = new List<Vector3>{new Vector3(0, 0, 180), new Vector3(0, 0, 180), new Vector3(0, 0, 0), new Vector3(0, 0, 180), new Vector3(0, 0, 0), new Vector3(0, 0, 180), new Vector3(0, 0, 180), new Vector3(0, 0, 0), new Vector3(0, 0, 180)};
	public BoxCollider gachaDressUpButtonColider;
	public GameObject gachaAnime;
	/// <summary>
	/// True once any dress step has been shown. UpdateDressTutorial only works while it is set, and
	/// Update copies it into notOpenWindow.
	/// </summary>
	public bool dressUpTutorialPlayFlag;

	/// <summary>
	///  trueにするとチュートリアル中やhelp中はまばたきしなくなる
	/// </summary>
	public static bool notOpenWindow = false;

	#endregion
	#endregion
	//------------------------------------------------------------
	#region 単体チュートリアル
	private enum FingerIndex
	{
		/// <summary>
		/// Values matter: they index fingerPos, fingerRot and both message lists.
		/// </summary>
		Default = -1,

		OpenCatSelect,
		SelectCat,
		CloseCatSelect,

		ClickStageButton,

		OpenShopWindow,
		SelectBowlTab,
		ClickUseButton,
		CloseShopWindow,

		ClickBowl,

		StrokeCat,

		ClickDust,

		/// <summary>
		/// Equals 11, the length of fingerPos, fingerRot and both message lists.
		/// </summary>
		Max,
	}
	#endregion
	//------------------------------------------------------------


	public List<ParticleSystem> addParticleList = new List<ParticleSystem>();

	public GameObject gachawindow;

	#region Public Method

	/// <summary>
	/// Starts the banner controller only while the static banner count is still 0, so reloading
	/// this scene does not start it twice.
	/// </summary>
	void Awake()
	{
		if (BannerObject.bannerviewCount <= 0)
		{
			BannerObject.bannerviewCount++;
			if (BannerObject.controller != null)
			{
				BannerObject.controller.Play();
			}
		}

		//機種依存文字を処理するための関数を一度呼び出す。
		MainManager.instance.AllSpriteTranslationInit();
		MainManager.instance.SetBGM(MainManager.BgmType.BgmCage);
	}

	// Use this for initialization
	void Start()
	{
		// Chooses the bed, bowl, pool and slide of either the dress-up room or the normal room
		// before anything else reads them. InitItem, InitFinger and the depth code all use these
		// fields.
		if (DressUpScene)
		{
			AnalyticsManager.SendScreenView("Playground");
			this.bed = dressUp.bed;
			this.bowl = dressUp.bowl;
			this.pool = dressUp.pool;
			this.slide = dressUp.slide;
		}
		else
		{
			AnalyticsManager.SendScreenView("Cage");
			this.bed = normalCage.bed;
			this.bowl = normalCage.bowl;
			this.pool = normalCage.pool;
			this.slide = normalCage.slide;
		}

		// Order matters. CreateCat sets catNum, which InitTutorial reads. InitTutorial may start
		// the basic tutorial, which InitDressUpTutorial and SetDressLock check through the
		// finger's active state.
		CreateBackground();
		CreateCat();
		InitAchieve();
		InitTutorial();
		InitItem();
		InitDust();

		// Resources.FindObjectsOfTypeAll also returns inactive and non-scene objects, so windows
		// that are closed now are found too.
		this.messageWindowList = Resources.FindObjectsOfTypeAll(typeof(MessageWindow)) as MessageWindow[];
		
		MainManager.instance.OpenInformationDialog(5);

		//ドレスアップ機能追加
		InitDressUpScene();
		InitDressUpTutorial();
		SetDressLock();

		// The visitor window takes priority over the visit window. The visitor window is skipped
		// while already in visit mode, and both flags are cleared so neither window reopens on the
		// next load.
		if (!VisitManager.VisitMode && OpenVisitorWindow)
		{
			OpenVisitorWindow = false;
			OpenVisitWindow = false;
			visitManager.OpenVisitorWindow();
		}
		else if (OpenVisitWindow)
		{
			OpenVisitWindow = false;
			OpenMenuWindow();
			visitManager.OpenVisitWindow();
		}

		// frendsVisit is also the level named for param "2" in CheckTrainingLevel.
		if (!VisitManager.VisitMode && TrainingLevelManager.ChangeLevelNum() >= DiamondShop.frendsVisit)
			visitManager.LoadVisitList();
	}

	void Update()
	{
		// Refreshed first so code run later in the frame sees whether either tutorial is active.
		notOpenWindow = tutorialFlag || dressUpTutorialPlayFlag;

		UpdateCatDepth();
		UpdateTutorial();
		UpdateStrokeNumLabel();
		UpdateFirstWallPaper();
		UpdateDressTutorial();
		InitBannerAdBalance();
	}

	/// <summary>
	/// Picks one pet at random from the active pets whose CheckDoubleTouchCome is true and sends it
	/// toward touchPos. Nothing happens when no pet qualifies.
	/// </summary>
	public void DoubleTouch(Vector3 touchPos)
	{
		List<CatManager> tmpCatManagerList = new List<CatManager>();
		List<CatManager> catManagerList = GetCatManagerList();
		for (int i = 0; i < catManagerList.Count; i++)
		{
			if (catManagerList[i].gameObject.activeInHierarchy)
			{
				if (catManagerList[i].CheckDoubleTouchCome()){
					tmpCatManagerList.Add(catManagerList[i]);
				}
			}
		}
		if (tmpCatManagerList.Count > 0){
			tmpCatManagerList[UnityEngine.Random.Range(0, tmpCatManagerList.Count)].SetTouchVelocity(touchPos, true);
		}
	}

	void CreateBackground()
	{
	}

	public void CreateCat()
	{ // ペット生成
		// Rebuilds the pool from scratch: 12 clones of catBase are made each call. Pets that exist
		// in data are shown up to the capacity; every other slot holds a hidden placeholder (catNo
		// 1, identityNo 0) that ChangeCatAtlas can fill later.
		catNum = 0;
		CatManager cat = null;
		this.catList.Clear();

		// catBase is turned on so it can be copied, and turned off again after the loop, so the
		// template itself is never shown as a pet.
		this.catBase.gameObject.SetActive(true);

		catScaleHalf = catBase.catSprite.width / 2f;

		//全キャラデータを取得し、現在いる部屋に所属するキャラデータのみをリストに格納する。
		List<Tbl_User_Item> tbl_user_catList = GetCageCats(cageNo);
		int tbl_user_catList_No = 0;
		bool InportUserCatFlag = false;

		// tbl_user_catList_No moves forward only when a data entry is used. An entry whose id is
		// outside 1..33 stops it, so that slot and all later ones get the placeholder.
		for (int i = 0; i < CreateCatMax; i++)
		{
			cat = Instantiate(this.catBase);

			if (VisitManager.VisitMode)
			{
				// Visit mode takes pets from the visited user's data instead of the save file.
				// identityNo -1 and ChangeInfo(-1, -1, 0, 0) mark them as pets the player does not
				// own.
				if (VisitManager.userOuchiInfo != null && VisitManager.userOuchiInfo.cats != null && tbl_user_catList_No < VisitManager.userOuchiInfo.cats.Length && VisitManager.userOuchiInfo.cats[tbl_user_catList_No].id > 0 && VisitManager.userOuchiInfo.cats[tbl_user_catList_No].id <= 33)
				{
					// うちデータを所持していて
					// 指定のキャラを持っていて
					// 指定のキャラをまだ全員配置していなければキャラを配置
					cat.catNo = VisitManager.userOuchiInfo.cats[tbl_user_catList_No].id;
					cat.identityNo = -1;
					cat.ChangeInfo(-1, -1, 0, 0);
					if (VisitManager.userOuchiInfo.cats[tbl_user_catList_No].s > 0)
					{
						// The stored scale is a percentage: s = 150 gives scale 1.5. Zero or
						// negative values keep the prefab's scale.
						cat.scale = (float)VisitManager.userOuchiInfo.cats[tbl_user_catList_No].s / 100;
					}
					InportUserCatFlag = true;
					tbl_user_catList_No++;
				}
				else
				{
					// キャラ0を配置
					cat.catNo = 1;
					cat.identityNo = 0;
					cat.scale = 1.0f;
					InportUserCatFlag = false;
				}
			}
			else if (tbl_user_catList_No < tbl_user_catList.Count && tbl_user_catList[tbl_user_catList_No].item_id > 0 && tbl_user_catList[tbl_user_catList_No].item_id <= 33)
			{
				// 同じ部屋のキャラデータを持っていて
				// 持っている同じ部屋キャラをまだ全員配置していなければキャラを配置
				cat.catNo = tbl_user_catList[tbl_user_catList_No].item_id;
				cat.identityNo = tbl_user_catList[tbl_user_catList_No].state03;
				Mst_Cat mst_cat = SaveData.instance.SearchCat(tbl_user_catList[tbl_user_catList_No].item_id);
				cat.ChangeInfo(tbl_user_catList[tbl_user_catList_No].state01, tbl_user_catList[tbl_user_catList_No].state02, mst_cat.need_stroke, mst_cat.need_eat);
				if (tbl_user_catList[tbl_user_catList_No].state04 > 0)
				{
					cat.scale = (float)tbl_user_catList[tbl_user_catList_No].state04 / 100;
				}
				InportUserCatFlag = true;
				tbl_user_catList_No++;
			}
			else
			{
				// キャラ0を配置
				cat.catNo = 1;
				cat.identityNo = 0;
				cat.scale = 1.0f;
				InportUserCatFlag = false;
			}
			// Each clone copies the template's parent, scale and rotation, so every pet sits in
			// the same UI hierarchy and only its position differs.
			cat.transform.name = "Cat" + cat.catNo;
			cat.transform.parent = catBase.transform.parent;
			cat.transform.localScale = catBase.transform.localScale;
			cat.transform.localEulerAngles = catBase.transform.localEulerAngles;
			cat.transform.localPosition = GetRandomPosition();
			// A slot is shown only if it holds real data and its index is below the capacity. With
			// capacity 3 and five pets in data, slots 0 to 2 show and 3 and 4 stay hidden.
			if (InportUserCatFlag && CheckCatCapacity(i))
			{
				catNum++;
				cat.gameObject.SetActive(true);
			}
			else
				cat.gameObject.SetActive(false);
			this.catList.Add(cat);
		}

		this.catBase.gameObject.SetActive(false);
	}
	/// <summary>
	/// True when slot num is below the capacity. In visit mode the capacity is the number of pets
	/// in the visited user's data; otherwise it is the player's current capacity.
	/// </summary>
	private bool CheckCatCapacity(int num)
	{
		if (VisitManager.VisitMode && VisitManager.userOuchiInfo != null && VisitManager.userOuchiInfo.cats != null && VisitManager.userOuchiInfo.cats.Length > 0)
		{
			// VisitModeの場合はペットの上限をuserInfoから引っ張ってくる
			return VisitManager.userOuchiInfo.cats.Length > num;
		}
		else
		{
			return SaveData.instance.data.catCapacityCurrent > num;
		}
	}

	/// <summary>
	/// Returns the save entries whose use_flag equals cageNo, in save order, stopping at
	/// CreateCatMax. An empty list means the room has no pets.
	/// </summary>
	static public List<Tbl_User_Item> GetCageCats(int cageNo)
	{
		List<Tbl_User_Item> tbl_user_catList = new List<Tbl_User_Item>();
		for (int i = 0, m = SaveData.instance.tbl_user_catList.Count; i < m; i++)
		{
			if (SaveData.instance.tbl_user_catList[i].use_flag == cageNo)
			{
				tbl_user_catList.Add(SaveData.instance.tbl_user_catList[i]);
				if (tbl_user_catList.Count >= CreateCatMax)
					break;
			}
		}
		return tbl_user_catList;
	}
	/// <summary>
	/// Same filter and cap as GetCageCats, then moves the entries into a new list in random order
	/// by repeatedly picking a random index and removing it.
	/// </summary>
	static public List<Tbl_User_Item> GetCageCatsShuffle(int cageNo)
	{
		List<Tbl_User_Item> tempList = new List<Tbl_User_Item>();
		for (int i = 0, m = SaveData.instance.tbl_user_catList.Count; i < m; i++)
		{
			if (SaveData.instance.tbl_user_catList[i].use_flag == cageNo)
			{
				tempList.Add(SaveData.instance.tbl_user_catList[i]);
				if (tempList.Count >= CreateCatMax)
					break;
			}
		}

		List<Tbl_User_Item> tbl_user_catList = new List<Tbl_User_Item>();
		int rand = 0;
		for (int i = (tempList.Count - 1); i >= 0; i--)
		{
			rand = UnityEngine.Random.Range(0, tempList.Count);
			if (tempList[rand] == null)
				continue;

			tbl_user_catList.Add(tempList[rand]);
			tempList.RemoveAt(rand);
		}
		return tbl_user_catList;
	}

	/// <summary>
	/// Picks a random point around the template's position. Example: sprite width 100 gives
	/// catScaleHalf 50, so x varies over -190..190. y runs from -350 plus WallYUnderGap up to 250,
	/// which keeps a 100-unit band clear at the top.
	/// </summary>
	private Vector3 GetRandomPosition()
	{
		pos = catBase.transform.localPosition;
		pos.x += UnityEngine.Random.Range(-240 + catScaleHalf, 240 - catScaleHalf);
		pos.y += UnityEngine.Random.Range(-400 + catScaleHalf + catBase.WallYUnderGap, 400 - catScaleHalf - 100);
		return pos;
	}

	public void OpenCatSelectWindow()
	{ // ペット選択ウィンドウオープン
		catSelectWindow.Open();
	}

	public void OpenCatOverWindow(string text)
	{ // オーバーウィンドウオープン
		SetCatOverWindow(false);
		catOverWindow.text = text;
		catOverWindow.Open();
	}

	/// <summary>
	/// Moves the message text up 30 when a button will be shown under it. Passing false hides both
	/// buttons; callers that pass true then turn on the one button they need.
	/// </summary>
	private void SetCatOverWindow(bool buttonActive)
	{
		pos = catOverWindow.textMesh.transform.localPosition;
		pos.y = buttonActive ? 30 : 0;
		catOverWindow.textMesh.transform.localPosition = pos;
		if (!buttonActive)
		{
			catSelectWindow.catBuyButtonObject.SetActive(buttonActive);
			catSelectWindow.selectButtonObject.SetActive(buttonActive);
		}
	}

	public void OpenMenuWindow()
	{ // メニューウィンドウオープン
		menuWindow.Open();
	}

	/// <summary>
	/// True if any MessageWindow found in Start is active in the hierarchy. Windows destroyed since
	/// then are skipped.
	/// </summary>
	public bool CheckWindowOpen()
	{
		if (messageWindowList != null)
		{
			for (int i = 0, m = messageWindowList.Length; i < m; i++)
			{
				if (messageWindowList[i] == null)
					continue;
				if (messageWindowList[i].GetWindowActiveInHierarchy())
				{
					return true;
				}
			}
		}
		return false;
	}

	public bool CheckEmptyCollisionCatch()
	{
		return emptyCollision.catchFlag;
	}

	public bool CheckCatsCatch()
	{
		//ドレスアップ機能追加後
		return catBase.CheckCatchAll();
	}

	/// <summary>
	/// True if any active draggable item is being held.
	/// </summary>
	public bool CheckItemCatch()
	{
		for (int i = 0, m = moveItemList.Count; i < m; i++)
		{
			if (moveItemList[i] != null && moveItemList[i].gameObject.activeInHierarchy)
			{
				if (moveItemList[i].catchFlag)
				{
					return true;
				}
			}
		}
		return false;
	}

	public void InitStationaryNotCat()
	{
		emptyCollision.InitStationary();
	}

	/// <summary>
	/// Toggles a pet. If an active slot already shows this pet, that slot is hidden, the pet is
	/// marked as taken out of the room, and true is returned. Otherwise the first inactive slot is
	/// filled with it while the capacity allows. Returns false when the pet has no icon or the room
	/// is full.
	/// </summary>
	public bool ChangeCatAtlas(int catNo, int identityNo, float scale)
	{
		CatIcon catIcon = catSelectWindow.GetCatIcon(catNo, identityNo);
		if (catIcon == null)
			return false;
		for (int i = 0; i < CreateCatMax; i++)
		{
			if (catList[i].gameObject.activeInHierarchy &&
				catList[i].catNo == catNo && catList[i].identityNo == identityNo)
			{
				catList[i].gameObject.SetActive(false);
				catList[i].gameObject.transform.localEulerAngles = Vector3.zero;
				catIcon.checkSprite.gameObject.SetActive(false);
				catNum--;
				SaveData.instance.UpdateItemUseFlag(ORMAccess.CategoryType.Cat, catNo, identityNo, ORMAccess.UseFlagType.Get);
				SaveData.instance.CageOutFeelingTimeCat(catNo, identityNo);
				return true;
			}
		}
		// Example: capacity 3 with catNum 3 goes to OpenCatMaxUp and returns false instead of
		// showing a fourth pet.
		if (catNum < SaveData.instance.data.catCapacityCurrent)
		{ // 表示が最大数を越えていない
			for (int i = 0; i < CreateCatMax; i++)
			{
				if (!catList[i].gameObject.activeInHierarchy)
				{ // 表示されていないやつを表示する
					catList[i].gameObject.SetActive(true);
					// A slot that last held the same pet keeps its old position, so hiding and
					// showing a pet again puts it back where it was.
					if (catList[i].catNo != catNo || catList[i].identityNo != identityNo)
					{ // 別の猫だったら表示位置を変更
						catList[i].gameObject.transform.localPosition = GetRandomPosition();
					}
					catList[i].catNo = catNo;
					catList[i].identityNo = identityNo;
					catList[i].scale = scale;
					catList[i].ChangeAtlas(catNo, identityNo);
					catList[i].ChangeMotion(CatManager.MotionType.None);
					Tbl_User_Item cat = SaveData.instance.oRMAccess.GetDataItemOne(ORMAccess.CategoryType.Cat,
						catNo, identityNo);
					Mst_Cat mst_cat = SaveData.instance.SearchCat(cat.item_id);
					catList[i].ChangeInfo(cat.state01, cat.state02, mst_cat.need_stroke, mst_cat.need_eat);
					catIcon.checkSprite.gameObject.SetActive(true);
					catNum++;
					// Storing cageNo as the use flag is what GetCageCats later matches on to place
					// this pet in this room.
					SaveData.instance.UpdateItemUseFlag(ORMAccess.CategoryType.Cat, catNo, identityNo, (ORMAccess.UseFlagType)this.cageNo);
					SaveData.instance.CageInFeelingTimeCat(catNo, identityNo);
					catList[i].UpdateFeeling();

					// Moves the basic tutorial on after a pet is chosen. SetFinger ignores this
					// outside the tutorial.
					SetFinger((int)FingerIndex.CloseCatSelect);

					break;
				}
			}
		}
		else
		{ // 表示最大数
			OpenCatMaxUp();
			return false;
		}
		return true;
	}

	/// <summary>
	/// While the capacity is below 12, offers the purchase for the next capacity step: capacity 3
	/// selects the item type at CatCapacity + 2. At 12 it only shows the "full" message.
	/// </summary>
	private void OpenCatMaxUp()
	{
		if (CreateCatMax > SaveData.instance.data.catCapacityCurrent)
		{
			catSelectWindow.button.itemType = (BuyDiamondButton.ItemType)((int)(BuyDiamondButton.ItemType.CatCapacity)+ SaveData.instance.data.catCapacityCurrent - 1);
			catSelectWindow.button.OpenBuyWindow();
		}
		else
			OpenCatOverWindow(MainManager.instance.GetLanguageIsJapanese(false) ? "どうぶつがいっぱいです。\nこれ以上拡張出来ません。" : "animals is full!");
	}

	/// <summary>
	/// Sends a request for the pet, with catSelectWindow.SetUseFlag as the callback. A false return
	/// shows a busy message. On success a "communicating" message shows and the back button is
	/// hidden while the request runs.
	/// </summary>
	public void CatOpenCommunication(int catNo, int identityNo, int scale)
	{ // 通信制御
		if (!SaveData.instance.SendGetCatData(
			catNo, identityNo, scale, ORMAccess.CategoryType.Cat,
			catSelectWindow.SetUseFlag
			))
			OpenCatOverWindow(MainManager.instance.GetLanguageIsJapanese(false) ? "他のどうぶつが通信してるよ。" : "Others animals communicating");
		else
		{
			OpenCatOverWindow(MainManager.instance.GetLanguageIsJapanese(false) ? "通信しています。" : "Communicating.");
			catSelectWindow.catOverBackButton.SetActive(false);
		}
	}

	/// <summary>
	/// Always shows the message without buttons first. The buy button comes back only when
	/// catBuyButtonActive is true.
	/// </summary>
	public void DispCatOpenDescription(string openDescription, bool catBuyButtonActive)
	{ // openDescriptionの説明表示
		OpenCatOverWindow(openDescription);
		if (catBuyButtonActive)
		{ // catBuyButtonActiveがtrue（猫選択ウィンドウからの場合）ボタン表示
			SetCatOverWindow(true);
			catSelectWindow.catBuyButtonObject.SetActive(catBuyButtonActive);
		}
	}

	/// <summary>
	/// Adds the farewell button only when the pet select window is not open.
	/// </summary>
	public void BabyCatMaxOpenDescription(string openDescription)
	{
		OpenCatOverWindow(openDescription);
		if (!catSelectWindow.catSelectWindow.GetWindowActiveInHierarchy())
		{ // 猫選択ウィンドウからの場合じゃなければボタン表示
			SetCatOverWindow(true);
			catSelectWindow.selectButtonObject.SetActive(true);
			catSelectWindow.selectButtonLabel.text = MainManager.instance.GetLanguageIsJapanese(true) ? "お別れする" : "Good bye";
		}
	}

	private void InitAchieve()
	{
		//アチーブメントボタンはGooglePlayサービスと連動する表示制御に変更
		if (!Cross.GooglePlayGamesManager.IsLoggedIn)
		{
			achieveButton.SetActive(false);
		}
	}

	public void ShowAchievementsUI()
	{
		Cross.GooglePlayGamesManager.ShowAchievementsUI();
	}

	private void DebugCatButton()
	{
	}

	private const string CatTutorialFlagKey = "CatTutorialFlagKey";

	/// <summary>
	/// Persisted in PlayerPrefs. The setter only ever writes 1, so assigning false does not clear a
	/// flag that is already set.
	/// </summary>
	static public bool CatTutorialFlag
	{
		get
		{
			return PlayerPrefs.GetInt(CatTutorialFlagKey, 0) == 1 ? true : false;
		}
		set
		{
			if (value)
				PlayerPrefs.SetInt(CatTutorialFlagKey, 1);
		}
	}

	/// <summary>
	/// Decides how the tutorial starts. If help was never seen and this is a new user who already
	/// has pets or strokes (or lacks the starter pet record), the tutorial is marked done and
	/// skipped. Otherwise it shows the first-launch wallpaper or help. If help was seen but the
	/// tutorial is not done, the finger tutorial starts.
	/// </summary>
	private void InitTutorial()
	{
		if (!catHelpManager.HelpFlag)
		{ // ヘルプページを見たかどうか
			if (SaveData.instance.oldUser == null)
			{ // 世代データがない = 新規ユーザー
				//catNumがデータ上での読み込み時には使用されないため、直でとってきている。
				Tbl_User_Item cat = SaveData.instance.oRMAccess.GetDataItemOne(ORMAccess.CategoryType.Cat, 1, 0);
				// Reads catNum, so CreateCat must already have run.
				if (catNum > 0 || CatManager.StrokeNum > 0 || cat == null)
				{ // ひとつでも猫を出していたら
					CatTutorialFlag = true;
					catHelpManager.HelpFlag = true;
					this.trainingTutorialFlag = false;
					this.nameInputWindow.Start();
					tutorialMessage.SetActive(false);

					return;
				}

			}
			#region Ver4.0対応 初回代理生成処理
			if (MainManager.FirstUserFlag)
			{
				this.InitFirstWallPaper();
			}
			else
			{
				this.catHelpManager.OpenHelp();
			}
			#endregion
		}
		else if (!CatTutorialFlag)
		{
			InitFinger();
		}
	}

	/// <summary>
	/// Runs every frame while the basic tutorial is on. The finger hides while name input is open,
	/// and at StrokeCat it follows pet slot 0. The message goes to the half of the screen opposite
	/// the finger. At ClickDust, once no dust is left, it moves to the stage button and marks the
	/// tutorial done.
	/// </summary>
	private void UpdateTutorial()
	{
		if (tutorialFlag)
		{
			finger.gameObject.SetActive(!nameInputMessageWindowPanel.gameObject.activeInHierarchy);
			//fingerの動作とかなり密接なので、ここ上の方に配置
			if (fingerIndex == (int)FingerIndex.StrokeCat)
			{
				if (catList[0].gameObject.activeInHierarchy)
				{
					finger.transform.localPosition = new Vector3(catList[0].transform.localPosition.x, catList[0].transform.localPosition.y + 70, catList[0].transform.localPosition.z);
				}
				else
				{
					SetFinger((int)FingerIndex.SelectCat);
				}
			}

			Vector3 currentPos = finger.transform.localPosition;

			if (currentPos.y >= 0)
			{
				tutorialMessage.transform.localPosition = new Vector3(0, -200, tutorialMessage.transform.localPosition.z);
			}
			else
			{
				tutorialMessage.transform.localPosition = new Vector3(0, 200, tutorialMessage.transform.localPosition.z);
			}

			if (tutorialMessageList.Count > 0 && fingerIndex != (int)FingerIndex.Default)
			{
				if (tutorialMessageList[fingerIndex].Length > 0)
				{
					tutorialMessage.SetActive(true);
				}
				else
				{
					tutorialMessage.SetActive(false);
				}

			}

			if (fingerIndex == (int)FingerIndex.ClickDust)
			{
				var tmpDust = CheckActiveDust();
				if (tmpDust){
					finger.transform.localPosition = new Vector3(tmpDust.transform.localPosition.x, tmpDust.transform.localPosition.y + 70, finger.transform.localPosition.z);
				}else{
					SetFinger((int)FingerIndex.ClickStageButton);
					StageSelectManager.OpenFirstPlayFlag = true;
					CatTutorialFlag = true;
					this.trainingTutorialFlag = false;
				}
			}

			// Steps with a message hide the finger, message and filter while the level, help or
			// name input window is showing, and restore them when it closes.
			if (fingerIndex > (int)FingerIndex.Default && tutorialMessageList[fingerIndex].Length > 0)
			{
				if (trainingLevelWindow.activeSelf || catHelpManager.helpPaper.activeSelf || nameInputMessageWindowPanel.gameObject.activeSelf)
				{
					finger.gameObject.SetActive(false);
					tutorialMessage.SetActive(false);
					tutorialFillter.SetActive(false);
				}
				else
				{
					finger.gameObject.SetActive(true);
					tutorialMessage.SetActive(true);
					tutorialFillter.SetActive(true);
					funitureShopCoinCollider.enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// Starts the tutorial only if the starter pet record (catNo 1, identityNo 0) exists. If that
	/// pet is already in cage 1, it skips ahead to the bowl part; otherwise it begins with opening
	/// pet select and locks the pet list from scrolling.
	/// </summary>
	private void  InitFinger()
	{

		Tbl_User_Item cat = SaveData.instance.oRMAccess.GetDataItemOne(ORMAccess.CategoryType.Cat, 1, 0);
		if (cat != null)
		{
			tutorialFlag = true;
			tutorialMessage.SetActive(true);

			if (cat.use_flag == (int)ORMAccess.UseFlagType.Cage1)
			{
				if (bowl.gameObject.activeInHierarchy)
				{
					SetFinger((int)FingerIndex.ClickBowl);
					if (furnitureShopButtonCollider != null)
					{
						furnitureShopButtonCollider.enabled = false;
					}
				}
				else
				{
					SetFinger((int)FingerIndex.OpenShopWindow);
				}

				this.trainingTutorialFlag = true;

			}
			else
			{
				SetFinger((int)FingerIndex.OpenCatSelect);
				catDraggablePanel.enabled = false;
			}

			if (shopDraggablePanel && shopTabDraggablePanel) {
				shopDraggablePanel.enabled = false;
				shopTabDraggablePanel.enabled = false;
			}
		}
	}

	/// <summary>
	/// Picks the next step from the pet's progress. No pet shown means open pet select; a shown pet
	/// with no strokes means StrokeCat; a stroked pet moves on to the bowl part.
	/// </summary>
	private void CheckCatDisp()
	{
		if (CatTutorialFlag)
		{
			return;
		}

		if (catNum > 0)
		{
			if (catList[0].thisStrokeNum > 0)
			{
				if (bowl.gameObject.activeInHierarchy)
				{
					SetFinger((int)FingerIndex.ClickBowl);
					if (furnitureShopButtonCollider != null)
					{
						furnitureShopButtonCollider.enabled = false;
					}
				}
				else
				{
					SetFinger((int)FingerIndex.OpenShopWindow);
				}
				this.trainingTutorialFlag = true;
			}
			else
			{
				SetFinger((int)FingerIndex.StrokeCat);
			}

			catDraggablePanel.enabled = true;
		}
		else
		{
			SetFinger((int)FingerIndex.OpenCatSelect);
		}
	}

	/// <summary>
	/// In the bowl part, points at the bowl if one is placed (and unlocks shop scrolling),
	/// otherwise back at the shop button.
	/// </summary>
	private void CheckBowlDisp()
	{
		if (!this.trainingTutorialFlag)
		{
			return;
		}

		if (bowl.gameObject.activeInHierarchy)
		{
			SetFinger((int)FingerIndex.ClickBowl);
			shopDraggablePanel.enabled = true;
			shopTabDraggablePanel.enabled = true;
			if (furnitureShopButtonCollider != null)
			{
				furnitureShopButtonCollider.enabled = false;
			}
		}
		else
		{
			SetFinger((int)FingerIndex.OpenShopWindow);
		}
	}

	/// <summary>
	/// Inside the shop: close it if a bowl is already placed, select the bowl tab if another tab is
	/// showing, else press the use button.
	/// </summary>
	private void ClickShopButton()
	{
		if (!this.trainingTutorialFlag)
		{
			return;
		}

		if (bowl.gameObject.activeInHierarchy)
		{
			SetFinger((int)FingerIndex.CloseShopWindow);
		}
		else if (furniturShopWindow.baseCategory != BuyDiamondWindow.Category.Bowl)
		{
			SetFinger((int)FingerIndex.SelectBowlTab);
		}
		else
		{
			SetFinger((int)FingerIndex.ClickUseButton);
		}
	}

	private void ClickShopUseButton()
	{
		if (!this.trainingTutorialFlag)
		{
			return;
		}

		if (bowl.gameObject.activeInHierarchy)
		{
			SetFinger((int)FingerIndex.CloseShopWindow);
		}
		else if (furniturShopWindow.baseCategory == BuyDiamondWindow.Category.Bowl)
		{
			SetFinger((int)FingerIndex.ClickUseButton);

		}
		else
		{
			SetFinger((int)FingerIndex.SelectBowlTab);

		}
	}


	/// <summary>
	/// After the bowl is tapped, points at the first remaining dust piece. With no dust left it
	/// ends the tutorial and points at the stage button.
	/// </summary>
	public void ClickBowl()
	{
		if (!this.trainingTutorialFlag)
		{
			return;
		}

		DustManager tmpDust = CheckActiveDust();
		if (tmpDust)
		{
			SetFinger((int)FingerIndex.ClickDust);
			finger.transform.localPosition = new Vector3(tmpDust.transform.localPosition.x, tmpDust.transform.localPosition.y + 70, finger.transform.localPosition.z);
		}
		else
		{
			SetFinger((int)FingerIndex.ClickStageButton);
			StageSelectManager.OpenFirstPlayFlag = true;
			CatTutorialFlag = true;
			this.trainingTutorialFlag = false;
		}
	}

	/// <summary>
	/// Same choice as ClickShopButton, but uses the tab just picked rather than the window's
	/// current tab.
	/// </summary>
	public void ClickShopBowlTab(BuyDiamondWindow.Category category)
	{
		if (!this.trainingTutorialFlag)
		{
			return;
		}

		if (bowl.gameObject.activeInHierarchy)
		{
			SetFinger((int)FingerIndex.CloseShopWindow);
		}
		else if (category == BuyDiamondWindow.Category.Bowl)
		{
			SetFinger((int)FingerIndex.ClickUseButton);

		}
		else
		{
			SetFinger((int)FingerIndex.SelectBowlTab);
		}
	}

	/// <summary>
	/// Moves on from StrokeCat only; a call at any other step does nothing.
	/// </summary>
	public void animalsStrokeTutorial()
	{
		if (fingerIndex == (int)FingerIndex.StrokeCat)
		{
			if (bowl.gameObject.activeInHierarchy)
			{
				SetFinger((int)FingerIndex.ClickBowl);
			}
			else
			{
				SetFinger((int)FingerIndex.OpenShopWindow);
			}
			this.trainingTutorialFlag = true;
		}
	}

	/// <summary>
	/// String form for callers that pass the step as text; int.Parse throws on text that is not a
	/// number.
	/// </summary>
	private void SetFinger(string index)
	{
		SetFinger(int.Parse(index));
	}

	/// <summary>
	/// Does nothing unless the tutorial is running and not yet done. Sends a tracking event for the
	/// step, swaps the highlighted front object, then sets the label, finger position and rotation.
	/// </summary>
	private void SetFinger(int index)
	{
		if (!tutorialFlag)
		{
			return;
		}
		if (CatTutorialFlag)
		{
			return;
		}

		tutorialFillter.SetActive(true);
		if (index == (int)FingerIndex.OpenCatSelect)
		{
			TapjoyUnity.Tapjoy.TrackEvent("Tutorial 2", 0);
		}
		else if (index == (int)FingerIndex.SelectCat)
		{
			TapjoyUnity.Tapjoy.TrackEvent("Tutorial 3", 0);
		}
		else if (index == (int)FingerIndex.CloseCatSelect)
		{
			TapjoyUnity.Tapjoy.TrackEvent("Tutorial 4", 0);
		}
		else if (index == (int)FingerIndex.StrokeCat)
		{
			TapjoyUnity.Tapjoy.TrackEvent("Tutorial 5", 0);
		}
		else if (index == (int)FingerIndex.OpenShopWindow)
		{
			TapjoyUnity.Tapjoy.TrackEvent("Tutorial 6", 0);
		}
		else if (index == (int)FingerIndex.SelectBowlTab)
		{
			TapjoyUnity.Tapjoy.TrackEvent("Tutorial 7", 0);
		}
		else if (index == (int)FingerIndex.ClickUseButton)
		{
			TapjoyUnity.Tapjoy.TrackEvent("Tutorial 8", 0);
		}
		else if (index == (int)FingerIndex.CloseShopWindow)
		{
			TapjoyUnity.Tapjoy.TrackEvent("Tutorial 9", 0);
		}
		else if (index == (int)FingerIndex.ClickBowl)
		{
			TapjoyUnity.Tapjoy.TrackEvent("Tutorial 10", 0);
		}
		else if (index == (int)FingerIndex.ClickDust)
		{
			TapjoyUnity.Tapjoy.TrackEvent("Tutorial 11", 0);
		}
		else if (index == (int)FingerIndex.ClickStageButton)
		{
			TapjoyUnity.Tapjoy.TrackEvent("Tutorial 12", 0);
		}

		//チュートリアルの場合のみ処理
		if (index >= 0 && objPosition != Vector3.zero && tutorialFlontObj[oldindex] != null)
		{
			//情報を戻してチュートリアルフロント描画場所を呼び出し元に戻す
			tutorialFlontObj[oldindex].transform.localPosition = objPosition;
		}

		// Pushing z to -10000 draws this object in front of the tutorial filter. Its old position
		// is kept so the next call can restore it.
		if (tutorialFlontObj[index] != null)
		{
			oldindex = index;
			//呼び出し元のチュートリアルフロント描画場所を覚えてから移動
			objPosition = tutorialFlontObj[index].transform.localPosition;
			tutorialFlontObj[index].transform.localPosition = new Vector3(tutorialFlontObj[index].transform.localPosition.x, tutorialFlontObj[index].transform.localPosition.y, -10000);
		}
		//チュートリアル表示処理ここまで


		if (index == (int)FingerIndex.OpenCatSelect || index == (int)FingerIndex.SelectCat || index == (int)FingerIndex.CloseCatSelect)
		{
			// The cat-select steps are ignored once the bowl part has started or while stroking.
			// Callers such as ChangeCatAtlas can then call freely without moving the tutorial
			// back.
			if (this.trainingTutorialFlag)
			{
				return;
			}

			if (this.fingerIndex == (int)FingerIndex.StrokeCat)
			{
				return;
			}
		}

		// The step and label change before the range check below, so an index past the position
		// lists still updates the message.
		this.fingerIndex = index;

		this.tutorialLabel.text = MainManager.Japanese(false) ? this.tutorialMessageList[index] : this.tutorialMessageListEn[index];

		if (fingerPos.Count <= index || fingerRot.Count <= index || index < 0)
		{
			return;
		}

		finger.gameObject.SetActive(true);

		// ClickBowl and StrokeCat both start 50 above the bowl; UpdateTutorial then moves the
		// StrokeCat finger onto pet slot 0 each frame.
		if (fingerIndex == (int)FingerIndex.ClickBowl)
		{
			finger.transform.localPosition = this.bowl.gameObject.transform.localPosition + new Vector3(0, 50, 0);
		}
		else if (fingerIndex == (int)FingerIndex.StrokeCat)
		{
			finger.transform.localPosition = this.bowl.gameObject.transform.localPosition + new Vector3(0, 50, 0);
		}
		else
		{
			// Only the stage and shop buttons shift with the banner layout, by the banner's
			// differencePos.
			this.finger.transform.localPosition = this.fingerPos[this.fingerIndex];
			// チュートリアル指示バナーによって表示を変更する
			if (this.bannerAdBalance != null && this.bannerAdBalance.success)
			{
				if (index == (int)FingerIndex.ClickStageButton || index == (int)FingerIndex.OpenShopWindow)
				{
					this.finger.transform.localPosition += this.bannerAdBalance.differencePos;
				}
			}
		}

		this.finger.transform.localEulerAngles = this.fingerRot[this.fingerIndex];
	}

	/// <summary>
	/// Opens name input if no name was entered yet, and starts the finger tutorial with its first
	/// tracking event if it is not done.
	/// </summary>
	private void EndPaper()
	{
		if (!NameInputWindow.AlreadyNameInputFlag)
		{
			this.nameInputWindow.Start();
		}

		if (!CatTutorialFlag)
		{
			TapjoyUnity.Tapjoy.TrackEvent("Tutorial 1", 0);
			InitFinger();

		}
	}

	private void DebugAchieveButton()
	{
		unlockManager.UnlockAchieve(BuyDiamondWindow.Category.Diamond, 1, 1);
	}

	public void OpenCatStatusWindow(int catNo, int identityNo, float scale)
	{
		CatIcon catIcon = catSelectWindow.GetCatIcon(catNo, identityNo);
		if (catIcon == null)
			return;
		if (!catIcon.lockSprite.gameObject.activeSelf)
		{
			catSelectWindow.SetDesLabel();
			catStatusWindow.Open(catNo, identityNo, scale, catIcon);
		}
	}

	/// <summary>
	/// Connects the furniture drag callbacks; furniture that is missing or not draggable is
	/// skipped.
	/// </summary>
	private void InitItem()
	{
		if (bed != null && bed.stationaryMove != null)
		{
			bed.stationaryMove.catchAction = CatchBed;
		}
		if (toy != null && toy.stationaryMove != null)
		{
			toy.stationaryMove.catchAction = CatchToy;
			toy.stationaryMove.throwAction = ThrowToy;
			toy.stationaryMove.stopAction = StopToy;
		}
		if (wheel != null && wheel.stationaryMove != null)
		{
			wheel.stationaryMove.catchAction = CatchWheel;
		}
		if (swing != null && swing.stationaryMove != null)
		{
			swing.stationaryMove.catchAction = CatchSwing;
		}
	}

	/// <summary>
	/// While the bed is dragged, each active pet sleeping in it is moved with it. CatchWheel and
	/// CatchSwing do the same for their own flags.
	/// </summary>
	private void CatchBed(Vector3 movePos)
	{
		List<CatManager> catManagerList = GetCatManagerList();
		for (int i = 0; i < catManagerList.Count; i++)
		{
			if (catManagerList[i].gameObject.activeInHierarchy)
			{
				if (catManagerList[i].bedSleepFlag)
				{
					catManagerList[i].SetItemPos(movePos);
				}
			}
		}
	}

	private void CatchWheel(Vector3 movePos)
	{
		List<CatManager> catManagerList = GetCatManagerList();
		for (int i = 0; i < catManagerList.Count; i++)
		{
			if (catManagerList[i].gameObject.activeInHierarchy)
			{
				if (catManagerList[i].wheelFlag)
				{
					catManagerList[i].SetItemPos(movePos);
				}
			}
		}
	}
	private void CatchSwing(Vector3 movePos)
	{
		List<CatManager> catManagerList = GetCatManagerList();
		for (int i = 0; i < catManagerList.Count; i++)
		{
			if (catManagerList[i].gameObject.activeInHierarchy)
			{
				if (catManagerList[i].swingFlag)
				{
					catManagerList[i].SetItemPos(movePos);
				}
			}
		}
	}

	/// <summary>
	/// Prefers the pet already watching the toy. Otherwise it picks the active pet nearest the toy
	/// whose CheckDoubleTouchCome is true. 99999 starts the search larger than any room distance.
	/// </summary>
	private void CatchToy(Vector3 toyPos)
	{
		//おもちゃに目を向けている猫を探し出して、おもちゃに向かわせる
		CatManager catToyReady = catBase.CheckSeeToyCat();
		if (catToyReady == null)
		{
			List<CatManager> catManagerList = GetCatManagerList();
			float dis = 99999;
			float catDis = 99999;
			for (int i = 0; i < catManagerList.Count; i++)
			{
				if (catManagerList[i].gameObject.activeInHierarchy)
				{
					if (catManagerList[i].CheckDoubleTouchCome())
					{
						catDis = Vector2.Distance(catManagerList[i].gameObject.transform.localPosition, toyPos);
						if (dis > catDis)
						{
							dis = catDis;
							catToyReady = catManagerList[i];
						}
					}
				}
			}
		}

		if (catToyReady != null)
		{
			catToyReady.SetToy(toyPos);
		}
	}

	/// <summary>
	/// Every active pet watching the toy is sent after it, then the toy spins by half the negated z
	/// component of the throw vector. StopToy ends the spin.
	/// </summary>
	private void ThrowToy(Vector3 toyPos)
	{
		List<CatManager> catManagerList = GetCatManagerList();
		for (int i = 0; i < catManagerList.Count; i++)
		{
			if (catManagerList[i].gameObject.activeInHierarchy)
			{
				if (catManagerList[i].toySeeFlag)
				{
					catManagerList[i].SetTouchVelocityToy(toyPos);
				}
			}
		}

		toy.SetRotate(true, -toyPos.z / 2);
	}
	private void StopToy(Vector3 toyPos)
	{
		toy.SetRotate(false, 0);
	}

	/// <summary>
	/// Swaps the sprite of the furniture in category. Food changes the bowl's food, and the ground,
	/// background and fence change only their first entry. Cat does nothing.
	/// </summary>
	public void ChangeFurnitureSprite(BuyDiamondWindow.Category category, int itemId, int oldItemId)
	{
		switch (category)
		{
			case BuyDiamondWindow.Category.Cat:
				break;
			case BuyDiamondWindow.Category.Bed:
				bed.ChangeSprite(itemId);
				break;
			case BuyDiamondWindow.Category.Bowl:
				bowl.ChangeSprite(itemId);
				break;
			case BuyDiamondWindow.Category.Pool:
				pool.ChangeSprite(itemId);
				break;
			case BuyDiamondWindow.Category.Ground:
				ground[0].ChangeSprite(itemId);
				break;
			case BuyDiamondWindow.Category.Food:
				bowl.ChangeFoodSprite(itemId);
				break;
			case BuyDiamondWindow.Category.BackGround:
				backGround[0].ChangeSprite(itemId);
				break;
			case BuyDiamondWindow.Category.Fence:
				fence[0].ChangeSprite(itemId);
				break;
			case BuyDiamondWindow.Category.Hurdle:
				hurdle.ChangeSprite(itemId);
				break;
			case BuyDiamondWindow.Category.Toy:
				toy.ChangeSprite(itemId);
				break;
			case BuyDiamondWindow.Category.Decoration:
				// Decorations are indexed by oldItemId - 1: oldItemId 3 changes decorationList[2].
				decorationManager.decorationList[oldItemId - 1].ChangeSprite(itemId);
				break;
			case BuyDiamondWindow.Category.Wheel:
				wheel.ChangeSprite(itemId);
				break;
			case BuyDiamondWindow.Category.Slide:
				slide.ChangeSprite(itemId);
				break;
			case BuyDiamondWindow.Category.Swing:
				swing.ChangeSprite(itemId);
				break;

		}
	}

	/// <summary>
	/// Rebuilds draw order every frame. Active pets and room objects are sorted by screen height,
	/// and lower objects get higher panel depth, so they draw in front. Pets on the slide or in the
	/// pool then go just above that object, and the pet's overlay sprites go above everything.
	/// </summary>
	private void UpdateCatDepth()
	{
		List<CatManager> tmpCatList = new List<CatManager>();
		List<CatObject> tmpList = new List<CatObject>();
		for (int i = 0, m = catList.Count; i < m; i++)
		{
			if (catList[i] == null || !catList[i].gameObject.activeInHierarchy)
				continue;

			tmpCatList.Add(catList[i]);
			tmpList.Add(new CatObject(catList[i].transform.localPosition, catList[i].panel));
		}
		//背景以外で消せないもの順に列挙する。
		if (toy != null)
		{
			tmpList.Add(new CatObject(toy.transform.localPosition,
									  toy.panel));
		}

		if (hurdle != null)
		{
			tmpList.Add(new CatObject(hurdle.transform.localPosition,
									  hurdle.panel));
		}

		if (wheel != null)
		{
			tmpList.Add(new CatObject(wheel.transform.localPosition,
										wheel.panel));
		}

		for (int i = 0, m = decorationManager.decorationList.Count; i < m; i++)
		{
			if (decorationManager.decorationList[i] == null || !decorationManager.decorationList[i].gameObject.activeInHierarchy)
				continue;
			tmpList.Add(new CatObject(decorationManager.decorationList[i].panel.transform.localPosition,
										decorationManager.decorationList[i].panel));
		}

		tmpList.Add(new CatObject(slide.transform.localPosition,
									slide.panel));

		if (swing != null)
		{
			tmpList.Add(new CatObject(swing.transform.localPosition,
									  swing.panel));
		}
		if (animalsAnimation != null)
		{
			if (animalsAnimation.gameObject.activeInHierarchy)
			{
				tmpList.Add(new CatObject(animalsAnimation.transform.localPosition,
											animalsAnimation.panel));
				tmpCatList.Add(animalsAnimation);
			}
		}

		// Descending y. A pet at y 100 gets depth 0 and a toy at y -50 gets depth 1, so the toy
		// draws over the pet. The casts cut off fractions, so objects less than one unit apart may
		// keep either order.
		tmpList.Sort((CatObject a, CatObject b) =>
		{
			return (int)b.pos.y - (int)a.pos.y;
		});

		for (int i = 0, m = tmpList.Count; i < m; i++)
		{
			if (tmpList[i] == null || tmpList[i].panel == null)
				continue;

			tmpList[i].panel.depth = i;
		}

		for (int i = 0, m = tmpCatList.Count; i < m; i++)
		{
			if (tmpCatList[i] == null)
				continue;

			if (tmpCatList[i].slideFlag)
			{//滑り台の上にいれば、滑り台の上に描画
				tmpCatList[i].panel.depth = slide.panel.depth + 1;
			}
		}
		// The pool rule runs after the slide rule, and the dress-up value 52 is set last, so it
		// overrides both.
		for (int i = 0, m = tmpCatList.Count; i < m; i++)
		{
			if (tmpCatList[i] == null)
				continue;

			if (tmpCatList[i].drinkWaterFlag)
			{//プールに入っていればプールの描画
				tmpCatList[i].panel.depth = pool.panel.depth + 1;
			}

			if (tmpCatList[i].dressupWindowFlag)
			{// ドレスアップ確認ウィンドウ表示時は仮で背面へ.
				tmpCatList[i].panel.depth = 52;
			}
		}

		// Puts overlays above all panels sorted above. With 5 sorted entries: speech bubble 10,
		// feeling 11, heart and exclamation 12, and a held pet's own sprite 13.
		int mastMaxSpriteDepth = tmpList.Count * 2;
		for (int i = 0, m = tmpCatList.Count; i < m; i++)
		{
			if (tmpCatList[i] == null)
				continue;
			if (tmpCatList[i].catchFlag)
			{//自身がタップしている間は常に最前面へ
				tmpCatList[i].catSprite.depth = mastMaxSpriteDepth + 3;
			}
			tmpCatList[i].heartSprite.depth = mastMaxSpriteDepth + 2;
			tmpCatList[i].exclamationSprite.depth = mastMaxSpriteDepth + 2;
			if (tmpCatList[i].fukidasiSprite != null)
			{
				tmpCatList[i].fukidasiSprite.depth = mastMaxSpriteDepth;
			}
			if (tmpCatList[i].feelingSprite != null)
			{
				tmpCatList[i].feelingSprite.depth = mastMaxSpriteDepth + 1;
			}
		}

		tmpList.Clear();
		tmpList = null;
		tmpCatList.Clear();
		tmpCatList = null;

		//-----------------------------------------------
		//その場に残るものは描画位置をzで制御する。
		ChangeItemDepth(toy);
		ChangeItemDepth(hurdle);
		ChangeItemDepth(wheel);
		for (int i = 0, m = decorationManager.decorationList.Count; i < m; i++)
		{
			if (decorationManager.decorationList[i] == null || !decorationManager.decorationList[i].gameObject.activeInHierarchy)
				continue;
			ChangeItemDepth(decorationManager.decorationList[i]);
		}
		//-----------------------------------------------
		ChangeItemDepth(slide);
		ChangeItemDepth(swing);

	}

	private void ChangeItemDepth(FurnitureManager item)
	{
		if (item == null)
			return;
		pos = item.gameObject.transform.localPosition;
		pos.z = catBase.transform.localPosition.z;
		// Maps y to z: y = 400 adds 0 and y = -400 adds -100, so lower furniture sits nearer the
		// camera. Example: y = 0 gives z = base - 50.
		pos.z += (pos.y - 400) / 800 * 100;
		item.gameObject.transform.localPosition = pos;
	}

	/// <summary>
	/// With no chance points left, shows the "max" window once per app run. Otherwise shows the
	/// normal tired message, unless the max window is already open.
	/// </summary>
	public void OpenUserTiredWindow()
	{
		// 元気なしになったときに出る文言
		if (SaveData.instance.data.chancePoint <= 0 && TiredFirst)
			OpenUserTiredMaxWindow();
		else
		{
			if (userTiredMaxWindow.openFlag == true)
				return;

			userTiredWindow.text = MainManager.instance.GetLanguageIsJapanese(false) ? "どうぶつが疲れました。" : "animals was tired.";
			userTiredWindow.openFlag = true;
		}

	}

	/// <summary>
	/// Returns if it already ran or the normal tired window is open; TiredFirst is cleared before
	/// opening.
	/// </summary>
	public void OpenUserTiredMaxWindow()
	{
		if (TiredFirst == false || userTiredWindow.openFlag == true)
			return;
		// 元気なしになったときに出る文言
		TiredFirst = false;
		userTiredMaxWindow.text = MainManager.instance.GetLanguageIsJapanese(false) ? "どうぶつの元気がないよ。\nライフ回復までもう少し待ってね。\n回復しないと撫で数は増えないよ。" : "animals was tired.\nPlease wait until life recovery.\nWill not increase the number of times you have stroked until recovery.";
		buyLifeLabel.text = MainManager.instance.GetLanguageIsJapanese(false) ? "今すぐ撫でる" : "Let's stroked";
		userTiredMaxWindow.openFlag = true;
	}

	/// <summary>
	/// なでなで数のスプライトを表示する.
	/// </summary>
	public void PlayStrokeNum()
	{
		// Only restarts the 2.5 s timer; UpdateStrokeNumLabel does the fading and updates the
		// count each frame.
		strokeNumDispTimer = StrokeNumDispTime;
	}

	/// <summary>
	/// なでなで数のスプライトを更新する.
	/// </summary>
	private void UpdateStrokeNumLabel()
	{
		if (this.strokeNumLabel == null || this.strokeNumSprite == null)
		{
			return;
		}

		// The sprite sits lower while firstPlayTimer is running.
		if (SaveData.instance.data.firstPlayTimer > 0)
		{
			this.strokeNumSprite.transform.localPosition = new Vector3(150, 315, 0);
		}
		else
		{
			this.strokeNumSprite.transform.localPosition = new Vector3(150.0f, 338.0f, 0.0f);

		}

		// While the roulette button shows, the count stays hidden and the fade-in restarts from
		// zero.
		if (this.rouletteButton != null && this.rouletteButton.activeInHierarchy)
		{
			this.strokeNumSprite.alpha = 0;
			strokeNumStartClearDsipTimer = 0;
			return;
		}

		if (this.strokeNumDispTimer > 0)
		{
			this.strokeNumDispTimer -= Time.deltaTime;
			if (this.strokeNumDispTimer <= 0)
			{
				this.strokeNumDispTimer = 0;
			}
			float alpha = 0;
			// Fade in during the first 0.5 s while at least 2 s remain: alpha = elapsed / 0.5.
			// After 0.1 s alpha is 0.2.
			if (this.strokeNumStartClearDsipTimer < StrokeNumStartClearlyDispTime && this.strokeNumDispTimer >= StrokeNumClearlyDispTime)
			{
				// 表示
				this.strokeNumStartClearDsipTimer += Time.deltaTime;
				alpha = this.strokeNumStartClearDsipTimer / StrokeNumStartClearlyDispTime;
			}
			else
			{
				// 消失
				float strokeNumEndClearlyDispTime = StrokeNumStartClearlyDispTime;
				// Keeps the division below from using zero if the constant is ever set to 0.
				if (strokeNumEndClearlyDispTime <= 0)
				{
					strokeNumEndClearlyDispTime = 0.001f;
				}
				// Fade out: alpha = remaining / 0.5, so it stays at 1 or more until 0.5 s remain,
				// then falls to 0. The fade-in timer is set to the remaining time. A new
				// PlayStrokeNum after the count is fully shown stays fully shown; one during the
				// last 0.5 s fades in from the current alpha.
				alpha = this.strokeNumDispTimer / strokeNumEndClearlyDispTime;
				this.strokeNumStartClearDsipTimer = alpha * StrokeNumStartClearlyDispTime;
			}
			this.strokeNumSprite.alpha = alpha;
			this.strokeNumLabel.text = CatManager.StrokeNum + "";
		}
		else
		{
			this.strokeNumSprite.alpha = 0;
			strokeNumStartClearDsipTimer = 0;
		}
	}

	/// <summary>
	/// チュートリアル用のゴミの基準座標を初期化する.
	/// </summary>
	private void InitDust()
	{
		// Visit時は表示しない.
		if (!VisitManager.VisitMode)
		{
			// A new dust count is drawn only when the saved timer has run out; otherwise the saved
			// count is scattered again at new positions.
			if (SaveData.instance.data.dustTimer <= 0)
			{
				SaveData.instance.data.dustNum = UnityEngine.Random.Range(DustNumMin, DustNumMax);
			}

			if (SaveData.instance.data.dustNum > 0)
			{
				dustPosX1 = UnityEngine.Random.Range(-CageManager.DustMaxX, CageManager.DustMaxX);
				dustPosY1 = UnityEngine.Random.Range(-CageManager.DustMaxY, CageManager.DustMaxY);
				dustPosX2 = UnityEngine.Random.Range(-CageManager.DustMaxX, CageManager.DustMaxX);
				dustPosY2 = UnityEngine.Random.Range(-CageManager.DustMaxY, CageManager.DustMaxY);

				DustManager dustManager1 = null;
				DustManager dustManager2 = null;
				for (int i = 0, m = SaveData.instance.data.dustNum; i < m; i++)
				{
					if (dustManagerBase == null)
						return;
					DustManager dustManager = UnityEngine.Object.Instantiate(dustManagerBase);
					dustManager.transform.parent = this.dustManagerBase.transform.parent;
					dustManager.transform.localScale = Vector3.one;

					Vector3 pos;
					// Random.Range(0, 1000) > 500 is true for 499 of the 1000 values, so each
					// piece joins either cluster with about even odds.
					if (UnityEngine.Random.Range(0, 1000) > 500)
					{
						// Each cluster grows as a chain: a new piece is placed within DustLen of
						// the cluster's latest piece, and the first piece goes on the cluster's
						// anchor.
						if (dustManager1)
						{
							pos = dustManager1.transform.localPosition;
							pos.x += UnityEngine.Random.Range(-CageManager.DustLen, CageManager.DustLen);
							pos.y += UnityEngine.Random.Range(-CageManager.DustLen, CageManager.DustLen);
							pos.z = this.dustManagerBase.transform.localPosition.z;
						}
						else
						{
							pos = new Vector3(dustPosX1, dustPosY1, this.dustManagerBase.transform.localPosition.z);
						}
						dustManager1 = dustManager;
					}
					else
					{
						if (dustManager2)
						{
							pos = dustManager2.transform.localPosition;
							pos.x += UnityEngine.Random.Range(-CageManager.DustLen, CageManager.DustLen);
							pos.y += UnityEngine.Random.Range(-CageManager.DustLen, CageManager.DustLen);
							pos.z = this.dustManagerBase.transform.localPosition.z;
						}
						else
						{
							pos = new Vector3(dustPosX2, dustPosY2, this.dustManagerBase.transform.localPosition.z);
						}
						dustManager2 = dustManager;
					}

					// Clamping uses half the collider size, so the whole collider stays inside the
					// dust area. With a collider 40 wide, x is held to -220..220.
					var colWidth = dustManager.boxCollider.size.x / 2;
					var colHeight = dustManager.boxCollider.size.y / 2;
					// 左右
					if (pos.x <= -CageManager.DustMaxX + colWidth)
					{
						pos.x = -CageManager.DustMaxX + colWidth;
					}
					if (pos.x >= CageManager.DustMaxX - colWidth)
					{
						pos.x = CageManager.DustMaxX - colWidth;
					}
					// 上下
					if (pos.y <= -CageManager.DustMaxY + colHeight)
					{
						pos.y = -CageManager.DustMaxY + colHeight;
					}
					if (pos.y >= CageManager.DustMaxY - colHeight)
					{
						pos.y = CageManager.DustMaxY - colHeight;
					}

					dustManager.transform.localPosition = pos;
					dustList.Add(dustManager);
				}

				// Restarts the saved dust timer only when dust was actually created.
				SaveData.instance.data.dustTimer = 9000f;
			}
		}
		this.dustManagerBase.gameObject.SetActive(false);
	}

	/// <summary>
	/// Returns the first dust piece not yet destroyed, or null when all are gone; the tutorial uses
	/// this to know when cleaning is complete.
	/// </summary>
	private DustManager CheckActiveDust()
	{
		for (int i = 0, m = dustList.Count; i < m; i++)
		{
			if (dustList[i] == null)
				continue;

			return dustList[i];
		}

		return null;
	}

	/// <summary>
	/// True if any active pet is sleeping in the bed. CheckHurdleCat and CheckSwingCat do the same
	/// for their flags.
	/// </summary>
	public bool CheckBedSleepCat()
	{
		List<CatManager> catManagerList = GetCatManagerList();
		for (int i = 0, m = catManagerList.Count; i < m; i++)
		{
			if (catManagerList[i] == null)
				continue;
			if (catManagerList[i].gameObject.activeInHierarchy)
			{
				if (catManagerList[i].bedSleepFlag)
				{
					return true;
				}
			}
		}

		return false;
	}

	public bool CheckHurdleCat()
	{
		List<CatManager> catManagerList = GetCatManagerList();
		for (int i = 0, m = catManagerList.Count; i < m; i++)
		{
			if (catManagerList[i] == null)
				continue;
			if (catManagerList[i].gameObject.activeInHierarchy)
			{
				if (catManagerList[i].hurdleFlag)
				{
					return true;
				}
			}
		}

		return false;
	}

	public bool CheckSwingCat()
	{
		List<CatManager> catManagerList = GetCatManagerList();
		for (int i = 0, m = catManagerList.Count; i < m; i++)
		{
			if (catManagerList[i] == null)
				continue;
			if (catManagerList[i].gameObject.activeInHierarchy)
			{
				if (catManagerList[i].swingFlag)
				{
					return true;
				}
			}

		}

		return false;
	}

	/// <summary>
	/// 初回起動の文言時の背景を初期化する.
	/// </summary>
	private void InitFirstWallPaper()
	{
		if (this.firstWallPaper == null || this.firstWallPaperPanel == null)
		{
			return;
		}

		// Shows the first-launch wallpaper at full opacity; FirstWallPaperAmime later fades it
		// out.
		if (MainManager.FirstUserFlag)
		{
			this.firstWallPaper.SetActive(true);
			this.firstWallPaperPanel.alpha = 1;
		}
	}

	/// <summary>
	/// 初回起動の文言時の背景を更新する.
	/// </summary>
	private void UpdateFirstWallPaper()
	{
		if (!this.firstWallPaperAnime || this.firstWallPaper == null || this.firstWallPaperPanel == null)
		{
			return;
		}

		// Alpha drops by FirstWallPaperAlphaSpeed per second, so the fade takes about one second
		// before the wallpaper is turned off.
		this.firstWallPaperAlpha -= Time.deltaTime * FirstWallPaperAlphaSpeed;
		this.firstWallPaperPanel.alpha = this.firstWallPaperAlpha;
		if (this.firstWallPaperPanel.alpha <= 0)
		{
			this.firstWallPaper.SetActive(false);
		}
	}

	/// <summary>
	/// 初回起動の文言時の消えるアニメを起こす.
	/// </summary>
	private void FirstWallPaperAmime()
	{
		// Runs once: starts the fade, clears the first-user flag, sends the first tracking event
		// and opens help.
		if (!this.firstWallPaperAnime)
		{
			this.firstWallPaperAnime = true;
			this.firstWallPaperAlpha = 1;
			MainManager.FirstUserFlag = false;
			TapjoyUnity.Tapjoy.TrackEvent("Tutorial 0", 0);
			this.catHelpManager.OpenHelp();
		}
	}

	private void OpenDressUpWindow()
	{ // ドレスアップウィンドウオープン
		if (dressUpWindow != null && dressUpLabel != null)
		{
			dressUpWindow.openFlag = true;
			dressUpLabel.text = MainManager.Japanese(false) ? "Coming soon!!" : "Coming soon!!";
		}
	}

	/// <summary>
	/// 猫リストを返します。HamsterAnimation on GameObject also been returned. Calling Order : Be Catched.
	/// </summary>
	/// <returns></returns>
	public List<CatManager> GetCatManagerList()
	{
		// Returns a new list, so callers may change it without affecting catList. The dress-up
		// animal is added last when set, whether it is active or not.
		List<CatManager> tempCatList = new List<CatManager>();

		if (catList != null)
			tempCatList.AddRange(catList);
		if (animalsAnimation != null)
			tempCatList.Add(animalsAnimation);

		return tempCatList;
	}

	/// <summary>
	/// Shows the objects for the current room type and hides the other set; null entries are
	/// skipped.
	/// </summary>
	private void InitDressUpScene()
	{
		for (int i = 0, m = dressUpSceneObjectList.Count; i < m; i++)
		{
			if (dressUpSceneObjectList[i] == null)
				continue;
			dressUpSceneObjectList[i].SetActive(DressUpScene);
		}

		for (int i = 0, m = nomalCageObjectList.Count; i < m; i++)
		{
			if (nomalCageObjectList[i] == null)
				continue;
			nomalCageObjectList[i].SetActive(!DressUpScene);
		}
	}

	/// <summary>
	/// Flips the room type, then reloads the scene; Start reads the static flag to pick the
	/// furniture set.
	/// </summary>
	private void SetDressUpScene()
	{
		DressUpScene = !DressUpScene;
		SceneManager2.instance.Load("Cage");
	}

	// 広告バナー2種類以上には今後対応しない.
	/// <summary>
	/// バナー広告領域のバランス調整用の初期化.
	/// </summary>
	private void InitBannerAdBalance()
	{
		// Waits each frame until the banner layout succeeds, then runs once. If BannerDisp is set
		// it stops there; otherwise it moves the lower wall of every piece of furniture and every
		// pet.
		if (!this.bannerAdBalance.success || this.initBannerAdBalance)
		{
			return;
		}
		this.initBannerAdBalance = true;

		if (DiamondShop.BannerDisp)
		{
			return;
		}
		this.InitFurnitureBannerAdBalance(this.bowl);
		this.InitFurnitureBannerAdBalance(this.bed);
		this.InitFurnitureBannerAdBalance(this.pool);
		this.InitFurnitureBannerAdBalance(this.hurdle);
		this.InitFurnitureBannerAdBalance(this.toy);
		this.InitFurnitureBannerAdBalance(this.slide);
		this.InitFurnitureBannerAdBalance(this.wheel);
		this.InitFurnitureBannerAdBalance(this.swing);
		for (int i = 0; i < this.decorationManager.decorationList.Count; i++)
		{
			if (this.decorationManager.decorationList[i] == null)
			{
				continue;
			}
			this.InitFurnitureBannerAdBalance(this.decorationManager.decorationList[i]);
		}
		for (int i = 0; i < this.catList.Count; i++)
		{
			if (this.catList[i] == null)
			{
				continue;
			}
			this.InitCatBannerAdBalance(this.catList[i]);
		}
	}

	/// <summary>
	/// 家具の広告バナー領域のバランス調整用の初期化.
	/// </summary>
	private void InitFurnitureBannerAdBalance(FurnitureManager furnitureManager)
	{
		if (furnitureManager == null || furnitureManager.stationaryMove == null)
		{
			return;
		}
		// Adds -100 to the lower wall gap and resets the walls so the new limit takes effect at
		// once.
		furnitureManager.stationaryMove.WallYUnderGap += WallYUnderCap;
		furnitureManager.stationaryMove.InitWallReset();
	}

	private void InitCatBannerAdBalance(CatManager catManager)
	{
		if (catManager == null)
		{
			return;
		}
		catManager.WallYUnderGap += WallYUnderCap;
		catManager.InitWall();
	}

	/// <summary>
	/// ハードルのスプライトを変更する.
	/// </summary>
	public void ChangeHurdleSprite()
	{
		if (this.hurdle == null)
		{
			return;
		}
		// Hides the hurdle sprite while any pet is on the hurdle. ChangeSwingSprite does the same
		// for the swing's three sprites.
		var isHurdle = CheckHurdleCat();
		if (this.hurdle.itemSprite != null)
		{
			this.hurdle.itemSprite.alpha = isHurdle ? 0 : 1;
		}
	}

	/// <summary>
	/// ブランコのスプライトを変更する.
	/// </summary>
	public void ChangeSwingSprite()
	{
		if (this.swing == null)
		{
			return;
		}
		var isSwing = CheckSwingCat();
		if (this.swing.useHideSprite != null)
		{
			this.swing.useHideSprite.alpha = isSwing ? 0 : 1;
		}
		if (this.swing.itemSprite != null)
		{
			this.swing.itemSprite.alpha = isSwing ? 0 : 1;
		}
		if (this.swing.roof != null)
		{
			this.swing.roof.alpha = isSwing ? 0 : 1;
		}
	}

	#endregion

	/// <summary>
	/// ガチャを引けるレベルになっているかの判定.
	/// </summary>
	/// <param name="param">判定フラグ.</param>
	public void CheckTrainingLevel(string param)
	{
		// Only for save data with newUser == 1. Opens the dress-up window with a "finish the
		// tutorial" message while the basic tutorial is not done or its finger is showing.
		// Otherwise the message names the unlock level: "1" for dress-up, "2" for visiting; any
		// other param leaves the label as it is.
		if (SaveData.instance.data.newUser == 1)
		{
			if (this.dressUpWindow != null)
			{
				this.dressUpWindow.openFlag = true;
			}
			if (dressUpLabel != null)
			{
				if (!CatTutorialFlag || finger.gameObject.activeInHierarchy)
				{
					this.dressUpLabel.text = MainManager.Japanese(false) ? "チュートリアルを\n突破してね！" : "Let's end the tutorial.";
				}
				else
				{
					if (param == "1")
					{
						this.dressUpLabel.text = MainManager.Japanese(false)
						? "育成レベル" + DiamondShop.DressUpUnlockLevel
						 + "で\n解放されるよ！"
						: "Please training level\n" + DiamondShop.DressUpUnlockLevel + " to unlock.";
					}
					else if (param == "2")
					{
						this.dressUpLabel.text = MainManager.Japanese(false)
						? "育成レベル" + DiamondShop.frendsVisit
						 + "で\n解放されるよ！"
						: "Please training level\n" + DiamondShop.frendsVisit + " to unlock.";
					}
				}
			}
		}
	}

	/// <summary>
	/// ドレスガチャが引けるか確認する.
	/// </summary>
	public void SetDressLock()
	{
		int currentLevel = TrainingLevelManager.ChangeLevelNum();
		// Locked while below the unlock level, while the basic tutorial is not done, or while its
		// finger is showing.
		bool lockFlag = (currentLevel < DiamondShop.DressUpUnlockLevel) || !CatTutorialFlag || finger.gameObject.activeInHierarchy;

		if (this.dressUpLock != null)
		{
			this.dressUpLock.SetActive(lockFlag);
		}
		if (this.dressGachaLock != null)
		{
			this.dressGachaLock.SetActive(lockFlag);
		}
	}

	#region ドレスアップ機能
	/// <summary>
	/// 現在のドレスアップチュートリアル進行状況を加味したドレスアップフラグ.
	/// </summary>
	public static int DressUpTutorialFlag
	{
		get
		{
			// Current dress tutorial step saved in PlayerPrefs: 0 when never started, -1 when
			// finished, otherwise the step index last shown.
			return PlayerPrefs.GetInt(DressUpTutorialFlagKey, 0);
		}
		set
		{
			PlayerPrefs.SetInt(DressUpTutorialFlagKey, value);
		}
	}

	/// <summary>ドレスアップフラグキー.</summary>
	private const string DressUpTutorialFlagKey = "DressTutorialFlagKey";

	/// <summary> ドレスチュートリアルメッセージ日本語版データ</summary>
	private List<string> dressTutorialMessage_jp
	{
		get
		{
			// Both message getters build a new list on each access, with one entry per dress step
			// (10).
			return new List<string>
			{
				"着せ替えのチュートリアルを\n始めるよ。",
				"着せ替えガチャを引こう。\n一回だけ無料で引けるよ。",
				"閉じましょう。",
				"着せ替えのチュートリアルを\n始めるよ。",
				"キツネを着せ替えよう。",
				"着せ替えるパーツを選ぼう。",
				"キツネを押すと\n着せ替えれるよ。",
				"下のパラメータはかけっこで\n左右される数値になるよ",
				"これでチュートリアルは\n終わりだよ。",
				"キツネを着せ替えよう。",
			};
		}
	}

	/// <summary> ドレスチュートリアルメッセージ英語版データ</summary>
	private List<string> dressTutorialMessage_en
	{
		get
		{
			return new List<string>
			{
				"Dress up tutorial willl start.",
				"Let's turn the dress up Gacha.\nThere are one free chance eveyday.",
				"",
				"Dress up tutorial willl start.",
				"Dress up fox with new parts.",
				"Please select partd you want to use.",
				"If you  longe press the fox.\nDress up willh completed. ",
				"Parametor of the followings\nwill reflect by race.",
				"This tutorial is over.",
				"Dress up fox with new parts.",
			};
		}
	}
	#endregion

	#region ドレスアップ機能追加部分
	/// <summary>
	/// ドレスアップチュートリアルを呼び出し用.
	/// </summary>
	public void InitDressUpTutorial()
	{
		// Chooses the first dress step. It does nothing if the dress tutorial is finished, the
		// basic tutorial is not done, or its finger is showing. Below the unlock level it only
		// clears the finish gate.
		if (DressUpTutorialFlag == -1 ||
			!CatTutorialFlag ||
			finger.gameObject.activeInHierarchy)
		{
			return;
		}

		if (TrainingLevelManager.ChangeLevelNum() >= DiamondShop.DressUpUnlockLevel)
		{
			// With the free gacha not yet used, the normal room starts at step 3 and the dress-up
			// room at step 0.
			if (SaveData.instance.data.gachaFree == 0 && !DressUpScene)
			{
				DressTutorialFinishFlag = true;
				this.SetDressFinger(3);
			}
			else if (SaveData.instance.data.gachaFree == 0)
			{
				DressTutorialFinishFlag = true;
				this.SetDressFinger(0);
			}
			else
			{
				// Once the free gacha has been used, a negative value in any dress part list ends
				// the tutorial for good (step -1). A null list stops the method without starting a
				// step.
				for (int checkDressIndex = 0; checkDressIndex < (int)DressUp.Type.Max; checkDressIndex++)
				{
					List<int> parts = new List<int>();
					switch (checkDressIndex)
					{
					case (int)DressUp.Type.Head:
						if (SaveData.instance.headDressList == null)
						{
							return;
						}

						parts = SaveData.instance.headDressList;
						break;

					case (int)DressUp.Type.Clothes:
						if (SaveData.instance.clothesDressList == null)
						{
							return;
						}

						parts = SaveData.instance.clothesDressList;
						break;

					case (int)DressUp.Type.Face:
						if (SaveData.instance.faceDressList == null)
						{
							return;
						}

						parts = SaveData.instance.faceDressList;
						break;

					default:
						break;
					}
					bool minusFlag = false;
					for (int i = 0, m = parts.Count; i < m; i++)
					{
						if (parts[i] < 0)
						{
							minusFlag = true;
							break;
						}
					}
					if (minusFlag)
					{
						DressUpTutorialFlag = -1;
						DressTutorialFinishFlag = false;
						return;
					}
				}
				// Otherwise the dress-up room goes to step 4 and the normal room to step 3.
				if (DressUpScene)
				{
					DressTutorialFinishFlag = true;
					this.SetDressFinger(4);
				}
				else{
					DressTutorialFinishFlag = true;
					this.SetDressFinger(3);
				}
			}
		}
		else
		{
			DressTutorialFinishFlag = false;
		}
	}

	/// <summary>
	/// チュートリアルの指先の移動用.
	/// </summary>
	public void SetDressFinger(string index)
	{
		SetDressFinger(int.Parse(index), false);
	}

	/// <summary>
	/// チュートリアルの指先の移動用.
	/// </summary>
	public void SetDressFinger(int index, bool noreturn = false)
	{
		// Shows dress step index unless redirected. Some steps send the player on to another step
		// according to save state and return early. With noreturn the gate checks are skipped and
		// the step is not saved, which UpdateDressTutorial uses to place the finger after the
		// tutorial is finished.
		if (!noreturn)
		{
			if (index < 0 || !DressTutorialFinishFlag || DressUpTutorialFlag < 0 || !CatTutorialFlag)
			{
				return;
			}
		}
		this.dressUpTutorialPlayFlag = true;
		this.dressTutorialFillter.SetActive(true);
		// The gacha dress-up button can be pressed only during step 9.
		this.gachaDressUpButtonColider.enabled = index == 9;
		//チュートリアルの場合のみ処理

		if (index >= 0 && this.objPosition != Vector3.zero && this.dressTutorialFlontObj[this.oldindex] != null)
		{
			//情報を戻してチュートリアルフロント描画場所を呼び出し元に戻す
			this.dressTutorialFlontObj[this.oldindex].transform.localPosition = this.objPosition;
		}

		// Pushes this step's object in front of the dress filter, as SetFinger does, using the
		// same objPosition and oldindex.
		if (this.dressTutorialFlontObj[index] != null)
		{
			this.oldindex = index;
			//呼び出し元のチュートリアルフロント描画場所を覚えてから移動
			this.objPosition = this.dressTutorialFlontObj[index].transform.localPosition;
			this.dressTutorialFlontObj[index].transform.localPosition = new Vector3(this.dressTutorialFlontObj[index].transform.localPosition.x, this.dressTutorialFlontObj[index].transform.localPosition.y, -10000);
		}
		//チュートリアル表示処理ここまで
		if (this.dressFinger != null)
		{
			if (this.fingerPosDress.Count > index)
			{
				this.dressFinger.transform.localPosition = this.fingerPosDress[index];
			}
			if (this.fingerRotDress.Count > index)
			{
				this.dressFinger.transform.localEulerAngles = this.fingerRotDress[index];
			}
			// チュートリアル指示バナーによって表示を変更する
			if (this.bannerAdBalance != null && this.bannerAdBalance.success)
			{
				if (index == 0 || index == 3)
				{
					this.dressFinger.transform.localPosition += this.bannerAdBalance.differencePos;
				}
			}

			bool fingerActive = true;
			// Step 0 with the free gacha used: jump to step 7 if a dress part is already worn,
			// otherwise put the finger back under its original parent and go to step 4.
			if (index == 0)
			{
				if (SaveData.instance.data.gachaFree == 1)
				{
					if (SaveData.instance.GetDressUseNum() > 0)
					{
						SetDressFinger(7);
						return;
					}
					else
					{
						if (this.orgFingerParent != null && this.dressFinger != null)
						{
							this.dressFinger.transform.parent = this.orgFingerParent;
						}

						SetDressFinger(4);
						return;
					}
				}
			}
			else if (index == 1)
			{
				// Step 1 after the free gacha: skip ahead to step 8.
				if (SaveData.instance != null && SaveData.instance.data != null && SaveData.instance.data.gachaFree == 1)
				{
					// 無料ガチャを引いたら,次のチュートリアルに自動でスキップ.
					SetDressFinger(8);
					return;
				}
			}
			else if (index == 3)
			{
				// Step 3 goes to step 0 while saved step 1 is pending and the free gacha is
				// unused; in the dress-up room it goes to step 4.
				if (DressUpTutorialFlag == 1 && SaveData.instance.data.gachaFree == 0)
				{
					SetDressFinger(0);
					return;
				}
				else
				{
					if (DressUpScene)
					{
						SetDressFinger(4);
						return;
					}
				}
			}
			else if (index == 5)
			{
				// Step 5 looks for the first owned part (non-zero value) across the part types in
				// enum order, remembers its tab and index, and points at that tab. If none is
				// owned it jumps to step 7.
				bool dressFlag = false;
				for (int checkDressIndex = 0; checkDressIndex < (int)DressUp.Type.Max; checkDressIndex++)
				{
					List<int> parts = new List<int>();
					switch (checkDressIndex)
					{
					case (int)DressUp.Type.Head:
						if (SaveData.instance.headDressList == null)
						{
							return;
						}

						parts = SaveData.instance.headDressList;
						this.dressUpTabOffsetX = 110;
						break;

					case (int)DressUp.Type.Clothes:
						if (SaveData.instance.clothesDressList == null)
						{
							return;
						}

						parts = SaveData.instance.clothesDressList;
						this.dressUpTabOffsetX = -130;
						break;

					case (int)DressUp.Type.Face:
						if (SaveData.instance.faceDressList == null)
						{
							return;
						}

						parts = SaveData.instance.faceDressList;
						this.dressUpTabOffsetX = 0;
						break;

					default:
						break;
					}

					for (int i = 0, m = parts.Count; i < m; i++)
					{
						// Mathf.Abs counts negative values as owned too; only 0 means an empty
						// slot.
						if (Mathf.Abs(parts[i]) > 0)
						{
							this.dressUpTabNo = checkDressIndex;
							this.dressUpItemNo = i;
							dressFlag = true;
							break;
						}
					}
					if (dressFlag)
					{
						break;
					}
				}

				if (!dressFlag)
				{
					SetDressFinger(7);
					return;
				}
				else
				{
					if (this.dressFinger != null)
					{
						if (this.orgFingerParent != null)
						{
							this.dressFinger.transform.parent = this.orgFingerParent.transform;
						}

						this.dressFinger.transform.localScale = Vector3.one;
						this.dressFinger.transform.localPosition = new Vector3(this.dressUpTabOffsetX, -5.0f, this.dressFinger.transform.localPosition.z);
					}
				}
			}
			else if (index == 6)
			{
				// Step 6 needs any owned part. If the dress window shows the tab chosen at step 5,
				// the finger is moved into the item list at 0.8 scale, 70 above and 10 left of the
				// item. Otherwise it goes back to step 5 to point at the tab again.
				bool dressFlag = false;
				for (int checkDressIndex = 0; checkDressIndex < (int)DressUp.Type.Max; checkDressIndex++)
				{
					List<int> parts = new List<int>();
					switch (checkDressIndex)
					{
					case (int)DressUp.Type.Head:
						if (SaveData.instance.headDressList == null)
						{
							return;
						}

						parts = SaveData.instance.headDressList;
						break;

					case (int)DressUp.Type.Clothes:
						if (SaveData.instance.clothesDressList == null)
						{
							return;
						}

						parts = SaveData.instance.clothesDressList;
						break;

					case (int)DressUp.Type.Face:
						if (SaveData.instance.faceDressList == null)
						{
							return;
						}

						parts = SaveData.instance.faceDressList;
						break;

					default:
						break;
					}

					for (int i = 0, m = parts.Count; i < m; i++)
					{
						if (Mathf.Abs(parts[i]) > 0)
						{
							dressFlag = true;
							break;
						}
					}
				}

				if (!dressFlag)
				{
					SetDressFinger(7);
					return;
				}

				if (dressUpTabNo == (int)this.dressWindow.baseCategory)
				{
					if (this.dressFinger != null)
					{
						if (this.orgFingerParent == null)
						{
							this.orgFingerParent = this.dressFinger.transform.parent;
						}
						this.dressFinger.transform.parent = this.dressItemParentObj.transform;
						this.dressFinger.transform.localScale = Vector3.one * 0.8f;
						this.dressFinger.transform.localPosition = this.dressWindow.dressUpItemList[this.dressUpItemNo].transform.localPosition + Vector3.up * 70 + Vector3.left * 10;

					}
				}
				else
				{
					if (this.orgFingerParent != null && this.dressFinger != null)
					{
						this.dressFinger.transform.parent = this.orgFingerParent;
					}

					SetDressFinger(5);
					return;
				}
			}
			// Redirected steps return before this point, so only the step actually shown is saved.
			if (!noreturn)
			{
				DressUpTutorialFlag = index;
			}
			this.dressFinger.gameObject.SetActive(fingerActive);

			SetDressUpMessage(index);
		}
	}

	/// <summary>
	/// ドレスアップ用の指を消す.
	/// </summary>
	/// <param name="no">ドレスアップパーツ固有でユニークな番号</param>
	public void EndDressTutorial(int no)
	{
		// Ends the dress tutorial only when the tapped part number matches the item step 6 pointed
		// at, in the same tab; then step -1 is saved and the finger is placed for step 7.
		if (!DressTutorialFinishFlag || !CatTutorialFlag)
		{
			return;
		}

		if (dressWindow != null &&
			(int)dressWindow.baseCategory == this.dressUpTabNo &&
			dressWindow.dressUpItemList != null &&
			dressWindow.dressUpItemList.Count > this.dressUpItemNo &&
			dressWindow.dressUpItemList[dressUpItemNo] != null &&
			dressWindow.dressUpItemList[this.dressUpItemNo].itemNo == no)
		{
			SetDressUpMessage(7);
			DressUpTutorialFlag = -1;
			SetDressFingerTransform(7);
		}
	}

	/// <summary>
	/// ドレスアップチュートリアル用の指を移動させる.
	/// </summary>
	/// <param name="index">文字列型.</param>
	public void SetDressFingerTransform(string index)
	{
		SetDressFingerTransform(int.Parse(index));
	}

	/// <summary>
	/// ドレスアップチュートリアル用の指を移動させる.
	/// </summary>
	/// <param name="index">整数値型.</param>
	public void SetDressFingerTransform(int index)
	{
		// Works only after the tutorial is finished (-1) while the finish gate is still open.
		// Unlike SetDressFinger, the index is not range-checked against the position lists.
		if (DressUpTutorialFlag != -1 || !DressTutorialFinishFlag)
		{
			return;
		}

		if (this.dressFinger != null)
		{
			if (this.orgFingerParent)
			{
				this.dressFinger.transform.parent = this.orgFingerParent;
			}
			this.dressFinger.transform.localPosition = this.fingerPosDress[index];
			this.dressFinger.transform.localEulerAngles = this.fingerRotDress[index];
			// チュートリアル指示バナーによって表示を変更する
			if (this.bannerAdBalance != null && this.bannerAdBalance.success)
			{
				if (index == 0 || index == 3)
				{
					this.dressFinger.transform.localPosition += this.bannerAdBalance.differencePos;
				}
			}
			this.dressFinger.SetActive(true);
		}
		// Step 3 closes the finish gate, so UpdateDressTutorial and EndDressTutorial stop acting.
		if (index == 3)
		{
			DressTutorialFinishFlag = false;
		}
	}

	/// <summary>
	/// ドレスアップ用のメッセージ表示を切り替える.
	/// </summary>
	private void UpdateDressTutorial()
	{
		// Runs each frame for the dress tutorial, but only after the basic tutorial is done and
		// not running. It hides the finger, message and filter while a level, help, name or gacha
		// animation overlay is open. Otherwise it shows them and turns off the capacity and gacha
		// colliders.
		if (!this.dressUpTutorialPlayFlag)
		{
			return;
		}

		if (!CatTutorialFlag || this.tutorialFlag)
		{
			return;
		}

		// gachaAnime is checked here but not in UpdateTutorial, so the dress hints also hide
		// during the gacha animation.
		if (this.trainingLevelWindow.activeSelf || this.catHelpManager.helpPaper.activeSelf || this.nameInputMessageWindowPanel.gameObject.activeSelf || this.gachaAnime.activeSelf)
		{
			this.dressFinger.gameObject.SetActive(false);
			this.tutorialMessage.SetActive(false);
			this.dressTutorialFillter.gameObject.SetActive(false);
		}
		else
		{
			this.dressFinger.gameObject.SetActive(true);
			this.tutorialMessage.SetActive(!string.IsNullOrEmpty(this.tutorialLabel.text));
			this.dressTutorialFillter.gameObject.SetActive(true);
			this.dressCapasityButtonColider.enabled = false;
			this.gachaColider.enabled = false;
			this.gachaCoinColider.enabled = false;
		}

		if (this.tutorialMessage.activeInHierarchy && this.tutorialLabel != null)
		{
			// Message text comes from the saved step, so the step must stay within 0..9 for these
			// lists.
			if (DressUpTutorialFlag != -1)
			{
				this.tutorialLabel.text = MainManager.Japanese(false) ? this.dressTutorialMessage_jp[DressUpTutorialFlag] : this.dressTutorialMessage_en[DressUpTutorialFlag];
			}
			else
			{
				// After finishing, message 7 shows and the finger is pinned by window: dress
				// window → 7, gacha window → 2, else 8.
				this.tutorialLabel.text = MainManager.Japanese(false) ? this.dressTutorialMessage_jp[7] : this.dressTutorialMessage_en[7];
				if (dressWindow.gameObject.activeSelf)
				{
					SetDressFinger(7, true);
				}
				else if (this.gachawindow.activeSelf)
				{
					SetDressFinger(2, true);
				}
				else
				{
					SetDressFinger(8, true);
				}
			}
		}
	}

	/// <summary>
	/// ドレスアップチュートリアルの指を非アクティブにする.
	/// </summary>
	public void DressFingerActiveFalse()
	{
		// Hides the dress finger and the shared message panel without changing any saved step.
		if (this.dressFinger != null)
		{
			this.dressFinger.SetActive(false);
		}

		if (this.tutorialMessage != null)
		{
			this.tutorialMessage.SetActive(false);
		}
	}

	/// <summary>
	/// ドレスアップチュートリアルのメッセージ用.
	/// </summary>
	/// <param name="index">チュートリアル番号.</param>
	private void SetDressUpMessage(int index)
	{
		// Sets the dress message for step index and shows the label and panel only when the text
		// is not empty (step 2 in English, for example, hides them). Steps 6 and 7 place the
		// message at y 200; other steps put it on the half of the screen opposite the finger.
		if (index < 0)
		{
			return;
		}
		
		if (this.tutorialLabel != null)
		{
			this.tutorialLabel.text = MainManager.Japanese(false) ? this.dressTutorialMessage_jp[index] : this.dressTutorialMessage_en[index];
			tutorialLabel.gameObject.SetActive(!string.IsNullOrEmpty(this.tutorialLabel.text));
		}

		if (this.tutorialMessage != null)
		{
			this.tutorialMessage.SetActive(!string.IsNullOrEmpty(this.tutorialLabel.text));
			if (this.dressFinger != null)
			{
				if (index == 7 || index == 6)
				{
					this.tutorialMessage.transform.localPosition = new Vector3(0, 200, this.tutorialMessage.transform.localPosition.z);
				}
				else
				{
					Vector3 currentPos = dressFinger.transform.localPosition;
					if (currentPos.y >= 0)
					{
						tutorialMessage.transform.localPosition = new Vector3(0, -200, tutorialMessage.transform.localPosition.z);
					}
					else
					{
						tutorialMessage.transform.localPosition = new Vector3(0, 200, tutorialMessage.transform.localPosition.z);
					}
				}
			}
		}
	}
	#endregion

	/// <summary>
	/// Copy of an object's position taken when it is added, paired with its panel, so
	/// UpdateCatDepth can sort and then set depths.
	/// </summary>
	public class CatObject
	{
		public Vector3 pos;
		public UIPanel panel;

		public CatObject(Vector3 pos, UIPanel panel)
		{
			this.pos = pos;
			this.panel = panel;
		}
	}
}
