/*
 * Shows leaderboards fetched from a ranking web service and uploads the player's own scores to it.
 * LoadRanking picks a tab through its flags, drops cached lists older than ten minutes, resets the
 * scroll panel and calls LoadWebData or LoadWebDataStar. These either reuse a list held in a
 * static slot or start a JSON request whose callback stores the answer in the slot chosen by the
 * same flags and by WorldManager.worldMode. SetRankingData then fills the self-rank, score and
 * title labels and builds up to 20 pooled rows, which Update recycles through Switch while the
 * panel scrolls. The static slots outlive the scene, so reopening the ranking reuses them until
 * the reload time passes.
 */
using ObveZa.MonoBehaviour.WWW.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

public class RankingManager : MonoBehaviour
{
	/// <summary>
	/// JSON shape shared by most ranking requests; JsonOperation.GetJson fills it, and both
	/// SetRankList and SetRankListFromRankListEvent store it in a static slot.
	/// </summary>
	[Serializable]
	public class RankList
	{
		[Serializable]
		public class Rank
		{
			/// <summary>
			/// Set from the server answer, but the row labels are numbered by array position, so
			/// this value is not shown.
			/// </summary>
			public int rankNo;
			/// <summary>
			/// Main score shown in the point label; CreateIndexList leaves the template text in a
			/// row whose point is negative.
			/// </summary>
			public int point;
			/// <summary>
			/// Shown as "&lt;n&gt; STAGE", and made visible only on star tabs when it is above
			/// zero.
			/// </summary>
			public int point2;
			public string userName;
			public string countryCode;
			public string insertTime;
		}

		/// <summary>
		/// Rows in display order; CreateIndexList renders at most indexMax of them and Switch
		/// scrolls through the rest.
		/// </summary>
		public Rank[] rankList;
		/// <summary>
		/// A value of 0 or below makes SetRankingData print the out-of-range text.
		/// </summary>
		public int selfRank;
		public int selfScore;
		public int selfScore2;
	}

	/// <summary>
	/// Event-ranking answer from LoadEventUserRank; SetRankListFromRankListEvent copies it field by
	/// field into a RankList so the display code handles one shape.
	/// </summary>
	[Serializable]
	public class RankListEvent
	{
		[Serializable]
		public class SelfRank
		{
			public string deviceId;
			public int userRank;
			public string userName;
			public string countryCode;
			public string updateDatetime;
			public int userValue;
			public int userValue2;
		}

		[Serializable]
		public class EventUserRankList
		{
			public string deviceId;
			public int userRank;
			public string userName;
			public string countryCode;
			public string updateDatetime;
			public int userValue;
			public int userValue2;
		}

		public SelfRank SelfUserRankDto;
		public EventUserRankList[] EventUserRankDtoList;
	}

	/// <summary>
	/// Index into the first dimension of strokeRankList and into the date label arrays; Max is the
	/// count and the sentinel for "no date".
	/// </summary>
	public enum DateType
	{
		Today,
		Yesterday,
		OneWeek,
		Max
	}

	/// <summary>
	/// Index into the second dimension of strokeRankList; the request sends it plus one, so Stroke
	/// goes as 1 and Eat as 2.
	/// </summary>
	public enum StrokeType
	{
		Stroke,
		Eat,
		Max
	}

	/// <summary>
	/// Sent as its int value in the period parameter of the world ranking request.
	/// </summary>
	private enum Period
	{
		All,
		Today,
		Yesterday
	}

	/// <summary>
	/// Number of pooled rows; longer lists are shown by moving these rows as the panel scrolls.
	/// </summary>
	private const int indexMax = 20;

	/// <summary>
	/// Vertical spacing between rows in local units, negative so each later row sits lower.
	/// </summary>
	private const float indexHeight = -90f;

	/// <summary>
	/// Age in seconds after which cached lists are dropped on the next LoadRanking.
	/// </summary>
	private const int reloadTime = 600;

	/// <summary>
	/// NGUI color markup placed before the rank number in the self-rank label.
	/// </summary>
	private const string rankingColor = "[F1571D]";

	private Vector3 vecTemp;

	/// <summary>
	/// Set elsewhere; TouchBackButton uses it to return to the stage select scene instead of the
	/// mode select scene.
	/// </summary>
	public static bool stageSelectToRankingFlag;

	public GameObject offsetObject;

	public MessageWindow messageWindowPanel;

	public GameObject backButton;

	/// <summary>
	/// Blocks a second LoadRanking until SetRankingData or LoadWebDataFailure clears it.
	/// </summary>
	[SerializeField]
	private bool touchFlag;

	private int indexNum;

	private List<RankingIndex> indexList = new List<RankingIndex>();

	public RankingIndex indexOriginal;

	public GameObject indexListObject;

	/// <summary>
	/// Added to the lowest row to place a recycled row one step below it in Switch.
	/// </summary>
	private Vector3 offset = new Vector3(0f, indexHeight, 0f);

	/// <summary>
	/// Panel position seen in the previous Switch call, used to tell the scroll direction.
	/// </summary>
	private Vector3 oldPnaelPosition = default(Vector3);

	public UILabel title;

	/// <summary>
	/// Cached lists are static so they survive scene reloads; which one is current is decided by
	/// GetRankList.
	/// </summary>
	private static RankList normalRankList;

	private static RankList eventRankList;

