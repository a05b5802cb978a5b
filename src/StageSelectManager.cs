/*
 * Runs the stage-select screen. Awake starts the banner and map music. Start resolves which world
 * and stage to show, loads the matching map scene additively and sets up the play-lock panel, and
 * Update polls for ready-window requests and refreshes that panel every frame. OpenReadyWindow
 * fills the pre-stage window with stars, item toggles, treasure, animal and lock state for a
 * built-in, user-made or selected stage. Item picks reserve their diamond price in
 * header.diamondDummy until Play charges them and starts the stage. Many public static flags carry
 * state between scene loads and other managers.
 */
using UnityEngine;
using Cross.Android.Analytics;
using System.Collections.Generic;

public class StageSelectManager : MonoBehaviour
{

    Vector3 vecTemp;

    /// <summary>
    /// One flag per world mode. While a flag is true, StartDragCamera jumps that mode to the first
    /// stage without stars, then clears the flag, so the jump happens once until something sets the
    /// flag true again.
    /// </summary>
    public static bool firstFlag = true;
    public static bool eventFirstFlag = true;
    public static bool difficultFirstFlag = true;
    public static bool selectFirstFlag = true;

    public UISprite rankingStarSprite;

    [SerializeField]
    private BuyCheckWindow buyCheckWindow;

    /// <summary>
    /// Item to auto-select the next time checkItemLock handles that item type;
    /// BlockManager.Type.Total means no item is pending.
    /// </summary>
    public static BlockManager.Type ItemDefaultUseNo = BlockManager.Type.Total;

    public UnlockManager unlockManager;

    private const string ItemHelpLabelJP = "アイテムを選択してください";
    private const string ItemHelpLabelEN = "Choose items";

	// Use this for initialization
	private void Awake ()
    {
        // The count only rises from zero or below, so repeat visits to this scene do not replay
        // the banner controller.
        if (BannerObject.bannerviewCount <= 0)
        {
            BannerObject.bannerviewCount++;
            if (BannerObject.controller != null)
            {
                BannerObject.controller.Play();
            }
        }

        MainManager.instance.AllSpriteTranslationInit();
        MainManager.instance.SetBGM(MainManager.BgmType.BgmMap);

        // Cleared on each scene load; Update recomputes it every frame from readyWindowList.
        ReadyActive = false;
    }

    /// <summary>
    /// Request flag read by Update: when set and targetStageIcon is assigned, the next frame opens
    /// the ready window for that icon and clears the flag.
    /// </summary>
    public static bool ReadyWindowStartOpen = false;
    public static bool StageEventFlag = false;
    public static bool ReadyActive = false;
    public static bool PlayerStageFlag = false;
    public static bool PlayerSelectStageFlag = false;
    public static bool OpenFirstPlayFlag = false;

    public const int difficultUnlockStage = 999998;
    public const int eventUnlockStage = 999997;

    public NoLifeWindow noLifeWindow;
    public GameObject tapJoyObject;


    public MessageWindow playerStageWindow;
    public MessageWindow firstLoginMessageWindow;
    public CreateStageButton createbutton;
	public UILabel FirstUserMessageLabel;

    public Cross.Android.Analytics.AnalyticsButton playAnalyticsButton;
    public StageIcon targetStageIcon;

    public CreateStageButton changeLifeWindow;

    public const int UNLOCK_CAGE = 2;
    public const int UNLOCK_CREATE_STAGE = 6;
    public const int UNLOCK_BOMB_BLOCK = 7;
    public const int UNLOCK_CROSS_BLOCK = 12;
    public const int UNLOCK_RAINBOW_BLOCK = 17;
    public const int UNLOCK_MOVE_PLUS = 99999999;
    public const int UNLOCK_SLOW_BLOCK = 999999;

	private Vector3 pos;

    public BuyDiamondButton lifePointBuyButton;
    public BuyDiamondButton lifePointBuyButton2;

    public float copyOffsetY;

    public GameObject nextWorldButton;
    public GameObject prevWorldButton;

    /// <summary>
    /// Its openFlag is set by OpenReadyWindow; readyWindow.endMyFillter is shown by Play once a run
    /// is paid for.
    /// </summary>
    public MessageWindow readyWindow;

    public Heart heart;
    public Heart2 heart2;

    public GameObject treasureWindow;
    public UISprite treasureSprite;
    public UISprite treasureItem;
    public UILabel treasureNum;
    public UISprite treasureCheck;

    public GameObject descriptionWindow;
    public UILabel descriptionLabel;
    public UISprite catSprite;

    public GameObject draggablePanel;

    public StageItem rainbowBlock;
    public StageItem bombBlock;
    public StageItem crossBlock;
    public StageItem slowBlock;
    public StageItem movePlus;

    [SerializeField]
    private List<UISprite> readyStars;
    [SerializeField]
    private UILabel stageNumLabel;

    public GameObject playButton;
    public GameObject playEventButton;

    [SerializeField]
    private Header header;

    public UILabel itemHelpLabel;
    public GameObject animeFilter;
    public StageIcon stageIcon;
    public UILabel stageStarNum;

	private void Start ()
    {
        // Clears the user-stage and select-stage modes left over from a previous visit, so a plain
        // stage opened later is not treated as a player stage.
        StageModeManager.CreateFlag = false;
        StageModeManager.TryFlag = false;
        StageModeManager.SelectFlag = false;

        // Set elsewhere before this scene loads; it opens the player-stage window and simulates a
        // click on the create button, and then both player flags are reset.
        if (PlayerStageFlag)
        {
            playerStageWindow.Open();
                createbutton.Click();
        }
        PlayerStageFlag = false;
        PlayerSelectStageFlag = false;


        // Order matters: InitStageIcon fixes the world number and loads the map scene,
        // StartDragCamera then picks the stage number, and the later Init calls read the state
        // this sets.
        InitStageIcon();
        StartDragCamera();
        InitLife();
        InitNextStageMotion();
        InitStageStarNum();

        // Endless mode is kept only when the old map is used for an event; otherwise it is turned
        // off.
        if (!StageData.OldMapEventFlag)
        {
            StageData.EndlessEventFlag = false;
        }


        // The reward entry is looked up by the stage-select place index and drives whether
        // tapJoyObject is shown.
        tapJoyObject.SetActive(DiamondShop.TapjoyAndCARewardList[(int)DiamondShop.TapjoyPlace.StageSelect].show);

        if (WorldManager.worldMode == WorldManager.Mode.Event1)
        {
            rankingStarSprite.color = Color.green;
        }
        else if (WorldManager.worldMode == WorldManager.Mode.Difficult)
        {
            rankingStarSprite.color = Color.magenta;
        }

        if (WorldManager.worldMode == WorldManager.Mode.Difficult && DiamondShop.DifficultStageFree)
        {
            heart.Free();
        }

        if (OpenFirstPlayFlag)
        {
            OpenFirstPlayFlag = false;
            // The message is built from the 24-hour clear condition and bonus values held by
            // DiamondShop.
            FirstUserMessageLabel.text = "24時間以内に" + DiamondShop.ClerConditionis24hour + "ステージまでクリアでどんぐり" + DiamondShop.ClerBonus24hour + "個プレゼント！さらに24時間どんぐりが割引中";

			firstLoginMessageWindow.Open();
        }
        InitPlayLock();

        // Sets the item prompt in the current language; OpenReadyWindow later checks for these
        // exact two strings.
        itemHelpLabel.text = MainManager.instance.GetLanguageIsJapanese() ? ItemHelpLabelJP : ItemHelpLabelEN;
    }

