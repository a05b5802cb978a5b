/*
 * Builds a localized share message from the player's registered id, the store links and a hashtag,
 * and opens the share sheet on each click. The first click on this component also posts the stage
 * and player stats to a backend.
 */
using UnityEngine;
using ObveZa.MonoBehaviour.WWW.Json;
using SocialConnector;

public class StageShareButton : MonoBehaviour {

	//文面
	const string Line2Jp = "いっしょにあそぼう！！";
	const string Line2En = "Let's play together!";
	const string Line3Jp = "シリアルコード : ";
	const string Line3En = "Serial code : ";

	string AndroidURL = string.Empty;
	string iOSURL = string.Empty;

	const string tag = "#animalslife_game";

	public string bodyText = string.Empty;
	public bool normalStage = true;
	public int stageNo;
	bool send;

	/// <summary>
	/// The links are copied here, so a click before Start shares empty links.
	/// </summary>
	void Start(){
		AndroidURL = DiamondShop.ResultSocialURL;
		iOSURL = DiamondShop.ResultSocialURLiOS;
	}

	void OnClick(){
		// Without a registered id, nothing is shared or posted.
		if (SaveData.instance == null || SaveData.instance.data == null || string.IsNullOrEmpty( SaveData.instance.data.resisteredId))
			return;

		string number = SaveData.instance.data.resisteredId.ToString();

		string bodyText = string.Empty;
		if (MainManager.Japanese (true))
			bodyText = this.bodyText + "\n\n" + Line2Jp;
		else
			bodyText = this.bodyText + "\n\n" + Line2En;

		if (MainManager.Japanese (true))
			bodyText += "\n\n" + Line3Jp + number;
		else
			bodyText += "\n\n" + Line3En + number;

		// The Android section is always added, but the iOS section only when its link is
		// non-empty.
		bodyText += "\n\nAndroid\n" + AndroidURL + ((!string.IsNullOrEmpty(iOSURL)) ? "\n\niOS\n" + iOSURL : string.Empty );

		//シェア文面
		bodyText += "\n\n" + tag;

		//シェア
		SocialConnector.SocialConnector.Share(bodyText, string.Empty);

		// The send flag limits posting to one time for each component instance, though sharing
		// repeats.
		if (!send) {
			// action_state02 is "0" for a normal stage, else "1".
			JsonOperation json = JsonManager.Create ("https://lb1.backend.example/ForestLife_2Web/rest/history/insertUserAction", "device_id", Global.deviceId, "action_state01", stageNo.ToString (), "action_state02", (normalStage) ? "0" : "1", "user_state01", SaveData.instance.data.diamondPoint.ToString (), "user_state02", SaveData.instance.data.coinNum.ToString (), "user_state03", WorldManager.getStageStarsNum (WorldManager.Mode.Normal).ToString (), "action_category", "201","app_ver","1");
			json.Start ();
			send = true;
		}
	}
}
