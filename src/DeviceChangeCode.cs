/*
 * Moves a player's data between devices through an NGUI panel. Issuing a code first saves the user
 * status through MainManager. Only after that save succeeds does it ask Service for a takeover
 * code, which it shows with the player's registered ID and the expiry in codeWindow. Redeeming
 * sends the entered serial and takeover codes together with this device's ID; a successful reply
 * makes MainManager reload data, and any other reply opens errorWindow. The load and execute flags
 * reject a second request while one is in flight and are cleared when the chain ends.
 */
using UnityEngine;
using System.Collections.Generic;

using ObveZa.MonoBehaviour.WWW.Json;

/// <summary>
/// デバイス変更用コードを表示するスクリプト
/// </summary>
public class DeviceChangeCode : MonoBehaviour {

	/// <summary>
	/// デバイス変更コードを入力するフィールド
	/// </summary>
	public UIInput uiInputChangeCode;
	/// <summary>
	/// 招待コードを入力するフィールド
	/// </summary>
	public UIInput uiInputInvitationCode;
	/// <summary>
	/// 設定でデバイス変更のパネルを開くボタン
	/// </summary>
	public MessageWindow changeWindow;
	/// <summary>
	/// デバイス変更コードを表示する画面を開くボタン
	/// </summary>
	public MessageWindow codeWindow;
	/// <summary>
	/// エラー画面を開くボタン
	/// </summary>
	public MessageWindow errorWindow;
	/// <summary>
	/// デバイス変更コードを表示するテキスト
	/// </summary>
	public UILabel changeCodeLabel;
	/// <summary>
	/// 招待コードを表示するテキスト
	/// </summary>
	public UILabel invitationCodeLabel;
	/// <summary>
	/// 有効期限を表示するテキスト
	/// </summary>
	public UILabel expirationDateLabel;
	/// <summary>
	/// エラー文を表示する
	/// </summary>
	public UILabel errorLabel;

	/// <summary>
	/// In Init, each label in this list gets the takeover-code caption in the current language.
	/// </summary>
	public List<UILabel> changeDesLabelList;

	public List<UILabel> invitaionDesLabelList;

	public UILabel exampleChangeLabel;

	public UILabel exampleInvitationLabel;

	public UILabel expirationDateDesLabel;

	/// <summary>
	/// Sets every caption to Japanese or English according to GetLanguageIsJapanese(false). It runs
	/// before the change window opens and before each code request.
	/// </summary>
	private void Init(){
		expirationDateDesLabel.text =  !MainManager.instance.GetLanguageIsJapanese(false)?"Expiration date" : "有効期限" ;
		for (int i = 0, l = changeDesLabelList.Count;i < l;i++){
			changeDesLabelList[i].text = !MainManager.instance.GetLanguageIsJapanese(false)?"Takeover code" : "引き継ぎコード" ;
		}
		for (int i = 0, l = invitaionDesLabelList.Count;i < l;i++){
			invitaionDesLabelList[i].text = !MainManager.instance.GetLanguageIsJapanese(false)?"Serial code" : "シリアルコード" ;
		}

		exampleChangeLabel.text = !MainManager.instance.GetLanguageIsJapanese(false)?"e.g.：123456789" : "例：123456789" ;
		exampleInvitationLabel.text = !MainManager.instance.GetLanguageIsJapanese(false)?"e.g.：987654321" : "例：987654321" ;
	}

	private void OpenChangeWindow(){
		Init();

		changeWindow.Open();
	}

	private void OpenCodeWindow(){
		codeWindow.Open();
	}

	/// <summary>
	/// True from the button press until the save fails or a takeover-code callback finishes.
	/// </summary>
	private bool load;
	/// <summary>
	/// デバイス引継用ボタンのハンドラー
	/// </summary>
	public void DeviceLoadChangeCode(){
		//多重実行禁止
		if(load){
			return;
		}
		// The flag is set before any work starts, so a repeated tap during the save or the code
		// request returns at the check above.
		load = true;

		Init();

		// The code request is chained from the save's success callback, so a failed save never
		// requests a code.
		MainManager.instance.SaveUserStatus(SaveUserStatusSuccess, SaveUserStatusFailure);
	}

	/// <summary>
	/// ユーザーステータスのセーブ成功時に呼び出されるメソッド
	/// </summary>
	/// <param name="jo">Jo.</param>
	private void SaveUserStatusSuccess(JsonOperation jo)
	{
		// MainManager finishes handling the save reply before the takeover-code request is sent
		// with this device's ID.
		MainManager.instance.SaveUserStatusFinish(jo);
		//引き継ぎコードを取得
		Service.DeviceLoadChangeCode(DeviceLoadChangeCodeSuccess, DeviceLoadChangeCodeFailure, null, Global.deviceId);
	}
	/// <summary>
	/// ユーザーステータスのセーブに失敗した場合に呼び出されるメソッド
	/// </summary>
	/// <param name="jo">Jo.</param>
	private void SaveUserStatusFailure(JsonOperation jo)
	{
		MainManager.instance.SaveUserStatusFailure(jo);
		Debug.Log("セーブ失敗");
		// Clearing the flag here lets the player retry, because no code request follows a failed
		// save.
		load = false;
	}