    private void SetScoreSuccess(bool result)
    {
        Debug.Log("AAAAAAA5_" + result);
    }

    private void Update()
    {
        UpdatePlayLock();

        // The request is consumed even when the window cannot open. It is skipped while the
        // no-life window is showing or a ready window is already active. ReadyActive here still
        // holds last frame's value, because it is recomputed just below.
        if (ReadyWindowStartOpen && targetStageIcon != null)
        {
            ReadyWindowStartOpen = false;
            if (!noLifeWindow.noLifeWindow.gameObject.activeSelf && !ReadyActive)
            {
                OpenReadyWindow(targetStageIcon);
            }
        }
        bool flg = false;
        // Null entries in the serialized list are skipped; ReadyActive becomes true if any listed
        // window is active.
        for (int i = 0, iMax = readyWindowList.Count; i < iMax; i++)
        {
            if (readyWindowList[i] == null)
            {
                continue;
            }
            if (readyWindowList[i].activeSelf)
            {
                flg = true;
            }
        }
        ReadyActive = flg;
    }

    private void InitStageMap()
    {
		StageMapManager.stageSelectManager = this;

        // Cat mode with the new map picks a map by world mode. Normal loads "StageMap" + (world %
        // mapMax + 1), so world 5 with mapMax 3 loads "StageMap3". Difficult and SelectStage load
        // fixed scenes. Any other mode loads nothing on this branch.
        if (MainManager.instance.catFlag && !StageData.OldMapFlag)
        {
            if (WorldManager.worldMode == WorldManager.Mode.Normal)
            {
                Application.LoadLevelAdditive("StageMap" + (WorldManager.GetWorldNumber() % StageMapManager.CurrentStageMap.mapMax + 1));
            }
            else if (WorldManager.worldMode == WorldManager.Mode.Difficult)
            {
                Application.LoadLevelAdditive("StageMapDifficult1");
            }
            else if (WorldManager.worldMode == WorldManager.Mode.SelectStage)
            {
                Application.LoadLevelAdditive("StageMapUser");
                // Select-stage mode also opens the life-change window with the "selectStage" key.
                changeLifeWindow.Open("selectStage");
            }

        }
        else
        {
            Application.LoadLevelAdditive("StageMapOld");
        }
    }

    private void SetEventMap()
    {
        WorldManager.SetWorld(WorldManager.Mode.Event1);
    }
    private void SetNormalMap()
    {
        WorldManager.SetPrevWorld();
    }

    private void StartDragCamera()
    {
        if (WorldManager.worldMode == WorldManager.Mode.Normal)
        {
            if (firstFlag)
            {
                // The first visit in each mode jumps to the stage after the last one with stars:
                // with 12 starred stages it selects stage 13.
                WorldManager.SetStageNumber(WorldManager.GetStageStarsCount() + 1);
                firstFlag = false;
            }
        }
        else if (WorldManager.worldMode == WorldManager.Mode.Event1)
        {
            if (eventFirstFlag)
            {
                WorldManager.SetStageNumber(WorldManager.GetStageStarsCount() + 1);
                eventFirstFlag = false;
            }
        }
        else if (WorldManager.worldMode == WorldManager.Mode.Difficult)
        {
            if (difficultFirstFlag)
            {
                WorldManager.SetStageNumber(WorldManager.GetStageStarsCount() + 1);
                difficultFirstFlag = false;
            }
        }
        else if (WorldManager.worldMode == WorldManager.Mode.SelectStage)
        {
            if (selectFirstFlag)
            {
                WorldManager.SetStageNumber(WorldManager.GetStageStarsCount() + 1);
                selectFirstFlag = false;
            }
        }
    }

    private void SetCameraTargetIcon(string index)
    {
        // int.Parse throws on a non-numeric index, so the string must hold a plain stage number.
        WorldManager.SetStageNumber(int.Parse(index));
    }

    private void InitLife()
    {
    }

    public void OpenLifePointBuyWindow()
    {
        lifePointBuyButton.OpenBuyWindow();
    }


    /// <summary>
    /// Works out the world page from the star count and decides which page buttons stay visible
    /// before the map loads.
    /// </summary>
    private void InitStageIcon()
    {
        if (WorldManager.worldMode == WorldManager.Mode.Normal)
        {
            StageMapManager.CurrentMode = StageMapManager.Mode.Normal;
        }
        else if (WorldManager.worldMode == WorldManager.Mode.Difficult)
        {
            StageMapManager.CurrentMode = StageMapManager.Mode.Difficult;
        }

        // A negative world number means none is chosen yet. It is derived from progress: with
        // stageMax 20 and 45 starred stages it gives world 2. If every stage is starred and the
        // count fills its page exactly, for example 60 of 60, it steps back from 3 to 2 so the
        // last real page is shown.
        if (WorldManager.GetWorldNumber() < 0)
        {
            WorldManager.SetWorldNumber(WorldManager.GetStageStarsCount() / StageMapManager.CurrentStageMap.stageMax);

            if (WorldManager.GetStageStarsCount() >= WorldManager.GetStageTotal() && WorldManager.GetStageStarsCount() % StageMapManager.CurrentStageMap.stageMax == 0)
            {
                WorldManager.SetWorldNumber(WorldManager.GetWorldNumber() - 1);
            }
        }

        // Clamps to the first world and hides the back button there.
        if (WorldManager.GetWorldNumber() <= 0)
        {
            WorldManager.SetWorldNumber(0);
            if (prevWorldButton.activeSelf)
            {
                prevWorldButton.SetActive(false);
            }
        }

        // Hides the forward button when the current page is not fully starred (45 < 3 * 20 on
        // world 2) or when the next page would pass the last page index, (total - 1) / stageMax.
        if (WorldManager.GetStageStarsCount() < (WorldManager.GetWorldNumber() + 1) * StageMapManager.CurrentStageMap.stageMax || WorldManager.GetWorldNumber() + 1 > (WorldManager.GetStageTotal() - 1) / StageMapManager.CurrentStageMap.stageMax)
        {
            if (nextWorldButton.activeSelf)
            {
                nextWorldButton.SetActive(false);
            }
        }
		// Stages on this page, used only for the log lines below. A short last page takes total %
		// stageMax: total 50 with stageMax 20 on world 2 gives 50 < 60, so 10.
		int tempMax = StageMapManager.CurrentStageMap.stageMax;
		if (WorldManager.GetStageTotal() < StageMapManager.CurrentStageMap.stageMax * (WorldManager.GetWorldNumber() + 1))
        {
			tempMax = WorldManager.GetStageTotal() % StageMapManager.CurrentStageMap.stageMax;
        }

		Debug.Log ("ステージトータル" + WorldManager.GetStageTotal ());
		Debug.Log ("ワールドトータル" + (WorldManager.GetStageTotal() / StageMapManager.CurrentStageMap.stageMax));
		Debug.Log ("ワールドナンバー" + WorldManager.GetWorldNumber ());
		Debug.Log ("スタートータル" + WorldManager.GetStageStarsCount ());
		Debug.Log ("ワールドステージトータル" + tempMax);
        InitStageMap();
    }

