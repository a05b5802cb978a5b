/*
 * Drives the scrolling stage map. On Start it picks which backgrounds and stage-icon groups to
 * show from the current stage number, caps how far the player may scroll by the number of starred
 * stages, then runs its init steps in a fixed order. Two layouts coexist, chosen by whether
 * stageIconParentList has entries: a paged one that builds icon groups lazily in Update as the
 * camera changes page, and a flat one that clones every group up front. The static CurrentMode
 * selects a StageMap row. The static autoNextStageOpen flag triggers a one-shot unlock animation,
 * and Facebook callbacks put the player's and friends' pictures on the icon matching their score.
 */
using Cross;
using System.Collections.Generic;
using UnityEngine;
using Cross.Android.Analytics;

public class StageMapManager : MonoBehaviour
{
    public enum Mode
    {
        Normal = 0,
        Difficult = 1
    }

    /// <summary>
    /// Per-mode map settings. The field initializers are overwritten by the constructor, so every
    /// value comes from the rows in StageMapList.
    /// </summary>
    public class StageMap
    {
        public Mode mode;
        public string bgName;

        public int mapMax = 4;   // ステージ画像数
        public int frameMax = 8; // マップ毎画像ファイル数
        public int stageMax = 50;// マップ毎ステージ数
        public int imageMax = 50;// マップ毎ステージ画像数

        public StageMap(Mode mode, string bgName, int mapMax, int frameMax, int stageMax, int imageMax)
        {
            this.mode = mode;

            this.bgName = bgName;

            this.mapMax = mapMax;
            this.frameMax = frameMax;
            this.stageMax = stageMax;
            this.imageMax = imageMax;
        }
    }

    /// <summary>
    /// Indexed by (int)Mode, so row order must follow the enum values: Normal is 0 and Difficult is
    /// 1.
    /// </summary>
    public static readonly List<StageMap> StageMapList = new List<StageMap>()
    {
        //                           モード,     背景画像名, マップ数, 背景数, マップ毎ステージ数, マップ毎ステージ画像数
        new StageMap(Mode.Normal,    "map_",   1, 8, 1000, 1000),
        new StageMap(Mode.Difficult, "bg_d_",  2, 8,  100,  100),
    };
    /// <summary>
    /// Returns null instead of throwing when CurrentMode has no row, for example a Mode value of 2
    /// with two rows.
    /// </summary>
    public static StageMap CurrentStageMap
    {
        get
        {
            if (null == StageMapList || 0 >= StageMapList.Count || StageMapList.Count <= (int)CurrentMode)
            {
                return null;
            }

            return StageMapList[(int)CurrentMode];
        }
    }
    public static Mode CurrentMode = Mode.Normal;

    public static StageSelectManager stageSelectManager;

    public List<StageSelectMapBg> stageSelectMapBgList = new List<StageSelectMapBg>();

    public TouchMove touchMove;    // マップ移動管理用
    public UIPanel oldDraggablePanel;
    public GameObject oldDragUpper;

    public StageIconManager stageIconManager;

    public List<StageIconPack> stageIconPrefabList = new List<StageIconPack>();

    public ParticleSystem stageParticle;

    public CatManager catIcon;

    public int mapNo;
    /// <summary>
    /// Number of map pages. It is set in Start only in SelectStage mode and otherwise keeps its
    /// serialized value. It sizes stageIconCreatedArray and bounds the page indices in Update.
    /// </summary>
    public int mapNum;

    public UICamera bgCamera;
    public UIDraggableCamera draggableCamera;
    public int curBgIndex;    //現在表示している2D背景の番号
    public int curBgIndexOld; //前回表示した2D背景の番号

    public StageIconCreater stageIconCreaterBase;
    /// <summary>
    /// One flag per page, indexed by page number, marking icon groups already instantiated so each
    /// group is built once. It is allocated only in the paged layout.
    /// </summary>
    public bool[] stageIconCreatedArray;
    public int curid;

    [SerializeField]
    private List<UISprite> fingerList = new List<UISprite>();

    /// <summary>
    /// A non-empty list selects the paged layout. It must already hold at least mapNum slots
    /// because pages are stored by index, and a null slot means the group is not built yet.
    /// </summary>
    public List<GameObject> stageIconParentList = new List<GameObject>();
    private const float CloudOffsetY = -10;
    /// <summary>
    /// Stages per map page. Most page math uses 25; 21 is used for the starting page outside Normal
    /// mode and for the SelectStage page count.
    /// </summary>
    private const int NormalStageNum = 25;
    private const int DifficultStageNum = 21;

    public UISprite underSprite;
    public UISprite cloudSprite;

    [SerializeField]
    private bool difficult;

