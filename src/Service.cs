/*
 * Builds requests for the game's server endpoints: user status, Facebook linking, and device data
 * transfer. Each method packs its arguments into alternating name/value strings, hands them with a
 * fixed URL and any callbacks to JsonManager.Create, and calls Start on the resulting operation.
 * The method then returns that operation, so callers receive it after Start has already been
 * called. No state is kept between calls. The two user-status methods share one endpoint but send
 * different field sets.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using ObveZa.MonoBehaviour.WWW.Json;
using LitJson;


public static class Service
{

	/// イージー：アプリ再開、ステージ開始、ステージ終了トリガー
	//戻り値：Data/[isSucceeded][errorInfo][request_id][time_diamond][time_coin][time_point][time_date_mill][toast_flg][toast_message]
	public static JsonOperation UpdateUserStatus( Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally
		, string appVer, string deviceId, string country, string userName
		, int stage, double playTime, int eventStars, int star, int level, int tapPoints, int eventId
		, int diamondNum, int coinNum, string userAchieve, string userEvent, string userDifficult, string userItems
		, bool notificationFlag, string comment, int catId, int bedId, int appUpdate )
	{
		// Entries alternate key then value, so the list always holds an even count; any pair added
		// out of step would shift every later key onto a value.
		var list = new List<string>();

		list.Add ("app_ver");		list.Add ( appVer );
		list.Add ("device_id");	    list.Add ( deviceId );
		list.Add ("country_code");	list.Add ( country );

		// user_name is sent only when a name is given; for a null or empty userName the key is
		// left out rather than sent blank.
		if (!string.IsNullOrEmpty (userName)) {
		list.Add ("user_name");	    list.Add ( userName );
		}

		list.Add ("user_state01");	list.Add ( stage.ToString() );
		// The cast truncates toward zero, so a playTime of 12.9 is sent as "12".
		list.Add ("user_state02");	list.Add ( ((int)playTime).ToString() );
		list.Add ("user_state03");	list.Add ( eventStars.ToString() );
		list.Add ("user_state04");	list.Add ( star.ToString() );
		list.Add ("user_state05");	list.Add ( level.ToString() );
		// appUpdate goes in user_state06, so the state keys follow their numbering, not the
		// parameter order.
		list.Add ("user_state06");	list.Add ( appUpdate.ToString() );
		list.Add ("user_state07");	list.Add ( tapPoints.ToString() );

		// user_state08 is sent only for a positive eventId; 0 or a negative id omits the key.
		if (eventId > 0) {
		list.Add ("user_state08");	list.Add(eventId.ToString());
		}

		list.Add ("user_state10");	list.Add ( diamondNum.ToString() );
		list.Add ("user_state11");	list.Add ( coinNum.ToString() );

		list.Add ("user_achieve");		list.Add ( userAchieve );
		list.Add ("user_event");		list.Add ( userEvent );
		list.Add ("user_difficult");	list.Add ( userDifficult );
		list.Add ("user_items");		list.Add ( userItems );
		// The flag is sent as "1" for true and "0" for false.
		list.Add ("push_flag");		list.Add ( notificationFlag == false ? "0" : "1" );
		list.Add ("comment");		list.Add ( comment );

		// catId is sent under icon_id and bedId under user_level, each only when positive.
		if (catId > 0) {
		list.Add ("icon_id");	list.Add ( catId.ToString() );
		}

		if (bedId > 0) {
		list.Add ("user_level");	list.Add ( bedId.ToString() );
		}

		// list.ToArray() passes the pairs in the order they were added.
		var op = JsonManager.Create("https://api.example/ForestLife_2Web/rest/user/updateUserStatus"
			, success, failure, @finally
			, list.ToArray() );
		op.Start();
		return op;
	}


	// Android、iOSの機種変更を考慮して、アプリ起動ごとに呼び出される
	public static JsonOperation UpdateUserStatusDeleteFlg( Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally
		, string deviceId )
	{
		// Uses the same endpoint as UpdateUserStatus, but sends only the device id and a
		// delete_flg of "0".
		var op = JsonManager.Create("https://api.example/ForestLife_2Web/rest/user/updateUserStatus"
			, success, failure, @finally
			, "device_id", deviceId
			, "delete_flg", "0" );
		op.Start();
		return op;
	}


	// 保有しているダイヤ情報や、開始時間・終了時間情報を返却する。（00：00からの差分）
	public static JsonOperation LoadUserStatusJewel12(Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally
		, string deviceId )
	{
		var list = new List<string>();

		list.Add ("device_id");		list.Add ( deviceId );

		var op = JsonManager.Create("https://api.example/ForestLife_2Web/rest/user/loadUserStatusJewel12d"
			, success, failure, @finally
			, list.ToArray() );
		
		op.Start();
		return op;
	}


	//戻り値：Data/[isSucceeded][errorInfo][resulttime][time_date]
	public static JsonOperation InsertFacebook( string facebookId, string requestId
		, int int01, int int02, int int03, int int04, int int05
		, string string01, string string02, string string03, string string04, string string05 )
	{
		// No callbacks are passed, so the caller can only act on the returned operation.
		var op = JsonManager.Create("https://api.example/ForestLife_2Web/rest/facebook/insertFacebook"
			, "facebook_id", facebookId, "request_id", requestId
			, "int01", int01.ToString(), "int02", int02.ToString(), "int03", int03.ToString(), "int04", int04.ToString(), "int05", int05.ToString()
			, "string01", string01, "string02", string02, "string03", string03, "string04", string04, "string05", string05
			);
		
		op.Start();
		return op;
	}


	public static JsonOperation UpdateFacebookUser()
	{
		// Sends FB.UserId as the id and an empty string as the request id, with all three
		// callbacks null.
		return UpdateFacebookUser( FB.UserId, string.Empty
             ,  null, null, null );
	}
	// 戻り値：Data/[isSucceeded][errorInfo]
	public static JsonOperation UpdateFacebookUser( string facebookId, string requestId, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally )
	{
		var op = JsonManager.Create("https://api.example/ForestLife_2Web/rest/facebook/updateFacebookUser"
			, success, failure, @finally
			, "facebook_id", facebookId, "request_id", requestId );
		
		op.Start();
		return op;
	}



	//データ引き継ぎ：引き継ぎコード生成
	public static JsonOperation DeviceLoadChangeCode( Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally
		, string deviceId )
	{
		var op = JsonManager.Create("https://api.example/ForestLife_2Web/rest/device/loadChangeCode"
		                            , success, failure, @finally, "device_id", deviceId );
		op.Start();
		
		return op;
	}
	
	//データ引き継ぎ：引き継ぎコードでデータベース更新
	public static JsonOperation DeviceExecuteDeviceChange( Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally
		, string deviceId, string invitationCode, string changeCode )
	{
		// Sends the device id with both codes; the change code comes from the code-generation
		// request above.
		var op = JsonManager.Create("https://api.example/ForestLife_2Web/rest/device/executeDeviceChange"
		                            , success, failure, @finally, "device_id", deviceId, "invitation_code", invitationCode, "change_code", changeCode );
		op.Start();
		
		return op;
	}

}