    /// <summary>
    /// Page flips raise the blocking filter and destroy both page-button colliders so they cannot
    /// be tapped again during the flip. There are no bounds checks here; InitStageIcon hides the
    /// buttons at the ends.
    /// </summary>
    private void SetNextWorld()
    {
        if (!animeFilter.activeSelf)
        {
            animeFilter.SetActive(true);
        }
        Destroy(nextWorldButton.GetComponent<BoxCollider>());
        Destroy(prevWorldButton.GetComponent<BoxCollider>());

        WorldManager.SetWorldNumber(WorldManager.GetWorldNumber() + 1);

        MainManager.instance.PlaySound(MainManager.SoundType.BookFlip);
    }
    private void SetPrevWorld()
    {
        if (!animeFilter.activeSelf)
        {
            animeFilter.SetActive(true);
        }
        Destroy(nextWorldButton.GetComponent<BoxCollider>());
        Destroy(prevWorldButton.GetComponent<BoxCollider>());
        WorldManager.SetWorldNumber(WorldManager.GetWorldNumber() - 1);

        MainManager.instance.PlaySound(MainManager.SoundType.BookFlip);
    }
    /// <summary>
    /// Toggles between Normal and Difficult; any mode other than Normal switches to Normal. Only
    /// firstFlag is reset, so the next Normal visit jumps to the first unstarred stage again.
    /// </summary>
    private void SetDifficultWorld()
    {
        if (!animeFilter.activeSelf)
        {
            animeFilter.SetActive(true);
        }
        Destroy(nextWorldButton.GetComponent<BoxCollider>());
        Destroy(prevWorldButton.GetComponent<BoxCollider>());

        if (WorldManager.worldMode == WorldManager.Mode.Normal)
        {
            WorldManager.worldMode = WorldManager.Mode.Difficult;
        }
        else
        {
            WorldManager.worldMode = WorldManager.Mode.Normal;
        }
        firstFlag = true;
    }

    /// <summary>
    /// Each weekday setter raises the filter, switches world mode and resets firstFlag; unlike the
    /// page flips it leaves the page-button colliders in place.
    /// </summary>
    private void SetSundayWorld()
    {
        if (!animeFilter.activeSelf)
        {
            animeFilter.SetActive(true);
        }

        WorldManager.worldMode = WorldManager.Mode.Saturday_Sunday;
        firstFlag = true;
    }

    private void SetMondayWorld()
    {
        if (!animeFilter.activeSelf)
        {
            animeFilter.SetActive(true);
        }

        WorldManager.worldMode = WorldManager.Mode.Monday;
        firstFlag = true;
    }

    private void SetTuesdayWorld()
    {
        if (!animeFilter.activeSelf)
        {
            animeFilter.SetActive(true);
        }

        WorldManager.worldMode = WorldManager.Mode.Tuesday;
        firstFlag = true;
    }

    private void SetWednesdayWorld()
    {
        if (!animeFilter.activeSelf)
        {
            animeFilter.SetActive(true);
        }

        WorldManager.worldMode = WorldManager.Mode.Wednesday;
        firstFlag = true;
    }

    private void SetThursdayWorld()
    {
        if (!animeFilter.activeSelf)
        {
            animeFilter.SetActive(true);
        }

        WorldManager.worldMode = WorldManager.Mode.Thursday;
        firstFlag = true;
    }

    private void SetFridayWorld()
    {
        if (!animeFilter.activeSelf)
        {
            animeFilter.SetActive(true);
        }

        WorldManager.worldMode = WorldManager.Mode.Friday;
        firstFlag = true;
    }

    private void SetEvent1World()
    {
        if (!animeFilter.activeSelf)
        {
            animeFilter.SetActive(true);
        }

        WorldManager.worldMode = WorldManager.Mode.Event1;
        firstFlag = true;
    }