    /// <summary>
    /// Shared scratch position. InitTouchMovePos leaves the camera target here, and InitCatIcon
    /// later overwrites it.
    /// </summary>
    private Vector3 pos;
    private List<StageIcon> oldStageIconList = new List<StageIcon>();
    private const float CopyOffsetY = 560;
    private const float UpperOffsetY = 200;

    public int limitStageNo;

    private float catScale;

    private int facebookIconLimit = 100;
    /// <summary>
    /// The friend list is kept from GetFriendResult so that GetPictureResult, called once per
    /// picture, can match a returned id back to that friend's score.
    /// </summary>
    private Cross.FacebookResult friendResult;

	// Use this for initialization
	void Start ()
    {
        mapNo = WorldManager.GetWorldNumber() + 1;

        // Page of the current stage; for example, stage 60 in Normal gives 59 / 25 = 2. Both
        // background indices start on this page, so the first Update compares the camera's page
        // against it.
        int currentMapNo = (WorldManager.GetStageNumber() - 1) / (WorldManager.worldMode == WorldManager.Mode.Normal ? NormalStageNum : DifficultStageNum);
        curBgIndex = currentMapNo;
        curBgIndexOld = currentMapNo;

        bool dummyMapFlag = false;
        if (WorldManager.Mode.SelectStage == WorldManager.worldMode)
        {
            int maxStarStageNo = SaveData.instance.oRMAccess.GetStarStageCreateMaxNo();
            // Ceiling division. For example, 43 starred stages give 43 / 21 = 2 with remainder 1,
            // so 3 pages.
            mapNum = (maxStarStageNo % DifficultStageNum > 0) ? maxStarStageNo / DifficultStageNum + 1 : maxStarStageNo / DifficultStageNum;
        }

        if (0 != stageIconParentList.Count)
        {
            // 表示する背景を設定する
            int backNo = (WorldManager.GetStageNumber() - 1) / NormalStageNum;

            // The loop runs backNo + slot count - mapNum times when that is positive, pulling
            // backNo down to mapNum - slot count so the fixed background slots never pass the last
            // page. For example, backNo 5 with 4 slots and mapNum 8 steps down once to 4.
            for (int i = 0, max = backNo + stageSelectMapBgList.Count - mapNum; i < max; ++i)
            {
                --backNo;
                dummyMapFlag = true;
            }

            // When no pull-down happened, a start page of 3 or more is lowered by one, so the
            // first slot shows the page below the current one.
            if (false == dummyMapFlag && 3 <= backNo)
            {
                --backNo;
            }

            for (int i = 0, max = stageSelectMapBgList.Count; i < max; ++i)
            {
                if (null == stageSelectMapBgList[i])
                {
                    continue;
                }

                stageSelectMapBgList[i].bgNo = backNo + i;
                stageSelectMapBgList[i].bgName = CurrentStageMap.bgName;

                Vector3 mapPos = stageSelectMapBgList[i].transform.localPosition;
                // Slots are 800 units apart and their y stays in step with bgNo; for example, slot
                // 1 with backNo 4 sits at 4000.
                mapPos.y = (i + backNo) * 800;
                stageSelectMapBgList[i].transform.localPosition = mapPos;
                stageSelectMapBgList[i].SetSprite();
            }
        }
        else
        {
            // Flat layout: clones the first background once per page in 800-unit steps, numbering
            // the clones from the current page.
            float offsetY = 800;
            for (int i = 0, max = mapNum; i < max; ++i)
            {
                StageSelectMapBg bg = GameObject.Instantiate(stageSelectMapBgList[0]);
                bg.transform.parent = stageSelectMapBgList[0].transform.parent;
                bg.transform.localScale = stageSelectMapBgList[0].transform.localScale;
                Vector3 pos = stageSelectMapBgList[0].transform.localPosition;
                pos.y = i * offsetY;
                bg.transform.localPosition = pos;
                bg.bgNo = currentMapNo + i;
                bg.bgName = CurrentStageMap.bgName;
            }
        }

        // Highest page the player may scroll to: one past the fully starred pages, capped near the
        // last page of StageData.stageTotal. With 510 total stages the cap is 511 / 25 - 1 = 19,
        // plus 0 because 510 % 25 is 10. With 500 total stages it is 19 + 1 = 20.
        limitStageNo = SaveData.instance.data.stageStars.Count / NormalStageNum + 1;

        if (limitStageNo >= (StageData.stageTotal + 1) / NormalStageNum)
        {
            limitStageNo = (StageData.stageTotal + 1) / NormalStageNum - 1;

            limitStageNo += ((StageData.stageTotal % NormalStageNum) > 0) ? 0 : 1;
        }

        if (cloudSprite)
        {
            // The cloud sits half a page above the base of the limit page, shifted by
            // CloudOffsetY.
            cloudSprite.transform.localPosition = new Vector3(0, limitStageNo * 800 + 400 + CloudOffsetY, 0);
        }

        // Order matters here. InitTouchMovePos needs the icons built by InitStageIcon, and
        // InitCatIcon places the cat next to the targetStageIcon that InitTouchMovePos chooses.
        InitStageIcon();

        InitTouchMovePos();

        InitNextStageMotion();

        InitCatIcon();

        SetFacebookIcon();
	}