	public static RankList badgeRankList;

	public static RankList difficultRankList;

	public static RankList CageLevelRankList;

	public static RankList createStageRankList;

	private RankList tempRankList;

	/// <summary>
	/// One timestamp for every slot, so a successful load on any tab restarts the reload timer for
	/// all of them.
	/// </summary>
	private static DateTime successTime;

	public UILabel reloadLabel;

	public bool badgeFlag;

	public bool createStageFlag;

	[SerializeField]
	private UIPanel panel;

	[SerializeField]
	private GameObject limitTop;

	[SerializeField]
	private GameObject limitBottom;

	/// <summary>
	/// Index in the current rankList of the entry shown by the top visible row.
	/// </summary>
	private int topIndex;

	/// <summary>
	/// Panel clip offset captured at Start and restored by InitPanel.
	/// </summary>
	private Vector2 clipOffset;

	public GameObject localFilter;

	public GameObject worldFilter;

	public GameObject starFilter;

	public GameObject yesterdayFilter;

	public GameObject todayFilter;

	public GameObject allFillter;

	private Period period;

	public GameObject periodGameobject;

	private bool localFlag;

	public GameObject selfRankGameObject;

	public UILabel selfRankLabel;

	public UILabel selfScoreLabel;

	public GameObject messageWindow;

	public UILabel messageText;

	public GameObject touchFillter;

	public bool starRankingFlag = true;

	/// <summary>
	/// Copied from the current list in SetRankingData; -1 until a list has loaded.
	/// </summary>
	private int selfRank = -1;

	[SerializeField]
	private GameObject strokeRankingButton;

	[SerializeField]
	private UISprite strokeTypeSprite;

	[SerializeField]
	private UILabel nextLabel;

	[SerializeField]
	private UILabel prevLabel;

	public bool strokeFlag;

	public bool cageLevelFlag;

	private string[] strokeSpriteName = new string[2]
	{
		"bt_ranking_stroke",
		"bt_ranking_food"
	};

	private string[] strokeTextJp = new string[2]
	{
		"なで",
		"えさ"
	};

	private string[] strokeTextEn = new string[2]
	{
		"Stroke",
		"Food"
	};

	private string[] titleTextJp = new string[4]
	{
		"なでランキング",
		"えさランキング",
		"★ランキング",
		"人気ステージランキング"
	};

	private string[] titleTextEn = new string[4]
	{
		"StrokeRanking",
		"FoodRanking",
		"★Ranking",
		"GoodStageRanking"
	};

	private static bool NormalStarSave = false;

	private static bool DifficultStarSave = false;

	private static StrokeType strokeType = StrokeType.Stroke;

	private static DateType dateType = DateType.Today;

	/// <summary>
	/// Stroke rankings cached per date and type, indexed [dateType, strokeType] through
	/// StrokeRankList.
	/// </summary>
	public static RankList[,] strokeRankList = new RankList[3, 2];

	private string[] dateTextJp = new string[3]
	{
		"今日",
		"昨日",
		"過去7日"
	};

	private string[] dateTextEn = new string[3]
	{
		"Today",
		"Yesterday",
		"Week"
	};

	private static bool CageLevelSave = false;

	private void Awake()
	{
	}

	private void Start()
	{
		// The row container stays hidden until CreateIndexList has built rows.
		indexListObject.SetActive(false);
		// Must be read before any scrolling so InitPanel can return the panel to this clip offset.
		clipOffset = panel.clipOffset;
		CloseMessageWindow();
		InitSetScoreNewVersion();
		// Score uploads run on every Start; each method decides by itself whether to send.
		InitSetScoreCageLevel();
	}

	private void SetRanking()
	{
		LoadRanking(false, false, false, false);
	}

	private void SetBadgeRanking()
	{
		LoadRanking(true, false, false, false);
	}

	/// <summary>
	/// Ignored while the loading or error window is shown, so date and type changes cannot start a
	/// second request.
	/// </summary>
	private void SetStrokeRanking()
	{
		if (!messageWindow.activeInHierarchy)
		{
			LoadRanking(false, true, false, false);
		}
	}

	private void SetCageLevelRanking()
	{
		if (!messageWindow.activeInHierarchy)
		{
			LoadRanking(false, false, true, false);
		}
	}

	private void SetCreateRanking()
	{
		LoadRanking(false, false, false, true);
	}

	/// <summary>
	/// The four flags choose the tab; at most one is meant to be true, and all false falls back to
	/// the world-mode slot. Example: last load 700 seconds ago and the tab's slot is filled, so 700
	/// &gt; 600 and the cached slots are dropped and a new request goes out.
	/// </summary>
	private void LoadRanking(bool badgeFlag, bool strokeFlag, bool cageLevelFlag, bool createFlag)
	{
		if (!touchFlag)
		{
			touchFlag = true;
			this.badgeFlag = badgeFlag;
			this.strokeFlag = strokeFlag;
			this.cageLevelFlag = cageLevelFlag;
			createStageFlag = createFlag;
			// Date and type buttons are visible only on the stroke tab.
			if (strokeRankingButton != null)
			{
				strokeRankingButton.SetActive(strokeFlag);
			}
			// A tab with no cached list fetches anyway, so the age check is needed only when there
			// is something to drop.
			if (GetRankList() != null && (DateTime.Now - successTime).TotalSeconds > reloadTime)
			{
				SetRankListNull();
			}
			// Scroll is reset before data arrives so topIndex 0 matches the rows CreateIndexList
			// will build.
			InitPanel();
			if (!starRankingFlag)
			{
				LoadWebData();
			}
			else
			{
				LoadWebDataStar();
			}
		}
	}