    /// <summary>
    /// Fills the ready window for one of three sources, checked in this order: a user stage
    /// (userStage), a selected created stage (createstage), or a map icon. With all three null, as
    /// in the endless event, it shows just "STAGE" and zero stars.
    /// </summary>
    public void OpenReadyWindow(StageIcon stageIcon,UserStage userStage = null, CreateStageIcon createstage = null)
    {
        if (stageIcon != null)
        {
            stageIcon.SetStageData();
        }

        readyWindow.openFlag = true;

        int starNum = 0;

        // Read after stageIcon.SetStageData(), so it reflects the icon just tapped.
        int number = WorldManager.GetStageNumber();

        if(userStage != null)
        {
            StageModeManager.CreateFlag = true;
            StageModeManager.SelectFlag = false;
            StageModeManager.ProducerName = userStage.userName;
            StageModeManager.Psid = userStage.id.ToString();
            // Stars earned on a user stage come from the local database record for its id; a
            // missing record means zero.
            Tbl_Stage stage = SaveData.instance.oRMAccess.LoadStageCreate(userStage.id);

            StageData.SetCreateStageData(userStage.data);
            if(stage != null){
                starNum = stage.Stage_Data;
            }else{
                starNum = 0;
            }

            stageNumLabel.text = "CREATE:" + userStage.userName;
        }

        else if(createstage != null)
        {
            StageModeManager.CreateFlag = false;
            StageModeManager.SelectFlag = true;
            StageModeManager.ProducerName = createstage.userName;
            StageModeManager.Psid = createstage.stageNo.ToString();

            StageData.SetSelectStageData(createstage.stageData);

            starNum = createstage.starNo;
            stageNumLabel.text = "CREATE:" + createstage.userName;
        }
        else if (stageIcon != null)
        { 
            StageModeManager.CreateFlag = false;
            StageModeManager.TryFlag = false;
            StageModeManager.SelectFlag = false;

            List<int> stars = WorldManager.GetStageStars();
            // stars holds one entry per starred stage, indexed from zero, so stage 5 needs at
            // least 5 entries; a stage beyond the list shows zero stars.
            if (stars != null && stars.Count > number - 1)
            {
                starNum = stars[number - 1];
            }
            stageNumLabel.text = "STAGE:" + number;
        }
        else
        {
            stageNumLabel.text = "STAGE";
        }



        // Each star up to starNum gets the filled sprite at 110x110 and the rest the empty one at
        // 100x100; with starNum 2 and three sprites, the third is empty. Null slots are skipped.
        for (int i = 0, iMax = readyStars.Count; i < iMax; ++i)
		{
            if (readyStars[i] == null)
            {
                continue;
            }

            if (starNum > i)
            {
                readyStars[i].spriteName = "result_star_1";
                readyStars[i].SetDimensions(110, 110);

            }
            else
            {
                readyStars[i].spriteName = "result_star_2";
                readyStars[i].SetDimensions(100, 100);

            }
        }

        // Only a prompt is rewritten, to follow a language change; an item description left by
        // UseItem stays.
        if (itemHelpLabel.text == ItemHelpLabelJP || itemHelpLabel.text == ItemHelpLabelEN)
        {
            itemHelpLabel.text = MainManager.instance.GetLanguageIsJapanese() ? ItemHelpLabelJP : ItemHelpLabelEN;
        }

        // Each item's lock state is refreshed in this order, and a pending ItemDefaultUseNo is
        // applied while its item is handled. Slow block has no call here.
        checkItemLock(rainbowBlock, UNLOCK_RAINBOW_BLOCK, SaveData.instance.data.rainbowPoint, BlockManager.Type.SameColorRelease);
        checkItemLock(bombBlock, UNLOCK_BOMB_BLOCK, SaveData.instance.data.bombPoint, BlockManager.Type.Bomb);
        checkItemLock(crossBlock, UNLOCK_CROSS_BLOCK, SaveData.instance.data.crossPoint, BlockManager.Type.CrossRelease);
        checkItemLock(movePlus, UNLOCK_MOVE_PLUS, SaveData.instance.data.movePlus, BlockManager.Type.AddTime);
       
        // The play lock applies only to built-in Normal-mode stages at or past the saved lock
        // stage.
        bool isPlayLock = number >= SaveData.instance.data.playLockStage
        && WorldManager.worldMode == WorldManager.Mode.Normal 
        && userStage == null 
        && createstage == null;

        
             if (isPlayLock)
        {
            // Range and star totals for the lock panel are cached in fields so UpdatePlayLock can
            // redraw them every frame.
            stageMin = SaveData.instance.CheckPlayLockStageMinNum();
            stageMax = stageMin + SaveData.instance.CheckPlayLockStageMaxNum() - 1;
            totalStarNum = SaveData.instance.CalcPlayLockStageStarNum();
            needStarNum = SaveData.instance.CalcNeedPlayLockStageStarNum();

            // A timer at -1 or below means it has not started. It is started once per instance,
            // guarded by playLockTimerflg, and saved right away.
            if (SaveData.instance.data.playLockTimer <= -1f && !playLockTimerflg)
            {
                SaveData.instance.data.playLockTimer = SaveData.instance.GetPlayLockTime();
                playLockTimerflg = true;
                SaveData.instance.Save();
            }
        }
        playLock.gameObject.SetActive(isPlayLock);
        // Mirrored into SaveData so UpdatePlayLock can switch between the lock button and the play
        // button colliders.
        SaveData.instance.playLockFlag = isPlayLock;
        

        if (stageIcon && stageIcon.treasureFlag)
        {
            if (!stageIcon.catFlag)
            {
                treasureWindow.SetActive(true);
                BuyDiamondWindow.SetSpriteName(treasureItem, stageIcon.treasureCategory, 1, false);
                treasureNum.text = "x" + stageIcon.treasureNum;
            }
            else
            {
                treasureWindow.SetActive(false);
            }
            // Any stars mean the stage was cleared, so the treasure is shown as collected and none
            // is queued. Otherwise the treasure is queued in StageModeManager for the run.
            if (starNum > 0)
            {
                treasureCheck.gameObject.SetActive(true);
                StageModeManager.stageTreasureItem = null;
            }
            else
            {
                treasureCheck.gameObject.SetActive(false);
                StageModeManager.stageTreasureItem = new StageModeManager.StageTreasureItem(stageIcon.treasureCategory, stageIcon.treasureId, stageIcon.treasureNum);
            }
        }
        else
        {
            StageModeManager.stageTreasureItem = null;
            treasureWindow.SetActive(false);
        }

        // The cat's local position is saved before SetSpriteName and restored after, so the sprite
        // keeps its layout position.
        if (stageIcon && stageIcon.catFlag)
        {
            pos = catSprite.transform.localPosition;
            BuyDiamondWindow.SetSpriteName(catSprite, BuyDiamondWindow.Category.Cat, stageIcon.catNo, false);
            catSprite.transform.localPosition = pos;

            // An animal not yet obtained shows its description and is drawn black, except on
            // stageIndex 1; an obtained one shows the acquired text in white.
            if(!stageIcon.openFlag)
            {
                descriptionLabel.text = stageIcon.descriptionText;

                if (stageIcon.stageIndex != 1)
                {
                    catSprite.color = Color.black;
                }
            }
            else
            {
                descriptionLabel.text = MainManager.instance.GetLanguageIsJapanese() ? "どうぶつゲットしてるよ！" : "Acquired";
                catSprite.color = Color.white;
            }
            descriptionWindow.SetActive(true);
        }
        else
        {
            descriptionWindow.SetActive(false);
        }



    }