	// Update is called once per frame
	void Update ()
    {
        // The previous page is saved before recomputing, so movement is seen as a change between
        // frames. A jump of several pages in one frame is handled like a one-page move.
        curBgIndexOld = curBgIndex; // 前回の背景IndexをCopy

        // Truncating division gives the page: a camera y of 1700 gives page 2, and any y from -799
        // to 799 gives page 0.
        float offsetY = 800;

        //2D背景が何番目の位置にいるか計算、lastBgIndexと異なっているか確認
        curBgIndex = (int)(bgCamera.transform.localPosition.y / offsetY);

        if (0 != stageIconParentList.Count)
        {
            if (curBgIndex >= limitStageNo)
            {
                curBgIndex = limitStageNo;
            }

            int lastBgNo = stageSelectMapBgList.Count - 1;

            // Paging runs only while both the new and the old page are below mapNum - 3. Above
            // that, the slots and groups stay as they are.
            if (0 <= curBgIndex && curBgIndex < mapNum - 3 && curBgIndexOld < (mapNum - 3))   // 必要枚数のSpriteを常に表示し続けるため
            {
                // Moving up renumbers the slots from the new page and builds the groups one and
                // two pages above if they are missing. It then hides the old page's group and
                // shows the group two pages up.
                if (curBgIndex > curBgIndexOld) //上に移動したとき
                {
                    for (int i = 0, max = stageSelectMapBgList.Count; i < max; ++i)
                    {
                        if (null == stageSelectMapBgList[i])
                        {
                            continue;
                        }

                        stageSelectMapBgList[i].bgNo = curBgIndex + i;
                        stageSelectMapBgList[i].bgName = CurrentStageMap.bgName;

                        Vector3 pos = stageSelectMapBgList[i].transform.localPosition;
                        pos.y = (i + curBgIndex) * 800;
                        stageSelectMapBgList[i].transform.localPosition = pos;
                        stageSelectMapBgList[i].SetSprite();
                    }

                    for (int i = 0, max = 2; i < max; ++i)
                    {
                        int activeNo = curBgIndex + 1 + i;
                        if (activeNo > mapNum)
                        {
                            continue;
                        }

                        if (!stageIconCreatedArray[activeNo])
                        {
                            StageIconCreater creater = GameObject.Instantiate(stageIconCreaterBase);

                            StageIconPrefabLoad(activeNo + 1);

                            creater.stageIconPack = stageIconPrefabList[activeNo];
                            creater.transform.parent = stageIconManager.transform;
                            creater.transform.localScale = Vector3.one;
                            // Groups are spaced 800 × 5/3 ≈ 1333.3 units apart in the icon
                            // manager's local space, while backgrounds are 800 apart.
                            creater.transform.localPosition = Vector3.up * 800 * (5f / 3f) * activeNo;
                            creater.gameObject.SetActive(true);

                            stageIconParentList[activeNo] = creater.gameObject;

                            stageIconCreatedArray[activeNo] = true;
                        }
                    }

                    if (stageIconParentList[curBgIndexOld])
                    {
                        stageIconParentList[curBgIndexOld].SetActive(false);
                    }
                    if (((curBgIndex + 2) < mapNum) && stageIconParentList[curBgIndex + 2])
                    {
                        stageIconParentList[curBgIndex + 2].SetActive(true);
                    }
                }
                else if (curBgIndex < curBgIndexOld)   //下に移動したとき
                {
                    // Moving down mirrors the upward case. It builds the current page's group and
                    // the one below it with backFlag set, hides the group two above the old page
                    // and shows the current page's group.
                    for (int i = 0, max = stageSelectMapBgList.Count; i < max; ++i)
                    {
                        if (null == stageSelectMapBgList[i])
                        {
                            continue;
                        }

                        stageSelectMapBgList[i].bgNo = curBgIndex + i;
                        stageSelectMapBgList[i].bgName = CurrentStageMap.bgName;

                        Vector3 pos = stageSelectMapBgList[i].transform.localPosition;
                        pos.y = (i + curBgIndex) * 800;
                        stageSelectMapBgList[i].transform.localPosition = pos;
                        stageSelectMapBgList[i].SetSprite();
                    }
                    for (int i = 0, max = 2; i < max; ++i)
                    {
                        // Page 0 has no page below it, so the negative index is skipped there.
                        int activeNo = curBgIndex - i;

                        if (0 > activeNo)
                        {
                            continue;
                        }

                        if (!stageIconCreatedArray[activeNo])
                        {
                            StageIconCreater creater = GameObject.Instantiate(stageIconCreaterBase);

                            StageIconPrefabLoad(activeNo + 1);

                            creater.stageIconPack = stageIconPrefabList[activeNo];
                            creater.transform.parent = stageIconManager.transform;
                            creater.transform.localScale = Vector3.one;
                            creater.transform.localPosition = Vector3.up * 800 * (5f / 3f) * activeNo;
                            creater.gameObject.SetActive(true);
                            creater.backFlag = true;

                            stageIconParentList[activeNo] = creater.gameObject;

                            stageIconCreatedArray[activeNo] = true;
                        }
                    }

                    if ((curBgIndexOld + 2) < mapNum && stageIconParentList[curBgIndexOld + 2])
                    {
                        stageIconParentList[curBgIndexOld + 2].SetActive(false);
                    }
                    if (0 <= curBgIndex && stageIconParentList[curBgIndex])
                    {
                        stageIconParentList[curBgIndex].SetActive(true);
                    }
                }
            }

            // Whatever the paging did, groups past limitStageNo are hidden. A background slot
            // shows only while bgNo - 1 < limitStageNo, so with a limit of 4, slots up to bgNo 4
            // stay visible.
            for (int i = 0, max = stageIconParentList.Count; i < max; ++i)
            {
                if (null == stageIconParentList[i]) { continue; }
                if (i > limitStageNo)
                {
                    stageIconParentList[i].SetActive(false);
                }
            }

            for (int i = 0, max = stageSelectMapBgList.Count; i < max; ++i)
            {
                if (null == stageSelectMapBgList[i]) { continue; }

                stageSelectMapBgList[i].gameObject.SetActive(stageSelectMapBgList[i].bgNo - 1 < limitStageNo);
            }
        }
	}