	/// <summary>
	/// 引き継ぎコードの取得に成功した時に呼ばれる
	/// </summary>
	/// <param name="jo">Jo.</param>
	private void DeviceLoadChangeCodeSuccess(JsonOperation jo){
		// A reply counts as a success only when it parses and both the code and the expiry are
		// non-empty. A null result or a missing field goes to the failure handler and shows the
		// error window.
		ChangeCode changeCode = jo.GetJson<ChangeCode>();
		if(changeCode != null && !string.IsNullOrEmpty(changeCode.newDeviceChangeCode) && !string.IsNullOrEmpty(changeCode.expirationDatetime))
		{
			Debug.Log("引き継ぎコード取得成功 = ");
			Debug.Log("有効期限 = " + changeCode.expirationDatetime);
			// The server supplies the takeover code and the expiry, but the invitation label shows
			// the player's own resisteredId from save data.
			changeCodeLabel.text = changeCode.newDeviceChangeCode;
			//自分の招待コードを表示する
			invitationCodeLabel.text = SaveData.instance.data.resisteredId;
			//有効期限を表示する
			expirationDateLabel.text = changeCode.expirationDatetime;
			
			codeWindow.Open();
		}
		else
		{
			DeviceLoadChangeCodeFailure(jo);
		}
		
		// Runs after either branch, so load is always cleared here; the failure path has already
		// cleared it as well.
		load = false;
	}

	/// <summary>
	/// 引き継ぎコードの取得に失敗した時に呼ばれる
	/// </summary>
	/// <param name="jo">Jo.</param>
	private void DeviceLoadChangeCodeFailure(JsonOperation jo){
		Debug.Log("引き継ぎコード取得失敗");

		errorLabel.text = !MainManager.instance.GetLanguageIsJapanese(false)?"Code acquisition failure." :  "引き継ぎコード取得に失敗しました。";
		errorWindow.Open();
		
		load = false;
	}

	/// <summary>
	/// True from a valid redeem request until one of its two callbacks runs.
	/// </summary>
	private bool execute;
	/// <summary>
	/// デバイス引継用ボタンのハンドラー
	/// </summary>
	public void DeviceExecuteDeviceChange(){
		//多重実行禁止
		if(execute){
			return;
		}
		// If either input is missing or empty, the method returns before execute is set, so the
		// player can fill both fields and try again.
		if (uiInputInvitationCode == null || string.IsNullOrEmpty(uiInputInvitationCode.text) || 
			uiInputChangeCode == null || string.IsNullOrEmpty(uiInputChangeCode.text))
		{
			return;
		}
		execute = true;
		
		// The arguments go in this order: device ID, invitation (serial) code, then takeover code.
		Service.DeviceExecuteDeviceChange(DeviceExecuteDeviceChangeSuccess, DeviceExecuteDeviceChangeFailure, null, Global.deviceId, uiInputInvitationCode.text, uiInputChangeCode.text);
	}
	
	/// <summary>
	/// 引き継ぎ処理が成功した時に呼ばれる
	/// </summary>
	/// <param name="jo">Jo.</param>
	private void DeviceExecuteDeviceChangeSuccess(JsonOperation jo){
		// Success requires isComplete to be true and errorCode to be 0 or less. A null reply falls
		// into the error branch with errorCode 0.
		IsComplete isComplete = jo.GetJson<IsComplete>();
		//デバイス移行成功
		if(isComplete != null && isComplete.isComplete && isComplete.errorCode <= 0)
		{
			Debug.Log("き引継ぎ成功");
			MainManager.instance.LoadDataForcing();
		}
		//デバイスの変更失敗
		else
		{
			Debug.Log("引き継ぎ失敗");
			//エラーメッセージを表示する
			switch(isComplete != null ? isComplete.errorCode : 0){
			// Only errorCode 2 shows the expiry message. Every other value, including the 0 used
			// for a null reply, shows the invalid-code message. For example, isComplete false with
			// errorCode 2 gives "The code expired."
			case 2:
				errorLabel.text = !MainManager.instance.GetLanguageIsJapanese(false)?"The code expired." : "期限の過ぎたコードです。";
				break;
			default:
				errorLabel.text = !MainManager.instance.GetLanguageIsJapanese(false)?"Invalid code." : "無効なコードです。";
				break;
			}
			errorWindow.Open();
		}
		
		execute = false;
	}
	
	/// <summary>
	/// 引き継ぎ処理に失敗した時に呼ばれる
	/// </summary>
	/// <param name="jo">Jo.</param>
	private void DeviceExecuteDeviceChangeFailure(JsonOperation jo){
		// A request failure only logs and clears execute; unlike the takeover-code failure, it
		// opens no error window.
		Debug.Log("引き継ぎ失敗");

		execute = false;
	}

	/// <summary>
	/// Json形式でデバイス引き継ぎコードを取得するのに必要
	/// </summary>
	public class ChangeCode
	{
		/// <summary>
		/// GetJson fills these public fields from the takeover-code reply.
		/// </summary>
		public string newDeviceChangeCode;
		public string expirationDatetime;
		public bool eof;
		
		public ChangeCode (){}
	}

	/// <summary>
	/// Json形式でデバイス移行完了が成功したか失敗したかを取得するのに必要
	/// </summary>
	public class IsComplete
	{
		/// <summary>
		/// GetJson fills these from the redeem reply; errorCode drives the message choice in
		/// DeviceExecuteDeviceChangeSuccess.
		/// </summary>
		public bool isComplete;
		public int errorCode;
		public bool eof;
		
		public IsComplete (){}
	}
}
