using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// How the next stage is played: a player stage (created, tried or picked), an event, and the
/// treasure its first clear gives. The instance is the stage scene on GameManager's board, score,
/// time and menu: the touches, the items, the footer and the end. The stage ends when the touches
/// are used up or the time runs out; the score against Star1, Star2 and ScoreTotal gives the stars.
/// </summary>
public class StageModeManager : GameManager {
	public class StageTreasureItem {
		public BuyDiamondWindow.Category category;
		public int id;
		public int num;

		public StageTreasureItem(BuyDiamondWindow.Category category, int id, int num) {
			this.category = category;
			this.id = id;
			this.num = num;
		}
	}

	public static bool CreateFlag;
	public static bool TryFlag;
	public static bool SelectFlag;
	public static bool WeeklyEvent;
	public static bool AccumulationEventFlag;
	public static string ProducerName;
	public static string Psid;
	public static StageTreasureItem stageTreasureItem;

	public Tutorial tutorial;
	public UILabel touchLabel;
	public List<UISprite> resultStars;
	public GameObject footerItem;
	public UISprite footerBackground;
	public GameObject shuffleObject;
	public GameObject skillCatObject;
	public GameObject hammerObject;
	public UIPanel hammerPanel;
	public UISprite hammerSprite;
	public UILabel restHammerText;
	public BuyDiamondButton hammerBuyButton;
	public BuyCheckWindow buyCheckWindow;
	public bool useHammerFlagValue;
	public List<CallMethod> clearCallMethodList = new List<CallMethod>();

	int touchRest;	// -1: no limit
	bool started;

	// The animal a stage gives, or null.
	public static void InitMstCat(ref Mst_Cat mstCat, int stageNo) {
		List<Mst_Cat> cats = SaveData.instance.oRMAccessMst.dbManager.Query<Mst_Cat>("SELECT * FROM Mst_Cat WHERE stage_no = ?", stageNo);
		mstCat = cats.Count > 0 ? cats[0] : null;
	}

	// GameManager's Init has built the board when the scene came on.
	void Start() {
		touchRest = int.Parse(Data(StageData.DataOffset.TouchTotal));
		if(touchRest <= 0) {
			touchRest = -1;
		}
		float time = float.Parse(Data(StageData.DataOffset.TimeTotal));
		timeGauge.Init(time);
		timeInfLabel.gameObject.SetActive(time <= 0f);
		touchLabel.gameObject.SetActive(touchRest > 0);
		UseStartItems();
		blockManager.swapSuccessCallMethodList.Add(new CallMethod(gameObject, "UseTouch", ""));
	}

	new protected void Update() {
		base.Update();
		// Every Start of the scene has run, the tutorial's too: its step and the time begin. A player-made stage has no
		// world tutorial.
		if(!started) {
			started = true;
			if(!CreateFlag && !TryFlag) {
				tutorial.Init();
			}
			timeGauge.stop = false;
		}
		// The menu closed: the board and the time go on.
		if(blockManager.stopFlag && !menuWindow.openFlag && !resultFlag) {
			StopFinish();
		}
		// The armed hammer broke a block.
		if(useHammerFlagValue && !blockManager.hammerFlag) {
			useHammerFlagValue = false;
			SaveData.instance.data.hammerPoint--;
			SaveData.instance.Save();
		}
		restHammerText.text = SaveData.instance.data.hammerPoint.ToString();
		touchLabel.text = touchRest.ToString();
		if(!resultFlag && !blockManager.moving && (touchRest == 0 || timeGauge.TimeUp)) {
			Finish();
		}
	}

	string Data(StageData.DataOffset offset) {
		return WorldManager.GetStageData(WorldManager.GetStageNumber() - 1, offset);
	}

	// The items chosen in the ready window, each taken from its saved count: the blocks go on the
	// board, moves +3 adds touches, slow halves the time's speed.
	void UseStartItems() {
		SaveData.Data data = SaveData.instance.data;
		foreach(BlockManager.Type type in BlockManager.startCreateBlocks) {
			switch(type) {
			case BlockManager.Type.SameColorRelease:
				if(Use(ref data.rainbowPoint)) { blockManager.PutSpecial(type); }
				break;
			case BlockManager.Type.Bomb:
				if(Use(ref data.bombPoint)) { blockManager.PutSpecial(type); }
				break;
			case BlockManager.Type.CrossRelease:
				if(Use(ref data.crossPoint)) { blockManager.PutSpecial(type); }
				break;
			case BlockManager.Type.AddTime:
				if(touchRest > 0 && Use(ref data.movePlus)) { touchRest += 3; }
				break;
			case BlockManager.Type.Slow:
				if(Use(ref data.slowPoint)) { timeGauge.speed = 0.5f; }
				break;
			}
		}
		BlockManager.startCreateBlocks.Clear();
		SaveData.instance.Save();
	}