	private void Update()
	{
		// Tells the Android back-button handler whether the ranking view is showing.
		if (offsetObject != null)
		{
			AndroidBackButtonCustom.NormalRankingFlag = offsetObject.activeSelf;
		}
		else
		{
			AndroidBackButtonCustom.NormalRankingFlag = false;
		}
		// Escape clears openFlag on the panel that shows the list.
		if (Input.GetKeyDown(KeyCode.Escape) && messageWindowPanel && messageWindowPanel.gameObject.activeSelf)
		{
			messageWindowPanel.openFlag = false;
		}
		// offsetObject follows the panel's visibility, and rows are only recycled while it is
		// visible.
		if (!messageWindowPanel.gameObject.activeSelf)
		{
			offsetObject.SetActive(false);
			return;
		}
		offsetObject.SetActive(true);
		Switch();
	}

	// Gone with its scene, the ranking view is no longer open.
	private void OnDestroy()
	{
		AndroidBackButtonCustom.NormalRankingFlag = false;
	}

	/// <summary>
	/// Stores an answer in the slot for the current tab; the order of tests matches GetRankList so
	/// a later GetRankList reads back the same slot. A null rankList is stored as well, leaving the
	/// slot empty.
	/// </summary>
	private void SetRankList(RankList rankList)
	{
		if (badgeFlag)
		{
			badgeRankList = rankList;
			tempRankList = rankList;
		}
		else if (strokeFlag)
		{
			StrokeRankList = rankList;
			tempRankList = rankList;
		}
		else if (cageLevelFlag)
		{
			CageLevelRankList = rankList;
			tempRankList = rankList;
		}
		else if (createStageFlag)
		{
			createStageRankList = rankList;
			tempRankList = rankList;
		}
		else if (WorldManager.worldMode == WorldManager.Mode.Event1)
		{
			eventRankList = rankList;
			tempRankList = rankList;
		}
		else if (WorldManager.worldMode == WorldManager.Mode.Normal)
		{
			normalRankList = rankList;
			tempRankList = rankList;
		}
		else if (WorldManager.worldMode == WorldManager.Mode.Difficult)
		{
			difficultRankList = rankList;
			tempRankList = rankList;
		}
		else if (WorldManager.worldMode == WorldManager.Mode.SelectStage)
		{
			normalRankList = rankList;
			tempRankList = rankList;
		}
	}

	/// <summary>
	/// Turns the event answer into a RankList and stores it through SetRankList.
	/// </summary>
	private void SetRankListFromRankListEvent(RankListEvent rankListEvent)
	{
		// An empty or missing event list is ignored, so the event slot stays empty and
		// LoadWebDataSuccess shows the error.
		if (rankListEvent == null || rankListEvent.EventUserRankDtoList == null || rankListEvent.EventUserRankDtoList.Length <= 0)
		{
			return;
		}
		RankList rankList = new RankList();
		rankList.rankList = new RankList.Rank[rankListEvent.EventUserRankDtoList.Length];
		// A null entry stays null in the new array, and the row drawing code skips null entries.
		for (int i = 0, count = rankListEvent.EventUserRankDtoList.Length; i < count; i++)
		{
			if (rankListEvent.EventUserRankDtoList[i] != null)
			{
				rankList.rankList[i] = new RankList.Rank();
				rankList.rankList[i].rankNo = rankListEvent.EventUserRankDtoList[i].userRank;
				rankList.rankList[i].point = rankListEvent.EventUserRankDtoList[i].userValue;
				rankList.rankList[i].point2 = rankListEvent.EventUserRankDtoList[i].userValue2;
				rankList.rankList[i].userName = rankListEvent.EventUserRankDtoList[i].userName;
				rankList.rankList[i].countryCode = rankListEvent.EventUserRankDtoList[i].countryCode;
				rankList.rankList[i].insertTime = rankListEvent.EventUserRankDtoList[i].updateDatetime;
			}
		}
		// Without a self entry the player counts as unranked: rank -1 and scores 0.
		if (rankListEvent.SelfUserRankDto != null)
		{
			rankList.selfRank = rankListEvent.SelfUserRankDto.userRank;
			rankList.selfScore = rankListEvent.SelfUserRankDto.userValue;
			rankList.selfScore2 = rankListEvent.SelfUserRankDto.userValue2;
		}
		else
		{
			rankList.selfRank = -1;
			rankList.selfScore = 0;
			rankList.selfScore2 = 0;
		}
		SetRankList(rankList);
	}

	/// <summary>
	/// Chooses the cached list for the current tab: the tab flags are checked before the world
	/// mode, and SelectStage shares the Normal slot. Any other world mode gives null.
	/// </summary>
	private RankList GetRankList()
	{
		if (badgeFlag)
		{
			return badgeRankList;
		}
		if (strokeFlag)
		{
			return StrokeRankList;
		}
		if (cageLevelFlag)
		{
			return CageLevelRankList;
		}
		if (createStageFlag)
		{
			return createStageRankList;
		}
		if (WorldManager.worldMode == WorldManager.Mode.Normal)
		{
			return normalRankList;
		}
		if (WorldManager.worldMode == WorldManager.Mode.Event1)
		{
			return eventRankList;
		}
		if (WorldManager.worldMode == WorldManager.Mode.Difficult)
		{
			return difficultRankList;
		}
		if (WorldManager.worldMode == WorldManager.Mode.SelectStage)
		{
			return normalRankList;
		}
		return null;
	}