    /// <summary>
    /// stageNo is 1-based, and page prefabs cycle through four resources: pages 1 to 4 load Stage1
    /// to Stage4, and page 5 loads Stage1 again. startStageNo is written on the loaded prefab's
    /// component before the caller clones it, so the clone starts at (stageNo - 1) × 25; page 3,
    /// for example, starts at 50.
    /// </summary>
    void StageIconPrefabLoad(int stageNo)
    {
        if (!stageIconCreatedArray[stageNo - 1])
        {
            GameObject stageIcon = (GameObject)Resources.Load("Stage" + ((stageNo % 4 != 0) ? stageNo % 4 : 4));
            StageIconPack pack = stageIcon.GetComponent<StageIconPack>();
            pack.startStageNo = (stageNo - 1) * NormalStageNum;
            stageIconPrefabList[stageNo - 1] = pack;
        }
    }

    /// <summary>
    /// Builds icon groups for the layout chosen by stageIconParentList, then shows only the finger
    /// whose index equals the number of starred stages.
    /// </summary>
    void InitStageIcon()
    {
        int startStageNo = CurrentStageMap.stageMax * WorldManager.GetWorldNumber();
        int imageNo = 0;

        if (0 == stageIconParentList.Count)
        {
            int stageMax = CurrentStageMap.stageMax;
            int stageParentNum = stageMax / stageIconPrefabList[0].stageIconList.Count;
            if (0 != stageMax % stageIconPrefabList[0].stageIconList.Count)
            {
                ++stageParentNum;
            }

            for (int i = 0, max = mapNum; i < max; ++i)
            {
                StageIconPack clone = GameObject.Instantiate(stageIconPrefabList[0]);

                // A clone built while imageNo is still 0 loses its first two icons, and numbering
                // then continues across clones. With 25 icons per template, the first clone covers
                // 23 stages and the second starts at 23.
                if (0 == imageNo)
                {
                    GameObject.Destroy(clone.stageIconList[0].gameObject);
                    clone.stageIconList.RemoveAt(0);

                    GameObject.Destroy(clone.stageIconList[0].gameObject);
                    clone.stageIconList.RemoveAt(0);
                }

                clone.transform.parent = stageIconManager.transform;

                Vector3 pos = clone.transform.localPosition;
                // Divided by the manager's x scale so each clone lands 800 scaled units above the
                // one before it.
                pos.y = (i * 800 / stageIconManager.transform.localScale.x);
                pos.x = 0;
                clone.transform.localPosition = pos;

                clone.transform.localScale = Vector3.one;
                clone.startStageNo = imageNo;
                clone.Init();

                imageNo += clone.stageIconList.Count;
            }

            stageIconPrefabList[0].gameObject.SetActive(false);
        }
        else
        {
            // Paged layout: groups are built from the current stage's page, pulled down the same
            // way as backNo in Start and capped at the last full page, one page per background
            // slot.
            stageIconCreatedArray = new bool[mapNum];

            int mapIndex = (WorldManager.GetStageNumber() - 1) / NormalStageNum;

            for (int i = 0, max = mapIndex + stageSelectMapBgList.Count - mapNum; i < max; ++i)
            {
                --mapIndex;
            }
            if (mapIndex >= StageData.stageTotal / NormalStageNum)
            {
                mapIndex = StageData.stageTotal / NormalStageNum - 1;
            }

            for (int i = 0, max = stageSelectMapBgList.Count; i < max; ++i)
            {
                // An index outside 0..mapNum-1 is skipped without advancing, so a negative start
                // builds no group at all.
                if (mapIndex <= -1 || mapIndex >= mapNum)
                {
                    continue;
                }

                StageIconPrefabLoad(mapIndex + 1);

                StageIconPack clone = GameObject.Instantiate(stageIconPrefabList[mapIndex]);
                clone.transform.parent = stageIconManager.transform;
                clone.transform.localScale = Vector3.one;
                clone.transform.localPosition = Vector3.up * 800 * (5f / 3f) * mapIndex;
                clone.stageMapManager = this;
                clone.Init();

                stageIconParentList[mapIndex] = clone.gameObject;
                stageIconParentList[mapIndex].gameObject.SetActive(true);
                stageIconCreatedArray[mapIndex] = true;

                ++mapIndex;
            }
        }

        for (int i = 0, max = fingerList.Count; i < max; ++i)
        {
            if (null == fingerList[i]) { continue; }
            fingerList[i].gameObject.SetActive(SaveData.instance.data.stageStars.Count == i);
        }
    }