    /// <summary>
    /// An item is usable when the next stage number (starred count + 1) has reached unlockStageNum,
    /// or the mode is not Normal, and MovePlusCheck agrees. For bomb, unlock 7: 6 starred stages
    /// give 7 &gt;= 7, so it is unlocked.
    /// </summary>
    private void checkItemLock(StageItem stageItem, int unlockStageNum, int itemNum, BlockManager.Type itemNo)
    {
        if ((SaveData.instance.data.stageStars.Count + 1 >= unlockStageNum || WorldManager.worldMode != WorldManager.Mode.Normal) && MovePlusCheck(stageItem))
        {
            stageItem.numLabel.text = "x" + itemNum;
            stageItem.itemSprite.alpha = 1f;
            
            if(stageItem.lockSprite.gameObject.activeSelf){
                stageItem.lockSprite.gameObject.SetActive(false);
            }
        }
        else
        {
            // Locked items hide their count, dim to 0.3 alpha, show the lock and are removed from
            // the blocks created at stage start.
            stageItem.numLabel.text = " ";
            stageItem.itemSprite.alpha = 0.3f;
            
            if(!stageItem.lockSprite.gameObject.activeSelf){
                stageItem.lockSprite.gameObject.SetActive(true);
            }
            BlockManager.startCreateBlocks.Remove(itemNo);
            if (stageItem.checkSprite.gameObject.activeSelf)
            {
                // Only an unowned item reserved diamonds when checked, so only then is the
                // reservation taken back.
                stageItem.checkSprite.gameObject.SetActive(false);
                // An unowned item's reserved price goes back, as unchecking it does.
                if (itemNum <= 0) header.diamondDummy -= BuyDiamondButton.GetPriceButton(stageItem.buyButton.itemType);
            }
        }
        // The pending default item is consumed here. UseItem runs while ItemDefaultUseNo still
        // holds it, which forces the item checked; it is reset to Total afterwards.
        if (ItemDefaultUseNo == itemNo)
        {
            UseItem(ItemDefaultUseNo.ToString());
            ItemDefaultUseNo = BlockManager.Type.Total;
        }
    }
    /// <summary>
    /// Extra gate for the move-plus item: in select-stage mode it always passes. Otherwise it fails
    /// in endless mode, or when the current stage's TouchTotal data is zero or less. Other non-null
    /// items pass.
    /// </summary>
    private bool MovePlusCheck(StageItem stageItem)
    {
        if (stageItem == null)
        {
            return false;
        }

        if (WorldManager.worldMode == WorldManager.Mode.SelectStage)
        {
            return true;
        }
        bool rt = true;
        if (stageItem.itemType == BuyDiamondButton.ItemType.MovePlus)
        {
            if (StageData.EndlessEventFlag)
            {
                return false;
            }
        
            // Stage data is indexed from zero, hence stage number - 1; int.Parse throws if the
            // stored value is not numeric.
            int movePlus = int.Parse(WorldManager.GetStageData(WorldManager.GetStageNumber() - 1, StageData.DataOffset.TouchTotal));
            if(movePlus <= 0)
            {
                rt = false;
            }
        }
        return rt;
    }

    /// <summary>
    /// Starts a run if the player has a life, or the run is free. Checked items the player does not
    /// own are paid for in diamonds at this point, and then the reservation counters are cleared.
    /// </summary>
    private void Play()
    {
		bool checkFreePlay = false;

        if (WorldManager.worldMode == WorldManager.Mode.Difficult && DiamondShop.DifficultStageFree)
        {
            checkFreePlay = true;
        }


        // A running stage-free timer makes the run free and records that in
        // SaveData.StageFreePlay.
        if (SaveData.instance.data.stageFreeTimer > 0)
        {
            checkFreePlay = true;
            SaveData.StageFreePlay = true;
        }


        // User-made and selected stages use the second life pool (life_2, heart2); built-in stages
        // use chancePoint and heart, which also takes the free-play flag.
        if (StageModeManager.CreateFlag || StageModeManager.SelectFlag)
        {
            if (SaveData.instance.data.life_2 > 0)
            {
                if(StageData.EndlessEventFlag){
                    // The heart animation receives this object, the method name "PlayStage" and
                    // the play button.
                    heart2.PlayAnimation(gameObject,"PlayStage",playButton);
                }else{
                    heart2.PlayAnimation(gameObject,"PlayStage",playButton);
                }
                readyWindow.endMyFillter.SetActive(true);
                animeFilter.SetActive(true);

                // Only checked items with no stock are charged, the same items whose price UseItem
                // added to diamondDummy.
                if (rainbowBlock.checkSprite.gameObject.activeSelf && SaveData.instance.data.rainbowPoint <= 0 )
                {
                    SaveData.instance.data.diamondPoint -= BuyDiamondButton.GetPriceButton(rainbowBlock.buyButton.itemType);
                    rainbowBlock.buyButton.BuySccessItem();
                }
                if (bombBlock.checkSprite.gameObject.activeSelf && SaveData.instance.data.bombPoint <= 0 )
                {
                    SaveData.instance.data.diamondPoint -= BuyDiamondButton.GetPriceButton(bombBlock.buyButton.itemType);
                    bombBlock.buyButton.BuySccessItem();
                }
                if (crossBlock.checkSprite.gameObject.activeSelf && SaveData.instance.data.crossPoint <= 0 )
                {
                    SaveData.instance.data.diamondPoint -= BuyDiamondButton.GetPriceButton(crossBlock.buyButton.itemType);
                    crossBlock.buyButton.BuySccessItem();
                }
                if (slowBlock.checkSprite.gameObject.activeSelf && SaveData.instance.data.slowPoint <= 0 )
                {
                    SaveData.instance.data.diamondPoint -= BuyDiamondButton.GetPriceButton(slowBlock.buyButton.itemType);
                    slowBlock.buyButton.BuySccessItem();
                }
                if (movePlus.checkSprite.gameObject.activeSelf && SaveData.instance.data.movePlus <= 0 )
                {
                    SaveData.instance.data.diamondPoint -= BuyDiamondButton.GetPriceButton(movePlus.buyButton.itemType);
                    movePlus.buyButton.BuySccessItem();
                }
                // Real diamonds are now deducted, so the reserved amounts are zeroed.
                header.diamondDummy = 0;
                header.diamondDummyNow = 0;
                rainbowBlock.update = false;
                bombBlock.update = false;
                crossBlock.update = false;
                slowBlock.update = false;
                movePlus.update = false;


            }
            else if (lifePointBuyButton2.gameObject.activeInHierarchy)
            {
                lifePointBuyButton2.OpenBuyWindow();
            }
        }
        else if (SaveData.instance.data.chancePoint > 0 || checkFreePlay)
        {
            if(StageData.EndlessEventFlag){
                heart.PlayAnimation(gameObject,"PlayStage",playButton,checkFreePlay);
            }else{
                heart.PlayAnimation(gameObject,"PlayStage",playButton,checkFreePlay);
            }
            readyWindow.endMyFillter.SetActive(true);
            animeFilter.SetActive(true);

            if (rainbowBlock.checkSprite.gameObject.activeSelf && SaveData.instance.data.rainbowPoint <= 0 )
            {
                SaveData.instance.data.diamondPoint -= BuyDiamondButton.GetPriceButton(rainbowBlock.buyButton.itemType);
                rainbowBlock.buyButton.BuySccessItem();
            }
            if (bombBlock.checkSprite.gameObject.activeSelf && SaveData.instance.data.bombPoint <= 0 )
            {
                SaveData.instance.data.diamondPoint -= BuyDiamondButton.GetPriceButton(bombBlock.buyButton.itemType);
                bombBlock.buyButton.BuySccessItem();
            }
            if (crossBlock.checkSprite.gameObject.activeSelf && SaveData.instance.data.crossPoint <= 0 )
            {
                SaveData.instance.data.diamondPoint -= BuyDiamondButton.GetPriceButton(crossBlock.buyButton.itemType);
                crossBlock.buyButton.BuySccessItem();
            }
            if (slowBlock.checkSprite.gameObject.activeSelf && SaveData.instance.data.slowPoint <= 0 )
            {
                SaveData.instance.data.diamondPoint -= BuyDiamondButton.GetPriceButton(slowBlock.buyButton.itemType);
                slowBlock.buyButton.BuySccessItem();
            }
            if (movePlus.checkSprite.gameObject.activeSelf && SaveData.instance.data.movePlus <= 0 )
            {
                SaveData.instance.data.diamondPoint -= BuyDiamondButton.GetPriceButton(movePlus.buyButton.itemType);
                movePlus.buyButton.BuySccessItem();
            }
            header.diamondDummy = 0;
            header.diamondDummyNow = 0;
            rainbowBlock.update = false;
            bombBlock.update = false;
            crossBlock.update = false;
            slowBlock.update = false;
            movePlus.update = false;

        }
        else if (lifePointBuyButton.gameObject.activeInHierarchy)
        {
            lifePointBuyButton.OpenBuyWindow();
        }
    }

