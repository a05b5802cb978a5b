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
		public int level;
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
		public float StarterTimer;
		public int unityAdsDaily;
		public int unityAdsHeartNum;
		public int facebookFirstLogin;
	}

	public Data data;
	public ORMAccess oRMAccess;

	void Awake() {
		instance = this;
		DontDestroyOnLoad(gameObject);
		data = PlayerPrefs.HasKey(Key) ? JsonMapper.ToObject<Data>(PlayerPrefs.GetString(Key)) : new Data();
	}

	public void Save() {
		PlayerPrefs.SetString(Key, JsonMapper.ToJson(data));
		PlayerPrefs.Save();
	}
}