    /// <summary>
    /// Single-page layout: clones every template icon of stageIconManager once per block, each
    /// block 560 units higher. Stages are numbered from this world's first stage, and numbers past
    /// the total are skipped. A limit of 50 with 10 templates gives (50 - 1) / 10 + 1 = 5 blocks.
    /// The templates are then hidden, and the manager's list is replaced by the clones.
    /// </summary>
    private void OldInitStageIcon()
    {
        int startStageNo = CurrentStageMap.stageMax * WorldManager.GetWorldNumber();
        // The image number cycles through frameMax frames, one per imageMax stages, starting at 1.
        // For example, startStageNo 2000 with imageMax 1000 and frameMax 8 gives 2 % 8 + 1 = 3.
        int startImageNo = (startStageNo / CurrentStageMap.imageMax % CurrentStageMap.frameMax) + 1;
        int imageNo = startImageNo;

        StageIcon copyStageIcon = null;
        oldStageIconList.Clear();

        int totalStage = WorldManager.GetStageTotal();
        int limit = (totalStage <= CurrentStageMap.stageMax) ? totalStage : CurrentStageMap.stageMax;
        int num = 0;
        for (int i = 0, max = (limit - 1) / stageIconManager.stageIconList.Count + 1; i < max; ++i)
        {
            for (int j = 0, maxj = stageIconManager.stageIconList.Count; j < maxj; ++j)
            {
                if (null == stageIconManager.stageIconList[j])
                {
                    continue;
                }

                num = j + 1 + startStageNo + i * stageIconManager.stageIconList.Count;

                if (num > totalStage)
                {
                    continue;
                }

                copyStageIcon = GameObject.Instantiate(stageIconManager.stageIconList[j]);
                copyStageIcon.transform.parent = stageIconManager.stageIconList[j].transform.parent;
                copyStageIcon.transform.localScale = stageIconManager.stageIconList[j].transform.localScale;
                copyStageIcon.transform.localPosition = stageIconManager.stageIconList[j].transform.localPosition + (Vector3.up * i * CopyOffsetY);

                copyStageIcon.stageIndex = num;
                copyStageIcon.name = copyStageIcon.stageIndex.ToString();
                copyStageIcon.imageIndex = imageNo;
                copyStageIcon.stageSelectManager = stageSelectManager;
                copyStageIcon.Init();

                oldStageIconList.Add(copyStageIcon);
            }
        }

        // The drag limit object is placed 200 units above the last clone's y, which needs at least
        // one clone to exist.
        oldDragUpper.transform.localPosition = new Vector3(0, oldStageIconList[oldStageIconList.Count - 1].transform.localPosition.y + UpperOffsetY, 0);

        for (int p = 0, max = stageIconManager.stageIconList.Count; p < max; ++p)
        {
            if (null == stageIconManager.stageIconList[p])
            {
                continue;
            }

            stageIconManager.stageIconList[p].gameObject.SetActive(false);
        }
        stageIconManager.stageIconList.Clear();

        stageIconManager.stageIconList.AddRange(oldStageIconList);
    }

