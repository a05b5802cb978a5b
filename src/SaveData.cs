using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// The player's saved state, kept as JSON in PlayerPrefs; it lives on a boot object that survives
/// scene loads, beside the database access.
/// </summary>
public class SaveData : MonoBehaviour {
	public static SaveData instance;
	const string Key = "SaveData";
	const int LifeMax = 5;
	const float LifeRecoverTime = 30 * 60;
	// From stage 21 a lock closes every PlayLockStageNum stages; the stars of the ten before it (or strokes,
	// time, nuts) open it.
	const int PlayLockStageNum = 10;
	const float PlayLockTime = 12 * 60 * 60;

	public enum PlayUnlockType {
		Star,
		Stroke,
		Time,
		Diamond
	}

	// Stars of the worlds other than the normal one, kept in the database only.
	public class StageStarsData {
		public List<int> difficult = new List<int>();
		public List<int> saturday_sunday = new List<int>();
		public List<int> monday = new List<int>();
		public List<int> tuesday = new List<int>();
		public List<int> wednesday = new List<int>();
		public List<int> thursday = new List<int>();
		public List<int> friday = new List<int>();
		public List<int> eventStage1 = new List<int>();
	}

	public class Data {
		public int coinNum;
		public int diamondPoint;
		public int hammerPoint;
		// Diamonds bought this month: the VIP tiers.
		public int buyNutsNum;
		public int adUser;
		public int staminaTime;
		public int unityAdsDaily;
		public int level;
		public int cageGoodNumDaily;
		// Hearts got by stroking friends' animals today.
		public int friendStrokeGetNum;
		// Badges the ranking server counted.
		public int badgeNum;
		public int raceDaily;
		public int stageCreateDaily;
		public int user_id;
		public int newUser = 1;
		public int chancePoint = LifeMax;
		public int life_2 = LifeMax;
		public float addChanceTimer = LifeRecoverTime;
		public float addlife_2Timer = LifeRecoverTime;
		public float stageFreeTimer;
		public float StarterTimer;
		public float firstPlayTimer;
		public int itemPack = -1;
		public int playLockStage = 2 * PlayLockStageNum + 1;
		public float playLockTimer = -1f;
		public int unlockStroke;
		public int rainbowPoint;
		public int bombPoint;
		public int crossPoint;
		public int slowPoint;
		public int movePlus;
		public int catCapacityCurrent;
		public int dressCapacity;
		public int loginTotal;
		// Login days in a row and in all, of the login bonus and of the cat bonus.
		public int continueLoginTotal;
		public int totalLoginDay;
		public int continueLoginTotalCat;
		public int totalLoginDayCat;
		// Pieces held of each collection item, by id - 1.
		public List<int> collectionNumList = new List<int>(new int[CollectionManager.Collection_Type_Num]);
		public int facebookInviteNum;
		public string userName = "";
		public string resisteredId = "";
		public List<int> stageStars = new List<int>();
		public bool cageStartFlag;
		public bool muteFlag;
		public bool muteSEFlag;
		public bool notificationFlag;
		public bool babyNotificationFlag;
		public bool pushNotificationFlag;
		public bool trainingNotificationFlag;
		public int unityAdsHeartNum;
		public int facebookFirstLogin;
	}

	public Data data;
	public ORMAccess oRMAccess;
	public ORMAccessMst oRMAccessMst;
	public StageStarsData stageStarsData = new StageStarsData();
	public List<Mst_Cat> mst_catList = new List<Mst_Cat>();
	public List<Tbl_User_Item> tbl_user_catList = new List<Tbl_User_Item>();
	public bool playLockFlag;
	public bool playUnlockFlag;
	// The stage in play was started free, on the free-play timer.
	public static bool StageFreePlay;

	void Awake() {
		instance = this;
		DontDestroyOnLoad(gameObject);
		data = PlayerPrefs.HasKey(Key) ? JsonMapper.ToObject<Data>(PlayerPrefs.GetString(Key)) : new Data();
	}

	/// <summary>
	/// VIP tier from the diamonds bought this month: 30, 100 and 200 reach tiers 1, 2 and 3.
	/// </summary>
	public int vipLevel {
		get { return data.buyNutsNum >= 200 ? 3 : data.buyNutsNum >= 100 ? 2 : data.buyNutsNum >= 30 ? 1 : 0; }
	}