	/// <summary>
	/// Stroke is cleared through its property, so only the slot for the current dateType and
	/// strokeType is dropped.
	/// </summary>
	private void SetRankListNull()
	{
		badgeRankList = null;
		StrokeRankList = null;
		CageLevelRankList = null;
		normalRankList = null;
		eventRankList = null;
		difficultRankList = null;
	}

	/// <summary>
	/// Rebuilds the row pool from the current list: old rows are destroyed, the hidden template is
	/// turned on so its clones are active, each clone is filled and placed, and the template is
	/// turned off again.
	/// </summary>
	public void CreateIndexList()
	{
		tempRankList = GetRankList();
		if (tempRankList == null)
		{
			return;
		}
		for (int i = 0; i < indexList.Count; i++)
		{
			ObveZa.Basic.GameObject.Destroy(indexList[i].gameObject);
		}
		indexList.Clear();
		if (!indexOriginal.gameObject.activeSelf)
		{
			indexOriginal.gameObject.SetActive(true);
		}
		// Star tabs prefix points with a star; SetStrokePointName replaces both parts on the
		// stroke tab.
		string pointName = starRankingFlag ? "★" : string.Empty;
		string pointName2 = starRankingFlag ? string.Empty : string.Empty;
		SetStrokePointName(ref pointName, ref pointName2);
		// Example: a 50-entry list builds 20 rows, and Switch reaches entries 21 to 50 by
		// scrolling.
		indexNum = tempRankList.rankList.Length;
		if (indexNum > indexMax)
		{
			indexNum = indexMax;
		}
		for (int j = 0; j < indexNum; j++)
		{
			GameObject row = Instantiate(indexOriginal.gameObject);
			row.transform.parent = indexOriginal.transform.parent;
			row.transform.localPosition = indexOriginal.transform.localPosition;
			row.transform.localScale = indexOriginal.transform.localScale;
			indexList.Add(row.GetComponent<RankingIndex>());
			if (tempRankList.rankList[j] != null && tempRankList.rankList[j].point >= 0)
			{
				indexList[j].playerName.text = tempRankList.rankList[j].userName;
				// Rank text comes from position, not rankNo: row j reads "(j + 1)th".
				indexList[j].rank.text = (j + 1) + "th";
				indexList[j].date.text = tempRankList.rankList[j].insertTime;
				indexList[j].point.text = pointName + tempRankList.rankList[j].point + pointName2;
				indexList[j].stage.text = tempRankList.rankList[j].point2 + " STAGE";
				indexList[j].country.text = tempRankList.rankList[j].countryCode;
				indexList[j].countrySprite.spriteName = tempRankList.rankList[j].countryCode.ToUpper();
				// The stage count is shown only on world-mode star tabs and only when above zero.
				indexList[j].stage.alpha = ((!badgeFlag && !strokeFlag && !cageLevelFlag && tempRankList.rankList[j].point2 > 0) ? 1f : 0f);
			}
			vecTemp = indexList[j].transform.localPosition;
			// Example: with the template at y = 0, row 3 sits at 3 * -90 = -270.
			vecTemp.y = indexOriginal.transform.localPosition.y + j * indexHeight;
			indexList[j].transform.localPosition = vecTemp;
		}
		indexOriginal.gameObject.SetActive(false);
		indexListObject.SetActive(true);
	}

