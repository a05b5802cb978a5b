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

	public class Data {
		public int coinNum;
		public int diamondPoint;
		public int chancePoint;
		public int life_2;
		public int hammerPoint, movePlus, rainbowPoint, bombPoint, crossPoint, slowPoint;
		public int catCapacityCurrent;
		// Diamonds bought this month: the VIP tiers.
		public int buyNutsNum;
		public float StarterTimer;
		public float firstPlayTimer;
		public int adUser;
		public int staminaTime;
		public int unityAdsDaily;
		public int level;
		public int cageGoodNumDaily;
		public int raceDaily;
		public int user_id;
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

	public void Save() {
		PlayerPrefs.SetString(Key, JsonMapper.ToJson(data));
		PlayerPrefs.Save();
	}
}
