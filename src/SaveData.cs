using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using ObveZa.MonoBehaviour.WWW.Json;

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
		// Animals the cage shows at once; a new player has room for three.
		public int catCapacityCurrent = 3;
		// Dress items worn at once; a new player may wear one.
		public int dressCapacity = 1;
		public int loginTotal;
		// Login days in a row and in all, of the login bonus and of the cat bonus.
		public int continueLoginTotal;
		public int totalLoginDay;
		public int continueLoginTotalCat;
		public int totalLoginDayCat;
		// Pieces held of each collection item, by id - 1.
		public List<int> collectionNumList = new List<int>(new int[CollectionManager.Collection_Type_Num]);
		public int collectionGachaTicket;
		public int dressUpGachaTicket;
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
		public int trainingExp;
		public int dustNum;
		public float dustTimer;
		public int gachaFree;
	}

	public enum UseFlag {
		Have,
		Use
	}

	public Data data;
	public ORMAccess oRMAccess;
	public ORMAccessMst oRMAccessMst;
	public StageStarsData stageStarsData = new StageStarsData();
	// The record of an earlier version of the game; none is found, so every player counts as new.
	public Data oldUser;
	List<Mst_Cat> mstCatList;
	List<Mst_Skill> mstSkillList;
	List<Mst_Training> mstTrainingList;
	bool sendingCat;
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
		data.dustTimer = System.Math.Max(0f, data.dustTimer - time);
		if(data.playLockTimer > 0f) {
			data.playLockTimer = System.Math.Max(0f, data.playLockTimer - time);
		}
	}

	public void Save() {
		PlayerPrefs.SetString(Key, JsonMapper.ToJson(data));
		PlayerPrefs.Save();
	}

	// Sent by the engine as the app goes to the background or quits: what changed since the last Save is kept.
	void OnApplicationPause(bool pause) {
		if(pause) {
			Save();
		}
	}

	void OnApplicationQuit() {
		Save();
	}

	// mode is WorldManager.Mode's number.
	public void StageSave(int mode, int stage, int stars) {
		oRMAccess.UpdateStage(mode, stage, stars);
		Save();
	}

	// The dress items worn, one a type at most.
	public int GetDressUseNum() {
		int num = 0;
		for(ORMAccess.CategoryType type = ORMAccess.CategoryType.Head; type <= ORMAccess.CategoryType.Face; type++) {
			num += oRMAccess.GetDataItemList(type, ORMAccess.UseFlagType.Get).Count;
		}
		return num;
	}

	#region Animals
	public List<Tbl_User_Item> tbl_user_catList {
		get { return oRMAccess.GetDataItemList(ORMAccess.CategoryType.Cat); }
	}

	public List<Mst_Cat> mst_catList {
		get { return mstCatList ?? (mstCatList = oRMAccess.dbManager.Query<Mst_Cat>("SELECT * FROM Mst_Cat ORDER BY id")); }
	}

	public List<Mst_Skill> skillList {
		get { return mstSkillList ?? (mstSkillList = oRMAccess.dbManager.Query<Mst_Skill>("SELECT * FROM Mst_Skill ORDER BY id")); }
	}

	public List<Mst_Training> trainingList {
		get { return mstTrainingList ?? (mstTrainingList = oRMAccess.dbManager.Query<Mst_Training>("SELECT * FROM Mst_Training ORDER BY id")); }
	}

	public Mst_Cat SearchCat(int id) {
		return mst_catList.Find(cat => cat.id == id);
	}

	public static int Now() {
		return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	/// <summary>
	/// state08 holds when the animal came into the cage, 0 while it is out.
	/// </summary>
	public void CageInFeelingTimeCat(int catNo, int identityNo) {
		oRMAccess.UpdateDataState(ORMAccess.CategoryType.Cat, catNo, identityNo, (int)ORMAccess.StateType.FeelingTime, Now());
	}

	public void CageOutFeelingTimeCat(int catNo, int identityNo) {
		oRMAccess.UpdateDataState(ORMAccess.CategoryType.Cat, catNo, identityNo, (int)ORMAccess.StateType.FeelingTime, 0);
	}

	/// <summary>
	/// state06 holds when the animal's skill is ready again.
	/// </summary>
	public float GetSkillCoolTime(int itemId, int identity) {
		Tbl_User_Item cat = oRMAccess.GetDataItemOne(ORMAccess.CategoryType.Cat, itemId, identity);
		return cat == null ? 0 : Math.Max(0, cat.state06 - Now());
	}

	/// <summary>
	/// Tells the server that a waiting animal is taken; once it answers the animal is the player's and
	/// the callback gets its row (null on failure). False while another animal's request is out.
	/// </summary>
	public bool SendGetCatData(int catNo, int identityNo, int scale, ORMAccess.CategoryType category, Action<Tbl_User_Item> callback) {
		if(sendingCat) {
			return false;
		}
		sendingCat = true;
		JsonManager.Create("https://game-server.example/ForestLife_2Web/rest/history/insertUserAction", jo => {
			UpdateItemUseFlag(category, catNo, identityNo, ORMAccess.UseFlagType.Get);
			callback(oRMAccess.GetDataItemOne(category, catNo, identityNo));
		}, jo => callback(null), jo => sendingCat = false
			, "device_id", Global.deviceId, "action_category", "101", "action_state01", catNo.ToString()
			, "action_state02", identityNo.ToString(), "action_state03", scale.ToString(), "app_ver", "1").Start();
		return true;
	}
	#endregion

	#region Dress
	// A dress type's items by number - 1: the level (state01), negative while worn, 0 when not owned.
	List<int> DressList(DressUp.Type type) {
		var list = new List<int>(new int[DressUp.TypeItemMax[(int)type]]);
		foreach(Tbl_User_Item item in oRMAccess.GetDataItemList(ORMAccess.CategoryType.Head + (int)type)) {
			if(item.item_id > 0 && item.item_id <= list.Count) {
				int level = Math.Max(1, item.state01);
				list[item.item_id - 1] = item.use_flag == (int)ORMAccess.UseFlagType.Get ? -level : level;
			}
		}
		return list;
	}

	public List<int> headDressList {
		get { return DressList(DressUp.Type.Head); }
	}

	public List<int> clothesDressList {
		get { return DressList(DressUp.Type.Clothes); }
	}

	public List<int> faceDressList {
		get { return DressList(DressUp.Type.Face); }
	}

	public int GetDress(DressUp.Type type, int itemNo) {
		List<int> list = DressList(type);
		return itemNo > 0 && itemNo <= list.Count ? list[itemNo - 1] : 0;
	}

	/// <summary>
	/// Wearing an item takes off the other of its type; an owned item not worn is kept as Cage1.
	/// </summary>
	public void SetDress(DressUp.Type type, int itemNo, UseFlag useFlag) {
		ORMAccess.CategoryType category = ORMAccess.CategoryType.Head + (int)type;
		if(useFlag == UseFlag.Use) {
			foreach(Tbl_User_Item item in oRMAccess.GetDataItemList(category, ORMAccess.UseFlagType.Get)) {
				oRMAccess.UpdateDataItem(category, item.item_id, ORMAccess.UseFlagType.Cage1, item.state01);
			}
		}
		Tbl_User_Item dress = oRMAccess.GetDataItemOne(category, itemNo);
		oRMAccess.UpdateDataItem(category, itemNo, useFlag == UseFlag.Use ? ORMAccess.UseFlagType.Get : ORMAccess.UseFlagType.Cage1, dress == null ? 1 : dress.state01);
	}

	public bool CheckDressUse(DressUp.Type type) {
		return GetUseDress(type) > 0;
	}
	#endregion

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