	/// <summary>
	/// Recycles rows as the panel scrolls: a row that leaves one edge is moved to the other and
	/// topIndex shifts by one, then all rows are relabelled from topIndex down.
	/// </summary>
	private void Switch()
	{
		tempRankList = GetRankList();
		if (tempRankList == null || tempRankList.rankList == null || indexList == null || indexList.Count <= 0 || panel == null || limitTop == null || limitBottom == null)
		{
			return;
		}
		string pointName = starRankingFlag ? "★" : string.Empty;
		string pointName2 = starRankingFlag ? string.Empty : string.Empty;
		SetStrokePointName(ref pointName, ref pointName2);
		// Sign of the y change gives the scroll direction; no vertical change means nothing to
		// recycle.
		Vector3 panelMove = panel.transform.localPosition - oldPnaelPosition;
		oldPnaelPosition = panel.transform.localPosition;
		if (panelMove.y == 0f)
		{
			return;
		}
		RankingIndex[] rows = new RankingIndex[indexList.Count];
		for (int i = 0, count = indexList.Count; i < count; i++)
		{
			if (indexList[i] != null)
			{
				// An inactive row means the pool is not fully shown, and recycling stops for this
				// frame.
				if (!indexList[i].gameObject.activeSelf)
				{
					return;
				}
				rows[i] = indexList[i];
			}
		}
		// Runs up to one move per row, so a fast scroll can carry several rows in one frame; each
		// pass finds the highest and lowest row again.
		for (int j = 0, poolSize = indexList.Count; j < poolSize; j++)
		{
			GameObject topRow = null;
			GameObject bottomRow = null;
			for (int k = 0; k < indexList.Count; k++)
			{
				if (indexList[k] != null)
				{
					if (topRow == null || topRow.transform.localPosition.y < indexList[k].transform.localPosition.y)
					{
						topRow = indexList[k].gameObject;
					}
					if (bottomRow == null || bottomRow.transform.localPosition.y > indexList[k].transform.localPosition.y)
					{
						bottomRow = indexList[k].gameObject;
					}
				}
			}
			if (topRow == null || bottomRow == null)
			{
				return;
			}
			// Scrolling up: only when entries remain below the pool. Example: 50 entries, 20 rows,
			// topIndex 0 gives 50 > 20, so the top row past limitTop moves 90 below the lowest row
			// and topIndex becomes 1.
			if (tempRankList.rankList.Length > topIndex + poolSize && panelMove.y > 0f && topRow.transform.position.y > limitTop.transform.position.y)
			{
				topRow.transform.localPosition = bottomRow.transform.localPosition + offset;
				topIndex++;
			}
			else if (0 < topIndex && panelMove.y < 0f && bottomRow.transform.position.y < limitBottom.transform.position.y)
			{
				bottomRow.transform.localPosition = topRow.transform.localPosition - offset;
				topIndex--;
			}
		}
		// Only rows whose text changes are relabelled: rows are sorted top to bottom by local y,
		// then filled from rankList[topIndex] onward, so the top visible row always shows rank
		// topIndex + 1.
		if (rows != null || rows.Length > 0)
		{
			for (int l = 0; l < indexList.Count; l++)
			{
				// Bubble sort, so that rows[0] is the row with the highest local y.
				for (int m = 0; m < indexList.Count - 1; m++)
				{
					if (rows[m] == null || rows[m + 1] == null || rows[m].transform.localPosition.y > rows[m + 1].transform.localPosition.y)
					{
						continue;
					}
					RankingIndex rankingIndex = rows[m];
					rows[m] = rows[m + 1];
					rows[m + 1] = rankingIndex;
				}
			}
			int rankIndex = topIndex;
			int rankCount = tempRankList.rankList.Length;
			for (int n = 0; n < rows.Length && rankCount > rankIndex; n++)
			{
				if (rows[n] == null || !rows[n].gameObject.activeSelf)
				{
					continue;
				}
				// A null entry leaves its row's text as it is, as CreateIndexList does.
				if (tempRankList.rankList[rankIndex] == null)
				{
					rankIndex++;
					continue;
				}
				rows[n].playerName.text = tempRankList.rankList[rankIndex].userName;
				rows[n].rank.text = rankIndex + 1 + "th";
				rows[n].date.text = tempRankList.rankList[rankIndex].insertTime;
				rows[n].point.text = pointName + tempRankList.rankList[rankIndex].point + pointName2;
				rows[n].stage.text = tempRankList.rankList[rankIndex].point2 + " STAGE";
				rows[n].country.text = tempRankList.rankList[rankIndex].countryCode;
				rows[n].countrySprite.spriteName = tempRankList.rankList[rankIndex].countryCode.ToUpper();
				rows[n].stage.alpha = ((!badgeFlag && !strokeFlag && !cageLevelFlag && tempRankList.rankList[rankIndex].point2 > 0) ? 1f : 0f);
				rankIndex++;
			}
		}
	}

	/// <summary>
	/// Puts the panel back at the top; oldPnaelPosition is also zeroed so the first Switch after it
	/// sees no movement.
	/// </summary>
	public void InitPanel()
	{
		topIndex = 0;
		oldPnaelPosition = default(Vector3);
		panel.transform.localPosition = Vector3.zero;
		panel.clipOffset = clipOffset;
	}

	/// <summary>
	/// Starts on the Today period and redraws the current star or world tab.
	/// </summary>
	private void StartTab()
	{
		period = Period.Today;
		SwitchTab(string.Empty);
	}

	/// <summary>
	/// "Star" and "World" switch tabs and do nothing when that tab is already selected; any other
	/// name only redraws. A filter object is hidden for the selected tab and period and shown over
	/// the others.
	/// </summary>
	private void SwitchTab(string tabName)
	{
		switch (tabName)
		{
		case "Star":
			if (starRankingFlag)
			{
				return;
			}
			starRankingFlag = true;
			break;
		case "World":
			if (!starRankingFlag)
			{
				return;
			}
			starRankingFlag = false;
			break;
		}
		// The period selector and self-rank line exist only on the star tab; the world tab hides
		// the self rank.
		if (starRankingFlag)
		{
			if (starFilter.activeSelf)
			{
				starFilter.SetActive(false);
			}
			if (!worldFilter.activeSelf)
			{
				worldFilter.SetActive(true);
			}
			if (periodGameobject.activeSelf)
			{
				periodGameobject.SetActive(false);
			}
		}
		else
		{
			if (!starFilter.activeSelf)
			{
				starFilter.SetActive(true);
			}
			if (worldFilter.activeSelf)
			{
				worldFilter.SetActive(false);
			}
			if (!periodGameobject.activeSelf)
			{
				periodGameobject.SetActive(true);
			}
			if (selfRankGameObject.activeSelf)
			{
				selfRankGameObject.SetActive(false);
			}
		}
		if (!starRankingFlag && period == Period.Yesterday)
		{
			if (yesterdayFilter.activeSelf)
			{
				yesterdayFilter.SetActive(false);
			}
		}
		else if (!yesterdayFilter.activeSelf)
		{
			yesterdayFilter.SetActive(true);
		}
		if (!starRankingFlag && period == Period.Today)
		{
			if (todayFilter.activeSelf)
			{
				todayFilter.SetActive(false);
			}
		}
		else if (!todayFilter.activeSelf)
		{
			todayFilter.SetActive(true);
		}
		if (!starRankingFlag && period == Period.All)
		{
			if (allFillter.activeSelf)
			{
				allFillter.SetActive(false);
			}
		}
		else if (!allFillter.activeSelf)
		{
			allFillter.SetActive(true);
		}
		if (!starRankingFlag)
		{
			LoadWebData();
		}
		else
		{
			LoadWebDataStar();
		}
	}