    /// <summary>
    /// Chooses the current stage's icon as the map's focus and moves the touch camera to it,
    /// clamped to the scrollable range.
    /// </summary>
    void InitTouchMovePos()
    {
        stageSelectManager.targetStageIcon = null;

        int stageNum = WorldManager.GetStageNumber();

        // When every stage is starred and the stage number has passed the total in the final
        // world, focus steps back one stage.
        if (WorldManager.GetStageTotal() == WorldManager.GetStageStarsCount() &&
            WorldManager.GetStageTotal() < stageNum &&
            WorldManager.GetWorldNumber() == (WorldManager.GetStageTotal() - 1) / CurrentStageMap.stageMax)
        {
            stageNum--;
        }

        // The paged list is indexed directly by stage number minus one, while the flat list is
        // searched by stageIndex. The first icon is the fallback in both cases.
        if (0 != stageIconParentList.Count)
        {
            stageSelectManager.targetStageIcon = stageIconManager.stageIconList[stageNum - 1];
        }
        else
        {
            for (int i = 0, max = stageIconManager.stageIconList.Count; i < max; ++i)
            {
                if (stageIconManager.stageIconList[i].stageIndex == stageNum)
                {
                    stageSelectManager.targetStageIcon = stageIconManager.stageIconList[i];
                    break;
                }
            }
        }

        if (null == stageSelectManager.targetStageIcon)
        {
            stageSelectManager.targetStageIcon = stageIconManager.stageIconList[0];
        }

        if (stageSelectManager.targetStageIcon)
        {
            pos = stageSelectManager.targetStageIcon.transform.localPosition;
            // Adding the group's y turns the icon position into the manager's space, and scaling
            // by the manager's x scale then gives camera units.
            pos.y += stageSelectManager.targetStageIcon.transform.parent.transform.localPosition.y;
        }
        pos.x = 0;

        pos *= stageIconManager.transform.localScale.x;

        float underPosY = 0;
        if (0 != stageIconParentList.Count)
        {
            if (underSprite)
            {
                underPosY = -underSprite.height;
            }
            // Paged bounds run from minus the under sprite's height (or 0) up to the limit page
            // plus the cloud's height. Flat bounds run from 0 to the last page's base, (mapNum -
            // 1) × 800.
            if (pos.y < underPosY)
            {
                pos.y = underPosY;
            }
            if (cloudSprite && pos.y > limitStageNo * 800 + cloudSprite.height + CloudOffsetY)
            {
                pos.y = limitStageNo * 800 + cloudSprite.height + CloudOffsetY;
            }
        }
        else
        {
            if (pos.y < 0)
            {
                pos.y = 0;
            }

            if (pos.y > (mapNum - 1) * 800)
            {
                pos.y = (mapNum - 1) * 800;
            }
        }

        if (null != touchMove)
        {
            touchMove.camera.transform.localPosition = pos;

            AnalyticsManager.SendScreenView("StageMap" + mapNo);
        }

        // イベント用
        if (null != oldDraggablePanel)
        {
            pos.x = 0;
            // The two checks together pin y to underPosY, and that y is negated into the clip
            // region's y.
            if (pos.y < underPosY)
            {
                pos.y = underPosY;
            }
            if (pos.y > underPosY)
            {
                pos.y = underPosY;
            }
            oldDraggablePanel.gameObject.transform.localPosition = pos;

            Vector4 clip = oldDraggablePanel.baseClipRegion;
            clip.y = -pos.y;
            oldDraggablePanel.baseClipRegion = clip;
            AnalyticsManager.SendScreenView("EventMap");
        }
        
    }