    /// <summary>
    /// The analytics label is set before the single SendEvent call, so each branch reports its own
    /// label. The event-map branch only switches world mode. The endless branch turns on endless
    /// mode and opens an icon-less ready window.
    /// </summary>
    private void PlayEndlessEvent()
    {
        if (StageEventFlag)
        {
            playAnalyticsButton.label = "StageSelect_EventMap";
            SetEventMap();
        }
        else
        {
            if (StageModeManager.AccumulationEventFlag)
            {
                playAnalyticsButton.label = "StageSelect_TimeAttackEvent2";
            }
            else
            {
                playAnalyticsButton.label = "StageSelect_TimeAttackEvent";
            }
            StageData.EndlessEventFlag = true;

            OpenReadyWindow(null);
        }
        AnalyticsManager.SendEvent(playAnalyticsButton.category, playAnalyticsButton.action, playAnalyticsButton.label);

    }

    private void PlayStage()
    {
        SceneManager2.instance.Load("Stage");
    }

    /// <summary>
    /// Toggles an item for the next run by enum name. The name is matched against each
    /// BlockManager.Type below Total; if none match, type stays 0 and the switch runs on that
    /// value.
    /// </summary>
    private void UseItem(string itemName)
    {
        int type = 0;
        int num = 0;
        StageItem stageItem = null;
        for (int i = 0; i < (int)BlockManager.Type.Total; ++i)
        {
            if (((BlockManager.Type)i).ToString() == itemName)
            {
                type = i;
                break;
            }
        }
        switch ((BlockManager.Type)type)
        {
            case BlockManager.Type.SameColorRelease:
                // Each case repeats the Normal-mode unlock gate, so a locked item cannot be picked
                // even when called directly.
                if (SaveData.instance.data.stageStars.Count + 1 < UNLOCK_RAINBOW_BLOCK  && WorldManager.worldMode == WorldManager.Mode.Normal)
                {
                    return;
                }
                num = SaveData.instance.data.rainbowPoint;
                stageItem = rainbowBlock;
                break;
            case BlockManager.Type.Slow:
                if (SaveData.instance.data.stageStars.Count + 1 < UNLOCK_SLOW_BLOCK && WorldManager.worldMode == WorldManager.Mode.Normal)
                {
                    return;
                }
                num = SaveData.instance.data.slowPoint;
                stageItem = slowBlock;
                break;
            case BlockManager.Type.Bomb:
                if (SaveData.instance.data.stageStars.Count + 1 < UNLOCK_BOMB_BLOCK  && WorldManager.worldMode == WorldManager.Mode.Normal)
                {
                    return;
                }
                num = SaveData.instance.data.bombPoint;
                stageItem = bombBlock;
                break;
            case BlockManager.Type.CrossRelease:
                if (SaveData.instance.data.stageStars.Count + 1 < UNLOCK_CROSS_BLOCK && WorldManager.worldMode == WorldManager.Mode.Normal)
                {
                    return;
                }
                num = SaveData.instance.data.crossPoint;
                stageItem = crossBlock;
                break;
            case BlockManager.Type.AddTime:
                if (SaveData.instance.data.stageStars.Count + 1 < UNLOCK_MOVE_PLUS && WorldManager.worldMode == WorldManager.Mode.Normal)
                {
                    return;
                }
                if (!MovePlusCheck(movePlus))
                {
                    return;
                }

                num = SaveData.instance.data.movePlus;
                stageItem = movePlus;
                break;
            case BlockManager.Type.AutoReleaseCrossRelease:
                break;
            default:
                break;
        }

        // Types without a matching item slot end here with no change.
        if (stageItem == null) { return; }

        int price = BuyDiamondButton.GetPriceButton(stageItem.buyButton.itemType);

        itemHelpLabel.text = BuyDiamondButton.GetDescriptionTextNonNewLine(stageItem.buyButton.itemType);

        // An item can be toggled if it is owned, affordable after reservations, or already
        // checked, so it can always be unchecked. With 100 diamonds, 30 reserved and price 80, 70
        // < 80, so the buy-check window opens instead.
        if (num > 0 || (SaveData.instance.data.diamondPoint - header.diamondDummy) >= price || stageItem.checkSprite.gameObject.activeSelf)
        {
            // Removed first so the list never holds the item twice. It is re-added when the item
            // becomes checked, or whenever a default item is pending, which forces it on.
            BlockManager.startCreateBlocks.Remove((BlockManager.Type)type);
            if (!stageItem.checkSprite.gameObject.activeSelf || ItemDefaultUseNo != BlockManager.Type.Total)
            {
                stageItem.checkSprite.gameObject.SetActive(true);
                BlockManager.startCreateBlocks.Add((BlockManager.Type)type);
            }
            else
            {
                stageItem.checkSprite.gameObject.SetActive(false);
            }

            // For unowned items the price is reserved in diamondDummy while checked and released
            // when unchecked; Play turns the reservation into a real charge.
            if (num <= 0)
            {
                if (stageItem.checkSprite.gameObject.activeSelf)
                {
                    header.diamondDummy += price;
                }
                else
                {
                    header.diamondDummy -= price;
                }
            }
        }
        else if (buyCheckWindow != null)
        {
            buyCheckWindow.SetCurrencyType(BuyDiamondButton.GetCurrencyType(stageItem.buyButton.itemType));
            buyCheckWindow.messageWindow.openFlag = true;
        }
    }