	/// <summary>
	/// World ranking: a cached list is drawn at once, otherwise the request is sent with the period
	/// as its int value and the loading window is shown.
	/// </summary>
	private void LoadWebData()
	{
		if (GetRankList() != null)
		{
			SetRankingData();
			return;
		}
		JsonOperation operation = JsonManager.Create("https://ranking.example/ForestLife_2Web/rest/battle/loadRankingList", LoadWebDataSuccess, LoadWebDataFailure, null, "device_id", Global.deviceId, "country_code", Global.country, "period", ((int)period).ToString(), "sort_type", "2");
		operation.Start();
		OpenMessageWindow("Loading...", true);
	}

	/// <summary>
	/// Star-style tabs: uses the cached list when there is one, otherwise sends the request for the
	/// first matching tab flag, then the world mode. The same success and failure callbacks serve
	/// every request.
	/// </summary>
	private void LoadWebDataStar()
	{
		if (GetRankList() != null)
		{
			SetRankingData();
			return;
		}
		if (badgeFlag)
		{
			JsonOperation operation = JsonManager.Create("https://ranking.example/ForestLife_2Web/rest/battle/loadBadgeRankingList", LoadWebDataSuccess, LoadWebDataFailure, null, "device_id", Global.deviceId, "sort_type", "2");
			operation.Start();
			OpenMessageWindow("Loading...", true);
		}
		else if (strokeFlag)
		{
			// category_id is strokeType plus one, so Stroke sends 1 and Eat sends 2; date_type is
			// the DateType index.
			JsonOperation operation = JsonManager.Create("https://ranking.example/ForestLife_2Web/rest/battle/loadNadeEsaRank", LoadWebDataSuccess, LoadWebDataFailure, null, "device_id", Global.deviceId, "category_id", ((int)(strokeType + 1)).ToString(), "date_type", ((int)dateType).ToString());
			operation.Start();
			OpenMessageWindow("Loading...", true);
		}
		else if (cageLevelFlag)
		{
			JsonOperation operation = JsonManager.Create("https://ranking.example/ForestLife_2Web/rest/battle/loadUserRank2", LoadWebDataSuccess, LoadWebDataFailure, null, "device_id", Global.deviceId, "category_id", "3");
			operation.Start();
			OpenMessageWindow("Loading...", true);
		}
		else if (createStageFlag)
		{
			JsonOperation operation = JsonManager.Create("https://ranking.example/ForestLife_2Web/rest/user/loadGoodRankingList", LoadWebDataSuccess, LoadWebDataFailure, null, "device_id", Global.deviceId);
			operation.Start();
			OpenMessageWindow("Loading...", true);
		}
		else if (WorldManager.worldMode == WorldManager.Mode.Normal || WorldManager.worldMode == WorldManager.Mode.Difficult || WorldManager.worldMode == WorldManager.Mode.SelectStage)
		{
			// category 2 is used for Normal and SelectStage, and 1 for Difficult, the same ids the
			// score upload uses.
			JsonOperation operation = JsonManager.Create("https://ranking.example/ForestLife_2Web/rest/battle/loadUserRank2", LoadWebDataSuccess, LoadWebDataFailure, null, "device_id", Global.deviceId, "category_id", WorldManager.worldMode == WorldManager.Mode.Normal || WorldManager.worldMode == WorldManager.Mode.SelectStage ? "2" : "1");
			operation.Start();
			OpenMessageWindow("Loading...", true);
		}
		else if (WorldManager.worldMode == WorldManager.Mode.Event1)
		{
			// Without an event id no request is sent and the error window opens at once.
			if (EventRankingManager.EventId < 0)
			{
				LoadWebDataFailure(null);
				return;
			}
			JsonOperation operation = JsonManager.Create("https://ranking.example/ForestLife_2Web/rest/battle/LoadEventUserRank", LoadWebDataSuccess, LoadWebDataFailure, null, "device_id", Global.deviceId, "event_id", EventRankingManager.EventId.ToString(), "type_id", "12");
			operation.Start();
			OpenMessageWindow("Loading...", true);
		}
	}

	private void LoadWebDataSuccess(JsonOperation jo)
	{
		// Only the event tab's own answer has the event form; the other tabs answer a RankList.
		if (WorldManager.worldMode == WorldManager.Mode.Event1 && !badgeFlag && !strokeFlag && !cageLevelFlag && !createStageFlag)
		{
			SetRankListFromRankListEvent(jo.GetJson<RankListEvent>());
		}
		else
		{
			SetRankList(jo.GetJson<RankList>());
		}
		// GetJson may return null on a parse failure, or the answer fits no slot: the slot for the
		// current tab is still empty.
		if (GetRankList() == null)
		{
			LoadWebDataFailure(jo);
			return;
		}
		successTime = DateTime.Now;
		SetRankingData();
	}