	static bool Use(ref int point) {
		if(point <= 0) {
			return false;
		}
		point--;
		return true;
	}

	// Sent by the board at each swap that goes through.
	void UseTouch() {
		if(touchRest > 0) {
			touchRest--;
		}
	}

	// The hammer button: arms the hammer, or disarms it; without a hammer its buy window opens.
	void UseHammer() {
		if(SaveData.instance.data.hammerPoint <= 0) {
			hammerBuyButton.OpenBuyWindow();
			return;
		}
		useHammerFlagValue = blockManager.hammerFlag = !useHammerFlagValue;
	}

	// The shuffle button: new colours for its price, paid at once.
	void UseShuffle() {
		if(blockManager.moving || blockManager.stopFlag) {
			return;
		}
		SaveData.Data data = SaveData.instance.data;
		BuyDiamondButton.CurrencyType currency = BuyDiamondButton.GetCurrencyType(BuyDiamondButton.ItemType.Shuffle);
		ref int have = ref (currency == BuyDiamondButton.CurrencyType.Coin ? ref data.coinNum : ref data.diamondPoint);
		int price = BuyDiamondButton.GetPriceButton(BuyDiamondButton.ItemType.Shuffle);
		if(have < price) {
			buyCheckWindow.SetCurrencyType(currency);
			buyCheckWindow.messageWindow.openFlag = true;
			return;
		}
		have -= price;
		SaveData.instance.Save();
		blockManager.Shuffle();
	}

	// The end: the stars from the score, kept as the stage keeps them, and the result window.
	void Finish() {
		resultFlag = true;
		timeGauge.stop = true;
		blockManager.stopFlag = true;
		int stars = 0;
		foreach(StageData.DataOffset offset in new[] { StageData.DataOffset.Star1, StageData.DataOffset.Star2, StageData.DataOffset.ScoreTotal }) {
			if(score.currentValue >= int.Parse(Data(offset))) {
				stars++;
			}
		}
		for(int i = 0; i < resultStars.Count; i++) {
			resultStars[i].spriteName = i < stars ? "result_star_1" : "result_star_2";
		}
		SaveStars(WorldManager.GetStageNumber(), stars);
		if(stars > 0) {
			foreach(CallMethod method in clearCallMethodList) {
				method.Call();
			}
		}
		resultWindow.Open();
	}

	// A world stage keeps its best stars; its first clear gives its treasure and opens the next
	// stage on the map. A posted stage keeps that it was played (the list's clear mark) with its best
	// stars, 0 when not cleared; a selected stage its best stars, which open the next on the
	// player-stage map; a try keeps nothing.
	void SaveStars(int stage, int stars) {
		ORMAccess access = SaveData.instance.oRMAccess;
		if(TryFlag || StageData.EndlessEventFlag) {
			return;
		}
		if(CreateFlag) {
			Tbl_Stage kept = access.LoadStageCreate(int.Parse(Psid));
			if(kept == null || kept.Stage_Data < stars) {
				access.UpdateStageCreate(int.Parse(Psid), stars);
			}
			return;
		}
		if(SelectFlag) {
			if(access.GetStarStageCreate(int.Parse(Psid)) < stars) {
				access.UpdateStarStageCreate(int.Parse(Psid), stars);
			}
			return;
		}
		if(stars == 0) {
			return;
		}
		List<int> list = WorldManager.GetStageStars();
		bool first = list.Count < stage;
		while(list.Count < stage) {
			list.Add(0);
		}
		if(list[stage - 1] >= stars) {
			return;
		}
		list[stage - 1] = stars;
		WorldManager.SaveStarData(list, stage, stars);
		if(first) {
			// The stage level: the world stages cleared, plus one.
			if(WorldManager.worldMode == WorldManager.Mode.Normal) {
				SaveData.instance.data.level = stage + 1;
				SaveData.instance.Save();
			}
			if(stageTreasureItem != null) {
				BuyDiamondWindow.GetItem(stageTreasureItem.category, stageTreasureItem.id, stageTreasureItem.num);
				stageTreasureItem = null;
			}
			if(stage < WorldManager.GetStageTotal()) {
				WorldManager.SetStageNumber(stage + 1);
				StageMapManager.SetNextStageMotion();
			}
		}
	}
}