	public void UpdateItemUseFlag(ORMAccess.CategoryType categoryType, int itemNo, int identityNo, ORMAccess.UseFlagType useFlagType) {
		oRMAccess.UpdateDataItem(categoryType, itemNo, identityNo, useFlagType);
	}

	/// <summary>
	/// The item worn of a dress type, 0 when none: worn dress rows carry use_flag Get.
	/// </summary>
	public int GetUseDress(DressUp.Type type) {
		Tbl_User_Item item = oRMAccess.GetDataItemOne(ORMAccess.CategoryType.Head + (int)type, ORMAccess.UseFlagType.Get);
		return item != null ? item.item_id : 0;
	}

	public List<int> collectionNumList {
		get { return data.collectionNumList; }
	}

	// The collection's master rows, list index = id - 1.
	List<Mst_Collection> mstCollectionList;
	public List<Mst_Collection> mst_collectionList {
		get { return mstCollectionList ?? (mstCollectionList = oRMAccess.dbManager.Query<Mst_Collection>("SELECT * FROM Mst_Collection ORDER BY id")); }
	}

	void Start() {
		WorldManager.LoadStageData();
	}

	// Lives come back one each LifeRecoverTime up to the full count; the other timers run down to 0.
	void Update() {
		float time = Time.deltaTime;
		if(data.chancePoint < LifeMax) {
			data.addChanceTimer -= time;
			if(data.addChanceTimer <= 0f) {
				data.chancePoint++;
				data.addChanceTimer += LifeRecoverTime;
			}
		}
		else {
			data.addChanceTimer = LifeRecoverTime;
		}
		if(data.life_2 < DiamondShop.Heart_2Max) {
			data.addlife_2Timer -= time;
			if(data.addlife_2Timer <= 0f) {
				data.life_2++;
				data.addlife_2Timer += DiamondShop.Heart_2Recover * 60;
			}
		}
		else {
			data.addlife_2Timer = DiamondShop.Heart_2Recover * 60;
		}
		data.stageFreeTimer = System.Math.Max(0f, data.stageFreeTimer - time);
		data.StarterTimer = System.Math.Max(0f, data.StarterTimer - time);
		data.firstPlayTimer = System.Math.Max(0f, data.firstPlayTimer - time);
		if(data.playLockTimer > 0f) {
			data.playLockTimer = System.Math.Max(0f, data.playLockTimer - time);
		}
	}

	public void Save() {
		PlayerPrefs.SetString(Key, JsonMapper.ToJson(data));
		PlayerPrefs.Save();
	}

	// mode is WorldManager.Mode's number.
	public void StageSave(int mode, int stage, int stars) {
		oRMAccess.UpdateStage(mode, stage, stars);
		Save();
	}

	public int GetDressUseNum() {
		int num = 0;
		for(ORMAccess.CategoryType type = ORMAccess.CategoryType.Head; type <= ORMAccess.CategoryType.Face; type++) {
			num += oRMAccess.GetDataItemList(type).Count;
		}
		return num;
	}

	#region Play lock
	// The first stage of the ten whose stars open the lock.
	public int CheckPlayLockStageMinNum() {
		return data.playLockStage - PlayLockStageNum;
	}

	public int CheckPlayLockStageMaxNum() {
		return PlayLockStageNum;
	}

	public int CalcPlayLockStageStarNum() {
		int stars = 0;
		for(int i = CheckPlayLockStageMinNum() - 1; i < data.playLockStage - 1 && i < data.stageStars.Count; i++) {
			stars += data.stageStars[i];
		}
		return stars;
	}

	public int CalcNeedPlayLockStageStarNum() {
		return PlayLockStageNum * 2;
	}

	public float GetPlayLockTime() {
		return PlayLockTime;
	}

	public void AddPlayLockStage(PlayUnlockType type) {
		data.playLockStage += PlayLockStageNum;
		data.playLockTimer = -1f;
		if(type == PlayUnlockType.Stroke) {
			data.unlockStroke++;
		}
		playUnlockFlag = true;
		Save();
	}
	#endregion
}