	/// <summary>
	/// Draws whatever list GetRankList returns: clears touchFlag, fills the reload note, self rank,
	/// score and title, builds rows and closes the loading window.
	/// </summary>
	private void SetRankingData()
	{
		touchFlag = false;
		tempRankList = GetRankList();
		if (tempRankList == null)
		{
			return;
		}
		selfRank = tempRankList.selfRank;
		int updateMinutes = 10;
		reloadLabel.text = ((!MainManager.instance.GetLanguageIsJapanese(false)) ? ("Updated every " + updateMinutes + " minutes.") : ("※ランキングは" + updateMinutes + "分毎に更新されます。"));
		if (starRankingFlag)
		{
			if (MainManager.instance.GetLanguageIsJapanese(false))
			{
				// The player counts as ranked only when the server rank is above zero and
				// WorldManager.getStageStarsNum returns above zero.
				if (selfRank > 0 && WorldManager.getStageStarsNum() > 0)
				{
					selfRankLabel.text = GetRankText() + "の順位 : " + rankingColor + selfRank + "[FFFFFF]位";
				}
				else
				{
					selfRankLabel.text = GetRankText() + "の順位 : " + rankingColor + "圏外";
				}
			}
			else if (selfRank > 0 && WorldManager.getStageStarsNum() > 0)
			{
				selfRankLabel.text = GetRankText() + " : " + rankingColor + selfRank;
			}
			else
			{
				selfRankLabel.text = GetRankText() + " : " + rankingColor + "out of range";
			}
			if (!selfRankGameObject.activeSelf)
			{
				selfRankGameObject.SetActive(true);
			}
		}
		int score = 0;
		if (badgeFlag)
		{
			score = tempRankList.selfScore;
			// The saved badge count only goes up: a server value above the local one replaces it.
			if (score > 0 && SaveData.instance.data.badgeNum < score)
			{
				SaveData.instance.data.badgeNum = score;
			}
		}
		else if (strokeFlag)
		{
			score = tempRankList.selfScore;
		}
		else if (cageLevelFlag)
		{
			// The cage tab shows the local cage level, not the server score.
			score = GetCageLevel();
		}
		else if (createStageFlag)
		{
			score = tempRankList.selfScore;
		}
		else
		{
			// World tabs show the local star count.
			score = WorldManager.getStageStarsNum();
		}
		// This clamps the cached selfScore, but the label shows score, which was taken before the
		// clamp.
		if (tempRankList.selfScore < 0)
		{
			tempRankList.selfScore = 0;
		}
		selfScoreLabel.text = score.ToString();
		CreateIndexList();
		CloseMessageWindow();
		// Setting openFlag on the panel is what makes Update show offsetObject and run Switch.
		messageWindowPanel.openFlag = true;
		SetStrokeButton();
		if (strokeFlag)
		{
			// Stroke maps to the stroke title and Eat to the food title.
			int titleIndex = (int)strokeType % 2;
			title.text = (MainManager.Japanese(false) ? titleTextJp[titleIndex] : titleTextEn[titleIndex]);
		}
		else if (createStageFlag)
		{
			title.text = (MainManager.Japanese(false) ? titleTextJp[3] : titleTextEn[3]);
		}
		else
		{
			title.text = (MainManager.Japanese(false) ? titleTextJp[2] : titleTextEn[2]);
		}
	}

	/// <summary>
	/// Shared by request errors, empty answers and a missing event id; touchFlag is cleared so the
	/// player can retry.
	/// </summary>
	private void LoadWebDataFailure(JsonOperation jo)
	{
		touchFlag = false;
		messageWindowPanel.openFlag = true;
		OpenMessageWindow("Network error", false);
	}

	/// <summary>
	/// The touch filter follows fillterFlag: loading passes true and the error passes false.
	/// </summary>
	private void OpenMessageWindow(string message, bool fillterFlag)
	{
		if (!messageWindow.activeSelf)
		{
			messageWindow.SetActive(true);
		}
		if (touchFillter.activeSelf != fillterFlag)
		{
			touchFillter.SetActive(fillterFlag);
		}
		messageText.text = message;
	}

	private void CloseMessageWindow()
	{
		messageWindow.SetActive(false);
		touchFillter.SetActive(true);
	}

	private void TouchBackButton()
	{
		if (stageSelectToRankingFlag)
		{
			SceneManager2.instance.Load("StageSelect000");
		}
		else
		{
			SceneManager2.instance.Load("ModeSelect");
		}
	}

	/// <summary>
	/// The star score is uploaded at most once per process for each of Normal and Difficult, because
	/// the static flags are never reset.
	/// </summary>
	public static void InitSetScoreNewVersion()
	{
		if ((WorldManager.worldMode == WorldManager.Mode.Normal && !NormalStarSave) || (WorldManager.worldMode == WorldManager.Mode.Difficult && !DifficultStarSave))
		{
			SetScoreNewVersion();
		}
	}

