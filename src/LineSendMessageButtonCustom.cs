/*
 * Extends LineSendMessageButton as a talk button that hides itself outside Japanese and shows an
 * error window instead of sending when LINE is not installed. Otherwise the base click does the
 * sending. LineResult then reports the send through LineService, and a returned count between 1
 * and limit grants the incentive for the configured type.
 */
using UnityEngine;
using Cross;
using Cross.Android;
using ObveZa.MonoBehaviour.WWW.Json;
public class LineSendMessageButtonCustom : LineSendMessageButton {
	public UILabel buttonLabel;
	[SerializeField]
	private int limit;//月に何回までインセンを受け取れるか
	[SerializeField]
	private int type;
	public MessageWindow errorWindow;
	public UILabel errorLabel;
	// Initialization
	void Start() {
		if(!Application.isPlaying) {
			return;
		}
		//日本語圏外は非アクティブ
		if(!MainManager.instance.GetLanguageIsJapanese(false)) {
			gameObject.SetActive(false);
		}
	}
	// Per frame update
	void Update() {
		if(!Application.isPlaying) {
			return;
		}
		//日本語か
		buttonLabel.text = !MainManager.instance.GetLanguageIsJapanese(false) ? "Talk" : "トーク";
	}
	void OnClick() {
		if(!Application.isPlaying) {
			return;
		}
		//インストールされているかどうか
		if(!LineManager.IsExistApplication) {
			errorLabel.text = !MainManager.instance.GetLanguageIsJapanese(false) ? "Not installed!" : "インストールしてないよ！";
			errorWindow.openFlag = true;
			return;
		}
		base.OnClick();
	}
	void LineResult(string result) {
		// The result string is not used; every call sends the report.
		LineService.SendMessage(Global.deviceId, type, LineSuccess, null, null);
	}
	void LineSuccess(JsonOperation jo) {
		//jsonが取得できなかった=>通信失敗
		if(jo == null) {
			return;
		}
		//jsonが取得できなかった=>サーバーエラー
		var json = jo.GetJson<UtilityJsonObject>();
		if(json == null) {
			return;
		}
		// 1 ~ limit回だったら
		if(json.count <= limit && json.count >= 1) {
			PresentIncentive();
		}
	}
	void PresentIncentive() {
		// Only type 0 has a reward; other types still report but grant nothing.
		switch(type) {
		case 0:
			//ポイントをあげる
			SaveData.instance.data.chancePoint += 1;
			SaveData.instance.Save();
			break;
		}
	}
}