    /// <summary>
    /// Runs once per SetNextStageMotion call because the flag is cleared before animating. The
    /// current stage's lock is shown and its sprite hidden. The lock then spins 720 degrees over 1
    /// s after a 0.5 s delay while shrinking to zero over 1.5 s. When the spin ends, iTween calls
    /// PlayStageParticle on this object by name.
    /// </summary>
    private void InitNextStageMotion()
    {
        if (false == autoNextStageOpen)
        {
            return;
        }
        autoNextStageOpen = false;

        int num = WorldManager.GetStageNumber();

        // The icon index wraps by stageMax; for example, stage 1001 with a stageMax of 1000 uses
        // index 0.
        StageIcon si = stageIconManager.stageIconList[(num - 1) % CurrentStageMap.stageMax];

        if (false == si.lockIcon.gameObject.activeSelf)
        {
            si.lockIcon.gameObject.SetActive(true);
        }
        if (si.sprite.gameObject.activeSelf)
        {
            si.sprite.gameObject.SetActive(false);
        }

        iTween.RotateTo(si.lockIcon.gameObject, iTween.Hash("z", 720, "time", 1.0f, "delay", 0.5f, "oncomplete", "PlayStageParticle", "oncompletetarget", gameObject));
        iTween.ScaleTo(si.lockIcon.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 1.5f, "delay", 0.5f));
    }

    /// <summary>
    /// Called by name from iTween, so renaming it breaks the unlock sequence. The particle is
    /// placed on the icon in camera units at z -100. The sprite's scale is then saved, zeroed and
    /// bounced back over 1.5 s, after which SetNextStageReadyWindow is called on
    /// stageSelectManager's object.
    /// </summary>
    void PlayStageParticle()
    {
        int num = WorldManager.GetStageNumber();

        StageIcon si = stageIconManager.stageIconList[(num - 1) % CurrentStageMap.stageMax];
        Vector3 vec = si.transform.localPosition;
        vec.x *= stageIconManager.transform.localScale.x;
        vec.y *= stageIconManager.transform.localScale.y;
        vec.z = -100;
        stageParticle.transform.localPosition = vec;
        stageParticle.Play();

        MainManager.instance.PlaySound(MainManager.SoundType.StageOpen);

        if (false == si.sprite.gameObject.activeSelf)
        {
            si.sprite.gameObject.SetActive(true);
        }
        Vector3 scale = si.sprite.transform.localScale;
        si.sprite.transform.localScale = Vector3.zero;

        stageSelectManager.stageIcon = stageIconManager.stageIconList[(num - 1) % CurrentStageMap.stageMax];
        iTween.ScaleTo(si.sprite.gameObject, iTween.Hash("x", scale.x, "y", scale.y, "z", scale.z, "time", 1.5f, "oncomplete", "SetNextStageReadyWindow", "oncompletetarget", stageSelectManager.gameObject, "easetype", iTween.EaseType.easeOutBounce));
    }

    /// <summary>
    /// Static, so it can be set before this manager exists; InitNextStageMotion reads it and clears
    /// it.
    /// </summary>
    static public bool autoNextStageOpen = false;
    static public void SetNextStageMotion()
    {
        autoNextStageOpen = true;
    }

    /// <summary>
    /// Needs stageSelectManager.targetStageIcon from InitTouchMovePos. The cat stays hidden until
    /// some stage has stars, then is dropped near the target icon.
    /// </summary>
    void InitCatIcon()
    {
        if (null == catIcon)
        {
            return;
        }

        if (0 >= SaveData.instance.data.stageStars.Count)    // 猫の配置前は猫を表示しない
        {
            catIcon.gameObject.SetActive(false);
            return;
        }

        catIcon.ChangeCatCage();

        catScale = catIcon.catSprite.width * stageIconManager.transform.localScale.x;

        float randomScale = catScale * 3;

        pos = stageSelectManager.targetStageIcon.transform.localPosition;
        // Random.value lies in 0..1, so each axis offset falls between -randomScale and
        // -randomScale / 2, always left of and below the icon. For example, catScale 20 gives 60,
        // so the offset is -60 to -30.
        pos.x += randomScale * 0.5f * Random.value - randomScale;
        pos.y += randomScale * 0.5f * Random.value - randomScale;
        pos.z = catIcon.transform.localPosition.z;

        catIcon.transform.localPosition = pos;

        if (underSprite)
        {
            // Wall values come from the first background sprite: half its width, and its height
            // across all pages less 400, each divided by the manager's scale. The last value
            // subtracts another 400 plus the under sprite's height, or 800 in total when there is
            // no under sprite.
            catIcon.InitWall((stageSelectMapBgList[0].sprite.width * 0.5f) / stageIconManager.transform.localScale.x, ((stageSelectMapBgList[0].sprite.height * mapNum) - 400) / stageIconManager.transform.localScale.y, 0.0f,
                ((stageSelectMapBgList[0].sprite.height * mapNum) - 400 - (400 + underSprite.height)) / stageIconManager.transform.localScale.y);
        }
        else
        {
            catIcon.InitWall((stageSelectMapBgList[0].sprite.width * 0.5f) / stageIconManager.transform.localScale.x, ((stageSelectMapBgList[0].sprite.height * mapNum) - 400) / stageIconManager.transform.localScale.y, 0.0f,
                ((stageSelectMapBgList[0].sprite.height * mapNum) - 800) / stageIconManager.transform.localScale.y);
        }
        catIcon.CheckCollisionWall();
    }

    /// <summary>
    /// The target is moved one cat width back toward the cat's side, so the cat stops beside the
    /// point instead of on it. catScale stays 0 until InitCatIcon has run past its early returns.
    /// </summary>
    public void MoveCatIconPoint(Vector3 pos)
    {
        if (null == catIcon)
        {
            return;
        }

        if (pos.x > catIcon.transform.localPosition.x)
        {
            pos.x -= catScale;
        }
        else
        {
            pos.x += catScale;
        }

        catIcon.SetTouchVelocity(pos, false);
    }

    #region Facebook

    /// <summary>
    /// Runs only in Normal mode, with the Facebook flag on, a logged-in user and built icons. It
    /// posts the starred-stage count as the score, then fetches the player's picture. GetMe then
    /// chains GetFriend, GetFriendResult and GetPictureResult.
    /// </summary>
    private void SetFacebookIcon()
    {
        if (!DiamondShop.FacebookFlag || WorldManager.Mode.Normal != WorldManager.worldMode || !FB.IsLoggedIn || null == stageIconManager.stageIconList || 0 >= stageIconManager.stageIconList.Count)
        {
            return;
        }

        FacebookManager.PostScore(SaveData.instance.data.stageStars.Count, null);

        FacebookManager.GetPicture(FacebookManager.Fields.me.ToString(), FacebookManager.PictureType.normal, GetMe);
    }

    void GetMe(string id, FBResult p)
    {
        // A full clear is shown on the last stage. The picture is set only when the score falls in
        // this world's range of iconNum stages: 1000 icons in world 0 accept 0 to 999, so a score
        // of 37 maps to icon 37.
        int num = SaveData.instance.data.stageStars.Count;

        if (num == StageData.stageTotal)
        {
            num = StageData.stageTotal - 1;
        }

        int iconNum = stageIconManager.stageIconList.Count;
        int iconIndex = (0 != iconNum) ? num % iconNum : 0;
        if (iconIndex < iconNum && null != stageIconManager.stageIconList[iconIndex] && !p.Texture.isBogus() && StageData.worldNumber * iconNum <= num && num < (StageData.worldNumber + 1) * iconNum)
        {
            stageIconManager.stageIconList[iconIndex].SetFriendIcon(p.Texture);
        }

        GetFriend();
    }

    void GetFriend()
    {
        FacebookManager.GetFriends(facebookIconLimit, GetFriendResult, new FacebookManager.Fields[] { FacebookManager.Fields.score });
    }

    void GetFriendResult(FBResult fbr)
    {
        if (null == fbr)
        {
            return;
        }

        // Entries without a user and the player's own id are left out of the picture request.
        friendResult = FBResultCustom.Deserialize(fbr);

        if (null == friendResult || null == friendResult.data || 0 >= friendResult.data.Length)
        {
            return;
        }

        List<string> idlist = new List<string>();

        for (int i = 0, max = friendResult.data.Length; i < max; ++i)
        {
            if (null == friendResult.data[i].user || friendResult.data[i].user.id == FB.UserId)
            {
                continue;
            }

            idlist.Add(friendResult.data[i].user.id);
        }

        FacebookManager.GetPicture(FacebookManager.PictureType.normal, GetPictureResult, idlist.ToArray());
    }

    /// <summary>
    /// Called per returned picture with its user id. The first friend with that id gets the picture
    /// on the icon for their score, using the same clamp and range test as GetMe.
    /// </summary>
    void GetPictureResult(string id, FBResult p)
    {
        if (null == friendResult || null == friendResult.data || 0 >= friendResult.data.Length)
        {
            return;
        }

        for (int i = 0, max = friendResult.data.Length; i < max; ++i)
        {
            Debug.Log(friendResult.data[i].first_name);

            if (null != friendResult.data[i].user && friendResult.data[i].user.id == id)
            {
                int num = friendResult.data[i].score;

                if (num == StageData.stageTotal)
                {
                    num = StageData.stageTotal - 1;
                }

                int iconNum = stageIconManager.stageIconList.Count;
                int iconIndex = (0 != iconNum) ? num % iconNum : 0;
                if (iconIndex < iconNum && null != stageIconManager.stageIconList[iconIndex] && !p.Texture.isBogus() && StageData.worldNumber * iconNum <= num && num < (StageData.worldNumber + 1) * iconNum)
                {
                    stageIconManager.stageIconList[iconIndex].SetFriendIcon(p.Texture);
                }
              
                break;
            }
        }
    }

    #endregion
}