	/// <summary>
	/// Sends the star total and count for the current mode, with category 2 for Normal and 1 for
	/// Difficult; the save flag is set once the request has started, whatever its result.
	/// </summary>
	public static void SetScoreNewVersion()
	{
		if (WorldManager.worldMode == WorldManager.Mode.Normal || WorldManager.worldMode == WorldManager.Mode.Difficult)
		{
			JsonOperation jsonOperation = JsonManager.Create("https://ranking.example/ForestLife_2Web/rest/battle/updateUserScore2", "device_id", Global.deviceId, "category_id", (WorldManager.worldMode != WorldManager.Mode.Normal) ? "1" : "2", "user_score", WorldManager.getStageStarsNum(WorldManager.worldMode).ToString(), "user_score2", WorldManager.GetStageStarsCount().ToString());
			jsonOperation.Start();
			if (WorldManager.worldMode == WorldManager.Mode.Normal)
			{
				NormalStarSave = true;
			}
			else if (WorldManager.worldMode == WorldManager.Mode.Difficult)
			{
				DifficultStarSave = true;
			}
		}
	}

	/// <summary>
	/// Slot in strokeRankList for the current dateType and strokeType; reads give null and writes
	/// are ignored when either is Max.
	/// </summary>
	public static RankList StrokeRankList
	{
		get
		{
			return (dateType == DateType.Max || strokeType == StrokeType.Max) ? null : strokeRankList[(int)dateType, (int)strokeType];
		}
		set
		{
			if (dateType != DateType.Max && strokeType != StrokeType.Max)
			{
				strokeRankList[(int)dateType, (int)strokeType] = value;
			}
		}
	}

	/// <summary>
	/// Cycles Stroke to Eat and back to Stroke, then loads that type.
	/// </summary>
	private void ChangeStrokeType()
	{
		int next = (int)(strokeType + 1);
		if (next == (int)StrokeType.Max)
		{
			next = 0;
		}
		strokeType = (StrokeType)next;
		SetStrokeRanking();
	}

	/// <summary>
	/// Cycles Today, Yesterday, OneWeek, then back to Today.
	/// </summary>
	private void SetRankingNext()
	{
		int next = (int)(dateType + 1);
		if (next == (int)DateType.Max)
		{
			next = 0;
		}
		dateType = (DateType)next;
		SetStrokeRanking();
	}

	private void SetRankingPrev()
	{
		// Going back from Today wraps to OneWeek.
		int prev = (int)(dateType - 1);
		if (prev < 0)
		{
			prev = (int)DateType.OneWeek;
		}
		dateType = (DateType)prev;
		SetStrokeRanking();
	}

	/// <summary>
	/// Buttons show where they lead. Example: dateType Today (0) gives prev index (0 + 2) % 3 = 2,
	/// the week label, and next index 1, yesterday; strokeType Stroke shows the food sprite.
	/// </summary>
	private void SetStrokeButton()
	{
		string[] dateText = (!MainManager.Japanese(true)) ? dateTextEn : dateTextJp;
		prevLabel.text = dateText[((int)dateType + 2) % 3];
		nextLabel.text = dateText[((int)dateType + 1) % 3];
		int otherType = ((int)strokeType + 1) % 2;
		strokeTypeSprite.spriteName = strokeSpriteName[otherType];
	}

	/// <summary>
	/// Prefix of the self-rank label: the date name on the stroke tab, otherwise a plain rank word.
	/// </summary>
	private string GetRankText()
	{
		if (strokeFlag)
		{
			if (dateType == DateType.Max)
			{
				return string.Empty;
			}
			string[] dateText = (!MainManager.Japanese(false)) ? dateTextEn : dateTextJp;
			return dateText[(int)dateType];
		}
		return (!MainManager.Japanese(false)) ? "Rank" : "現在";
	}

	/// <summary>
	/// On the stroke tab the point label reads as a number followed by the type name, with no star.
	/// </summary>
	private void SetStrokePointName(ref string pointName1, ref string pointName2)
	{
		if (strokeFlag)
		{
			pointName1 = string.Empty;
			pointName2 = GetStrokeTypeText(false);
		}
	}

	/// <summary>
	/// With offset true the other type's name is returned: Stroke gives the food text.
	/// </summary>
	private string GetStrokeTypeText(bool offset)
	{
		if (strokeType == StrokeType.Max)
		{
			return string.Empty;
		}
		string[] strokeText = (!MainManager.Japanese(true)) ? strokeTextEn : strokeTextJp;
		int index = ((int)strokeType + ((!offset) ? 0 : 1)) % 2;
		return strokeText[index];
	}

	/// <summary>
	/// Cage level is uploaded only when the active scene is named "Cage".
	/// </summary>
	public static void InitSetScoreCageLevel()
	{
		if (Application.loadedLevelName == "Cage")
		{
			SetScoreCageLevel();
		}
	}

	public static void SetScoreCageLevel()
	{
		// Category 3 holds the cage level, the same id loadUserRank2 asks for on the cage tab.
		JsonOperation jsonOperation = JsonManager.Create("https://ranking.example/ForestLife_2Web/rest/battle/updateUserScore2", "device_id", Global.deviceId, "category_id", "3", "user_score", GetCageLevel().ToString());
		jsonOperation.Start();
		CageLevelSave = true;
	}

	private static int GetCageLevel()
	{
		return TrainingLevelManager.ChangeLevelNum();
	}
}