    /// <summary>
    /// When the map is set to open the next stage by itself, the blocking filter is raised until
    /// SetNextStageReadyWindow lowers it.
    /// </summary>
    private void InitNextStageMotion()
    {
        if (!StageMapManager.autoNextStageOpen)
        {
            return;
        }

        if (!animeFilter.activeSelf)
        {
            animeFilter.SetActive(true);
        }
    }

    /// <summary>
    /// Lowers the filter, checks item unlocks, opens the sale window if flagged, then opens the
    /// ready window; select-stage mode uses the icon's created-stage data.
    /// </summary>
    private void SetNextStageReadyWindow()
    {
        if (animeFilter.activeSelf)
        {
            animeFilter.SetActive(false);
        }

		unlockManager.CheckUnlockItem ();

        if (header.saleWindowOpenFlag)
        {
            header.saleWindow.Open();
        }

        if(WorldManager.worldMode == WorldManager.Mode.SelectStage){
            OpenReadyWindow(null,null,stageIcon.createStageIcon);
        }else{
            OpenReadyWindow(stageIcon);
        }
    }

    private void InitStageStarNum()
    {
        stageStarNum.text = WorldManager.getStageStarsNum().ToString();
    }

    #region ---------- ★制限・なで制限・どんぐり制限 ----------

    public GameObject playLock;

    public MessageWindow playLockWindow;
    public MessageWindow playLockTextWindow;
    public BuyDiamondWindow diamondItemInfoWindow;

    public UILabel unlockTitleLabel;
    public UISprite unlockBackground;
    public GameObject unlockButtonObject;
    public GameObject unlockBuyObject;
    public GameObject unlockDiamondObject;
    public GameObject unlockStarObject;
    public GameObject unlockTimeObject;
    public GameObject unlockStrokeObject;
    public GameObject unlockFacebookObject;

    public UILabel unlockTimeTitleLabel;
    public UILabel unlockTimeLabel;
    public UILabel unlockDiamondTitleLabel;
    public UILabel unlockDiamondLabel;
    public UILabel unlockStarTitleLabel;
    public UILabel unlockStarLabel;
    public UILabel unlockTicketTitleLabel;
    public UILabel unlockTicketLabel;
    public UILabel unlockFacebookTitleLabel;
    public UILabel unlockFacebookLabel;
    public UILabel unlockStrokeTitleLabel;
    public UILabel unlockStrokeLabel;
    public GameObject unlockDiamondSaleAnime;

    public MessageWindow diamondShopWindow;

    public BoxCollider buyLockStageButton;
    public BoxCollider playButtonCollider;
    /// <summary>
    /// Set once the lock timer has been started by this instance, so reopening the ready window
    /// does not restart it.
    /// </summary>
    private bool playLockTimerflg = false;
    private int stageMin = 0;
    private int stageMax = 0;
    private int totalStarNum = 0;
    private int needStarNum = 0;

    /// <summary>
    /// Stroke targets, indexed by the saved unlockStroke count; 31 entries.
    /// </summary>
    private int[] unlockstrokeNum = {
        100,
        500,
        1000,
        5000,
        10000,
        15000,
        30000,
        60000,
        100000,
        150000,
        200000,
        250000,
        300000,
        350000,
        400000,
        450000,
        500000,
        550000,
        600000,
        650000,
        700000,
        750000,
        800000,
        850000,
        900000,
        950000,
        1000000,
        1050000,
        1100000,
        1150000,
        1200000,
    };
    private int unlockStrokeTarget = 0;
    private bool unlockTimeFlag = false;
    private bool unlockFacebookFlag = false;

    [SerializeField]
    private List<GameObject> readyWindowList = new List<GameObject>();

    /// <summary>
    /// Picks the stroke target. Past the table it keeps growing by 50000 per step: unlockStroke 31
    /// gives 1200000 + 50000 * 1 = 1250000. It then lays out the unlock options, showing either the
    /// invite option alone or the diamond, star and stroke rows.
    /// </summary>
    private void InitPlayLock()
    {
        if (SaveData.instance.data.unlockStroke < unlockstrokeNum.Length)
        {
            unlockStrokeTarget = unlockstrokeNum[SaveData.instance.data.unlockStroke];
        }
        else
        {
            unlockStrokeTarget = unlockstrokeNum[unlockstrokeNum.Length - 1] + 50000 * (SaveData.instance.data.unlockStroke - unlockstrokeNum.Length + 1);
        }

        if (unlockFacebookFlag && DiamondShop.FacebookFlag)
        {
            unlockFacebookObject.SetActive(true);
        }
        else
        {
            if (DiamondShop.StageUnlockDiamond)
            {
                // With the diamond option shown, the three rows are spaced at 125, -15 and -155;
                // without it, star and stroke move to 65 and -115.
                unlockDiamondObject.transform.localPosition = new Vector3(0, 125f, 0);
                unlockStarObject.transform.localPosition = new Vector3(0, -15f, 0);
                unlockStrokeObject.transform.localPosition = new Vector3(0, -155f, 0);
            }
            else
            {
                unlockStarObject.transform.localPosition = new Vector3(0, 65f, 0);
                unlockStrokeObject.transform.localPosition = new Vector3(0, -115f, 0);
            }

            unlockFacebookObject.SetActive(false);
            unlockDiamondObject.SetActive(DiamondShop.StageUnlockDiamond);
        }
    }

    /// <summary>
    /// While the lock window is open this rebuilds every label each frame and finishes the unlock
    /// when ready. The collider switch at the end runs every frame either way.
    /// </summary>
    private void UpdatePlayLock()
    {
        if (playLockWindow.openFlag)
        {
            #region --------- 時間 ---------
            float playLockLeftTime = 0f;
            string timeLock = string.Empty;

            if (unlockTimeFlag)
            {
                playLockLeftTime = SaveData.instance.data.playLockTimer;
                if (playLockLeftTime < 0)
                {
                    playLockLeftTime = 0;
                }
                // Seconds become hh:mm:ss: 3725 gives 01:02:05. A negative timer shows as
                // 00:00:00.
                timeLock = ((int)(playLockLeftTime / 60f / 60f) % 60).ToString("00") + ":"
                    + ((int)(playLockLeftTime / 60f) % 60).ToString("00") + ":"
                    + ((int)playLockLeftTime % 60).ToString("00");
            }

            #endregion

            if (MainManager.instance.GetLanguageIsJapanese())
            {
                unlockTitleLabel.text = "ステージをアンロック！";
                unlockTimeTitleLabel.text = "時間でアンロック";
                unlockTimeLabel.text = timeLock;
                unlockDiamondTitleLabel.text = "どんぐりでアンロック";
                unlockDiamondLabel.text = "x" + DiamondShop.StageUnlockDiamondNum;
                unlockStarTitleLabel.text = "ステージ" + stageMin + "～" + stageMax + "の★の数";
                unlockStarLabel.text = totalStarNum + "/" + needStarNum;
                unlockTicketTitleLabel.text = "チケットでアンロック";
                unlockTicketLabel.text = "￥99";
                unlockFacebookTitleLabel.text = "友達招待でアンロック";
                unlockFacebookLabel.text = "友達招待";
                unlockStrokeTitleLabel.text = "お世話でアンロック";
                unlockStrokeLabel.text = CatManager.StrokeNum + "/\n" + unlockStrokeTarget;
            }
            else
            {
                unlockTitleLabel.text = "Stage unlock！";
                unlockTimeTitleLabel.text = "Unlock time";
                unlockTimeLabel.text = timeLock;

                unlockDiamondTitleLabel.text = "Unlock Nuts";
                unlockDiamondLabel.text = "x" + DiamondShop.StageUnlockDiamondNum;

                unlockStarTitleLabel.text = "Unlock stars";
                // The English star title is written twice; this second value is the one shown.
                unlockStarTitleLabel.text = "Stage" + stageMin + "～" + stageMax +" total star";
                unlockStarLabel.text = totalStarNum + "/" + needStarNum;

                unlockTicketTitleLabel.text = "Unlock ticket";
                unlockTicketLabel.text = "＄0.99";

                unlockFacebookTitleLabel.text = "Unlock invitation";
                unlockFacebookLabel.text = "Invitation";

                unlockStrokeTitleLabel.text = "Unlock total times stroked";
                unlockStrokeLabel.text = CatManager.StrokeNum + "/\n" + unlockStrokeTarget;
            }

            // SaveData.playUnlockFlag plus an expired timer finishes the unlock: the sound plays,
            // the lock and its window close, both lock flags clear and the shop windows close.
            if (SaveData.instance.playUnlockFlag
                && SaveData.instance.data.playLockTimer <= 0)
            {
                MainManager.instance.PlaySound(MainManager.SoundType.StageLockOpen);
                if (playLock.gameObject.activeSelf)
                {
                    playLock.gameObject.SetActive(false);
                }
                if (playLockWindow.openFlag)
                {
                    playLockWindow.openFlag = false;
                }

                SaveData.instance.playLockFlag = false;
                SaveData.instance.playUnlockFlag = false;
                diamondItemInfoWindow.Close();
                diamondShopWindow.Close();

            }
            if (unlockDiamondSaleAnime != null)
            {
                unlockDiamondSaleAnime.SetActive(DiamondShop.StageUnlockSale);
            }
        }
        // Exactly one of the two colliders is live: the lock-buy button while locked, the play
        // button otherwise.
        buyLockStageButton.enabled = SaveData.instance.playLockFlag;
        playButtonCollider.enabled = !SaveData.instance.playLockFlag;
    }

    /// <summary>
    /// Each unlock button checks its own condition and, if it holds, passes its unlock type to
    /// SaveData.AddPlayLockStage; otherwise it shows a short message in the text window.
    /// </summary>
    private void StageUnlockStarButton()
    {
        if (totalStarNum >= needStarNum)
        {
            SaveData.instance.AddPlayLockStage(SaveData.PlayUnlockType.Star);
        }
        else
        {
            playLockTextWindow.text = MainManager.instance.GetLanguageIsJapanese() ? "★が足りないよ！" : "Short of star";
            playLockTextWindow.Open();
        }
    }

    private void StageUnlockStrokeButton()
    {
        if (CatManager.StrokeNum >= unlockStrokeTarget)
        {
            SaveData.instance.AddPlayLockStage(SaveData.PlayUnlockType.Stroke);
        }
        else
        {
            playLockTextWindow.text = MainManager.instance.GetLanguageIsJapanese() ? "なで回数が足りないよ！" : "Short of stroke";
            playLockTextWindow.Open();
        }
    }

    private void StageUnlockTimeButton()
    {
        if (SaveData.instance.data.playLockTimer <= 0)
        {
            SaveData.instance.AddPlayLockStage(SaveData.PlayUnlockType.Time);
        }
        else
        {
            playLockTextWindow.text = MainManager.instance.GetLanguageIsJapanese() ? "もう少し待ってね！" : "Please wait";
            playLockTextWindow.Open();
        }
    }

    /// <summary>
    /// Diamonds are deducted before the unlock is recorded. When short, the buy-check window opens,
    /// or the diamond shop if that window is not assigned.
    /// </summary>
    private void StageUnlockDiamondButton()
    {
        if (SaveData.instance.data.diamondPoint >= DiamondShop.StageUnlockDiamondNum)
        {
            SaveData.instance.data.diamondPoint -= DiamondShop.StageUnlockDiamondNum;
            SaveData.instance.AddPlayLockStage(SaveData.PlayUnlockType.Diamond);

        }
        else if (buyCheckWindow != null)
        {
            buyCheckWindow.SetCurrencyType(BuyDiamondButton.CurrencyType.Diamond);
			buyCheckWindow.messageWindow.openFlag = true;
        }
        else
        {
            diamondShopWindow.openFlag = true;
        }
    }

    private void StageUnlockFacebookButton()
    {
        MainManager.instance.facebookInviteManager.OpenFacebookInviteWindowStagePlayLock();
    }


    private void ClosePlayerStage()
    {
        StageModeManager.TryFlag = false;
        StageModeManager.CreateFlag = false;
        StageModeManager.SelectFlag = false;
    }
    #endregion

    private void CountStartFirstLogin()
    {
        // Sets the first-play timer to 60 * 60 * 24 = 86400.
        SaveData.instance.data.firstPlayTimer = 60 * 60 * 24;
    }
}
