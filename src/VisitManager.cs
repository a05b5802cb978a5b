/*
 * Runs visits to friends' cages and the list of players who visited. LoadVisitList fetches both
 * lists and builds two grids of buttons from hidden templates. It also starts a scrolling label
 * that cycles through the visitors. Picking a friend calls LoadUserOuchiInfo, which stores that
 * house in static fields and reloads the Cage scene in visit mode. Those static fields outlast the
 * scene change, so furniture managers read the house through GetItemInfo. While visiting, strokes
 * fill a meter, and a full meter awards one heart each visit until friendStrokeGetNum reaches 3.
 */
using UnityEngine;
using System.Collections.Generic;
using ObveZa.MonoBehaviour;
using ObveZa.MonoBehaviour.WWW.Json;

public class VisitManager : MonoBehaviour {
	
	/// <summary>
	/// Set when a friend's house loads and cleared by SetVisitReturnCage. Other managers check it
	/// to choose the friend's data over saved data.
	/// </summary>
	public static bool VisitMode = false;
	
	/// <summary>
	/// The friend last requested. It is sent with the good report and the history records.
	/// </summary>
	private static int UserId = -1;
	
	public static string FriendName = string.Empty;
	
	[SerializeField] private GameObject friendHeader;
	
	[SerializeField] private UILabel friendName;
	
	[SerializeField] private GameObject fliendMeterAndHeartObject;
	
	[SerializeField] private GameObject friendHeartMeterObject;
	
	[SerializeField] private UISprite friendStrokeMeterSprite;
	
	[SerializeField] private UISprite friendHeartSprite;
	
	[SerializeField] private GameObject friendHeartParticle;
	
	[SerializeField] private GameObject friendHeartScale;
	
	[SerializeField] private UISprite getItemSprite;
	
	[SerializeField] private UILabel getItemName;
	
	[SerializeField] private MessageWindow getItemWindow;
	
	/// <summary>
	/// The meter fill is this divided by FriendStrokeValueMax. Strokes add 100 and eating adds 200,
	/// so ten strokes or five meals fill it.
	/// </summary>
	public static float FriendStrokeValue = 0f;
	
	private const float FriendStrokeValueMax = 1000f;
	
	/// <summary>
	/// Latches once a heart is awarded, so one visit can't award a second heart. Each successful
	/// house load resets it.
	/// </summary>
	private static bool FriendHeartGet = false;
	
	private int animationNum = 0;
	
	/// <summary>
	/// The x position at which the ticker text has fully scrolled out.
	/// </summary>
	private float animationEndX = 0;
	

	
	public MessageWindow visitWindow;
	
	private string VisitFirstFlagKey = "VisitFirstFlagKey";
	
	public MessageWindow visitErrorWindow;
	
	public MessageWindow visitDesWindow;
	
	public MessageWindow visitorListWindow;
	
	public MessageWindow visitGoodWindow;
	
	[SerializeField] private UILabel visitWindowTitleLabel;
	
	[SerializeField] private UILabel visitWindowNotesLabel;
	
	[SerializeField] private UILabel visitDesWindowTitleLabel;
	
	[SerializeField] private List<VisitUserButton> visitUserButtonList = new List<VisitUserButton>();
	
	[SerializeField] private List<VisitorUserButton> visitorUserButtonList = new List<VisitorUserButton>();
	
	[SerializeField] private VisitUserButton visitUserButton;
	
	[SerializeField] private VisitorUserButton visitorUserButton;

	[SerializeField] private UISprite levelLockSprite;

	[SerializeField] private UILabel animationLabel;

	[SerializeField] private GameObject visitorWindow;

	[SerializeField] private GameObject goodButton;

	[SerializeField] private GameObject visitorLabelWindow;

	private bool visitUserLoad = false;
	
	private bool visitUserLoadError = false;
	
	private bool visitLoad = false;

	private bool labelAnimation = false;

	/// <summary>
	/// True means the visitor panel is at -344, so the next toggle slides it to -117.
	/// </summary>
	private bool openFlag = true;
	
	/// <summary>
	/// The grids have two columns, 210 units apart, with rows 180 units apart.
	/// </summary>
	private const int Row = 2;
	
	private const float Scale = 1.0f;
	
	private const float DistanceX = 210;
	
	private const float DistanceY = 180;
	
	private Vector3 pos;

	public UISprite arrow;
	
	[System.Serializable]
	public class VisitUser {
		
		public List<UserInfo> userList;

		public List<UserInfo> visitorList;
		[System.Serializable]
		public class UserInfo {
			
			public int userId;
			
			public string userName;
			
			public int catId;
			
			public int bedId;

			public int good;

			public string datetime;
		}
	}
	
	private VisitUser visitUser;

	private int good = 0;
	[System.Serializable]
	public class UserOuchiInfo {
		
		public Cats[] cats;

		public Item bowl;

		public Item curtain;

		public Item dangle;

		public Item floor;

		public Item food;

		public Item house;

		public Item mat;

		public Item toy;

		public Item trimmer;

		public Item wall;

		public Item window;
		
		public Item[] decoration;

		public Item wheel;

		public Item slider;

		public Item swing;
	}
	
	public class Cats {
		public int id;
		
		public int s;
	}
	
	public class Item {
		public int id;
		
		public int x;
		
		public int y;
	}
	
	public static UserOuchiInfo userOuchiInfo;
	
	
	/// <summary>
	/// Runs on each scene load. The meter shows only while under 3 hearts. The explanation window
	/// opens once per install, on a visit made before any heart has been earned.
	/// </summary>
	void Start () {
		friendName.text = FriendName.ToString();
		friendHeader.SetActive( VisitMode );
		
		fliendMeterAndHeartObject.SetActive( SaveData.instance.data.friendStrokeGetNum < 3 );
		
		levelLockSprite.gameObject.SetActive( SaveData.instance.data.newUser == 1 && SaveData.instance.data.level < 13 );

		if( !VisitFirstFlag && VisitMode && SaveData.instance.data.friendStrokeGetNum <= 0 ) {
			VisitFirstFlag = true;

			visitDesWindowTitleLabel.text = !MainManager.instance.GetLanguageIsJapanese(false) ? "You receive a life when you pat a friend's animals!" : "お友達のどうぶつをなでると\nハートがもらえるよ！";
			
			visitDesWindow.openFlag = true;
		}
	}
	
	void Update() {
		UpdateFriendHeart();
		
		UpdateAnimationLabel();
	}
	
	/// <summary>
	/// Stored in PlayerPrefs, and the setter only ever writes 1, so assigning false has no effect.
	/// </summary>
	private bool VisitFirstFlag {
		get
		{
			return PlayerPrefs.GetInt(VisitFirstFlagKey, 0) == 1;
		}
		set
		{
			if( value == true ) {
				PlayerPrefs.SetInt(VisitFirstFlagKey, 1);
			}
		}
	}
	
	/// <summary>
	/// Does nothing while the window is already open or a list load is still running. After a
	/// failed load it shows the network error instead.
	/// </summary>
	public void OpenVisitWindow() {
		if( visitWindow.window.gameObject.activeSelf || visitUserLoad ) {
			return;
		}
		
		if( visitUserLoadError ) {
			visitErrorWindow.text = !MainManager.instance.GetLanguageIsJapanese(false) ? "Network Error." : "通信エラーです。";
			visitErrorWindow.openFlag = true;
			Debug.Log("訪問List取得失敗");
		} else {
			visitWindow.openFlag = true;
		}
	}

	/// <summary>
	/// Raises CageManager.OpenVisitorWindow, which CloseVisitorWindow lowers again.
	/// </summary>
	public void OpenVisitorWindow() {
		if( visitorListWindow.window.gameObject.activeSelf || visitUserLoad ) {
			return;
		}
		if( visitUserLoadError ) {
			visitErrorWindow.text = !MainManager.instance.GetLanguageIsJapanese(false) ? "Network Error." : "通信エラーです。";
			visitErrorWindow.openFlag = true;
			Debug.Log("訪問List取得失敗");
		} else {
			visitorListWindow.openFlag = true;
			CageManager.OpenVisitorWindow = true;
		}
	}


	/// <summary>
	/// Slides the visitor panel between x -117 and -344 over 0.5 seconds and swaps the arrow sprite
	/// to match.
	/// </summary>
	public void MoveVisitorWindow(){
		if (openFlag) {
			openFlag=false;

			iTween.MoveTo(visitorLabelWindow, iTween.Hash(new object[] {"x", -117, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.linear }));
			arrow.spriteName="good_close";
		} else {
			openFlag=true;
		
			iTween.MoveTo(visitorLabelWindow, iTween.Hash(new object[] {"x", -344, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.linear}));
			arrow.spriteName="good_open";

		}
	}

	public void CloseVisitorWindow(){
		CageManager.OpenVisitorWindow = false;
	}


	public void LoadVisitList() {
		// Blocks both Open methods until the success or failure handler clears this flag.
		visitUserLoad = true;
		
		List<string> paramList = new List<string> ();
		paramList.Add ("device_id");
		paramList.Add (Global.deviceId);
		
		JsonOperation jo = JsonManager.Create("https://game-server.example/ForestLife_2Web/rest/friend/loadOuchiUserList", LoadVisitListSuccess, LoadVisitListFailure, null, paramList.ToArray());
		jo.Start();
	}
	
	private void LoadVisitListSuccess(JsonOperation jo) {
		visitUser = jo.GetJson<VisitUser>();
		
		// An empty or missing friend list is treated the same as a network failure.
		if( visitUser == null || visitUser.userList == null || visitUser.userList.Count <= 0 ) {
			LoadVisitListFailure(jo);
			return;
		}
		
		// Destroys buttons from any earlier load so that reloading does not stack copies.
		for( int i = 0 , length = visitUserButtonList.Count ; i < length ; i++ ) {
			if( visitUserButtonList[i] == null ) {
				continue;
			}
			
			Destroy( visitUserButtonList[i].gameObject );
		}
		
		for( int i = 0 , length = visitorUserButtonList.Count ; i < length ; i++ ) {
			if( visitorUserButtonList[i] == null ) {
				continue;
			}
			
			Destroy( visitorUserButtonList[i].gameObject );
		}
		
		visitWindowTitleLabel.text = !MainManager.instance.GetLanguageIsJapanese (false) ? "House Select" : "お家選択";
		
		visitWindowNotesLabel.text = !MainManager.instance.GetLanguageIsJapanese (false) ? "You can receive life from upto 3 people each day!" : "1日3人までハートがもらえるよ！";
		
		visitWindow.text = !MainManager.instance.GetLanguageIsJapanese (false) ? "Please select house." : "どのお家に遊びに行きますか？";
		
		visitUserLoad = false;
		
		visitUserLoadError = false;
		
		// The template is active while it is cloned, so clones start active; it is hidden again
		// once the grids are built.
		visitUserButton.gameObject.SetActive (true);
		
		visitUserButtonList.Clear ();
		
		visitorUserButtonList.Clear ();
		
		// The ticker starts again from the first of the new visitors.
		labelAnimation = false;
		
		animationNum = 0;
		
		VisitUserButton visitUserButtonTemp = null;
		
		float posX = -105;
		
		float posY = visitUserButton.transform.localPosition.y;
		
		for( int i = 0 , length = visitUser.userList.Count ; i < length ; i++ ) {
			if( visitUser.userList[i] == null ) {
				continue;
			}
			
			visitUserButtonTemp = Instantiate( visitUserButton );
			
			visitUserButtonTemp.transform.name = "VisitUserButton " + i;
			
			visitUserButtonTemp.transform.parent =  visitUserButton.transform.parent;
			
			visitUserButtonTemp.transform.localScale =  visitUserButton.transform.localScale * Scale;
			
			visitUserButtonTemp.transform.localEulerAngles = visitUserButton.transform.localEulerAngles;
			
			pos = visitUserButton.transform.localPosition;
			// For example, i=0 gives x=-105 on the first row and i=1 gives x=105. i=2 goes back to
			// x=-105, 180 units lower.
			pos.x =  posX + DistanceX * ( i % Row );
			pos.y =  posY - DistanceY * ( i / Row );
			
			visitUserButtonTemp.transform.localPosition = pos;
			
			visitUserButtonTemp.userName.text = visitUser.userList[i].userName;
			
			visitUserButtonTemp.userId = visitUser.userList[i].userId;
			
			// Ids outside 1 to 33 are skipped, so the clone keeps the template's value.
			if( visitUser.userList[i].catId > 0 && visitUser.userList[i].catId <= 33 ) {
				visitUserButtonTemp.catId = visitUser.userList[i].catId;
			}
			
			if( visitUser.userList[i].bedId > 0 && visitUser.userList[i].bedId <= 15 ) {
				visitUserButtonTemp.bedId = visitUser.userList[i].bedId;
			}

			visitUserButtonList.Add( visitUserButtonTemp );
		}

		VisitorUserButton visitorUserButtonTemp = null;

		for( int i = 0 , length = visitUser.visitorList.Count ; i < length ; i++ ) {
			if( visitUser.visitorList[i] == null ) {
				continue;
			}

			visitorUserButtonTemp = Instantiate( visitorUserButton );

			visitorUserButtonTemp.transform.name = "VisitorUserButton " + i;

			visitorUserButtonTemp.transform.parent =  visitorUserButton.transform.parent;

			visitorUserButtonTemp.transform.localScale =  visitorUserButton.transform.localScale * Scale;

			visitorUserButtonTemp.transform.localEulerAngles = visitorUserButton.transform.localEulerAngles;

			pos = visitorUserButton.transform.localPosition;
			pos.x =  posX + DistanceX * ( i % Row );
			// Visitor rows count down from the template's own y.
			pos.y -=  DistanceY * ( i / Row );

			visitorUserButtonTemp.transform.localPosition = pos;

			visitorUserButtonTemp.userName.text = visitUser.visitorList[i].userName;

			visitorUserButtonTemp.userId = visitUser.visitorList[i].userId;

			if( visitUser.visitorList[i].catId > 0 && visitUser.visitorList[i].catId <= 33 ) {
				visitorUserButtonTemp.catId = visitUser.visitorList[i].catId;
			}

			if( visitUser.visitorList[i].bedId > 0 && visitUser.visitorList[i].bedId <= 15 ) {
				visitorUserButtonTemp.bedId = visitUser.visitorList[i].bedId;
			}

			visitorUserButtonTemp.goodId = visitUser.visitorList[i].good;

			visitorUserButtonTemp.goodobj.SetActive( visitorUserButtonTemp.goodId > 0 );

			visitorUserButtonList.Add( visitorUserButtonTemp );

			// The ticker runs only once a visitor button exists, which keeps animationNum inside
			// visitorUserButtonList.
			labelAnimation = true;
			visitorWindow.SetActive (true);
		}

		if (labelAnimation) ChangeAnimationLabel ();

		
		visitUserButton.gameObject.SetActive (false);
		visitorUserButton.gameObject.SetActive (false);

		Debug.Log("訪問List取得成功");
	}
	
	/// <summary>
	/// Clears the loading flag and marks the error, so the next Open call shows the network
	/// message.
	/// </summary>
	private void LoadVisitListFailure(JsonOperation jo) {
		visitUserLoad = false;
		
		visitUserLoadError = true;
	}
	
	
	public void SetVisitCage(int userId) {
		// Blocks repeated taps from starting parallel house loads; both house-load handlers clear
		// it.
		if( visitLoad ) {
			return;
		}
		
		visitLoad = true;
		
		LoadUserOuchiInfo( userId );
	}

	/// <summary>
	/// Records a good to send on return, and hides the button so it can be given only once.
	/// </summary>
	public void GoodButton(){
		good = 1;
		visitGoodWindow.Open ();
		goodButton.SetActive (false);
	}
	
	/// <summary>
	/// Leaves visit mode and restores the dress-up state saved on entry. Asks the Cage scene to
	/// reopen the visit window, then reports the friend and the good flag. The daily good count
	/// rises only when a good was given.
	/// </summary>
	public void SetVisitReturnCage() {
		VisitMode = false;
		
		CageManager.DressUpScene = CageManager.DressUpScenePrev;
		
		CageManager.OpenVisitWindow = true;
		
		SceneManager2.instance.Load("Cage");

		List<string> paramList = new List<string> ();
		paramList.Add ("device_id");
		paramList.Add (Global.deviceId);
		paramList.Add ("friend_id");
		paramList.Add (UserId.ToString());
		paramList.Add ("good");
		paramList.Add (good.ToString ());

		JsonOperation jo = JsonManager.Create ("https://game-server.example/ForestLife_2Web/rest/friend/submitIine", LoadVisitListSuccess, LoadVisitListFailure, null, paramList.ToArray ());
		jo.Start ();

		if (good > 0) {
			SaveData.instance.data.cageGoodNumDaily++;
		}
	}
	
	public void LoadUserOuchiInfo(int userId) {
		List<string> paramList = new List<string>();
		
		// Stored before the request so the success handler and later reports use this friend.
		UserId = userId;
		
		paramList.Add("device_id");
		paramList.Add(Global.deviceId);
		
		paramList.Add("ouchi_user_id");
		paramList.Add(userId.ToString());
		
		JsonOperation jo = JsonManager.Create("https://game-server.example/ForestLife_2Web/rest/friend/loadUserOuchiInfo", LoadUserOuchiInfoSuccess, LoadUserOuchiInfoFailure, null, paramList.ToArray());
		jo.Start();
	}
	
	/// <summary>
	/// Clears visitLoad before parsing so a failed parse does not leave loads blocked.
	/// </summary>
	public void LoadUserOuchiInfoSuccess(JsonOperation jo) {
		visitLoad = false;
		
		userOuchiInfo = jo.GetJson<UserOuchiInfo>();
		
		if( userOuchiInfo == null ) {
			LoadUserOuchiInfoFailure(jo);
			return;
		}
		
		VisitMode = true;
		
		// Saves the dress-up state so SetVisitReturnCage can restore it, then disables dress-up
		// for the visit.
		CageManager.DressUpScenePrev = CageManager.DressUpScene;
		
		CageManager.DressUpScene = false;
		
		// Meter and latch are reset each visit, so every friend's house offers a fresh heart.
		FriendStrokeValue = 0f;
		
		FriendHeartGet = false;
		
		
		JsonManager.Create("https://game-server.example/ForestLife_2Web/rest/history/insertUserAction",
			"device_id", Global.deviceId,
			"action_state01", UserId.ToString(),
			"action_state02", SaveData.instance.data.chancePoint.ToString(),
			"action_state03", SaveData.instance.data.friendStrokeGetNum.ToString(),
			"action_category", "103",
			"app_ver", "1").Start();
		
		// Switching scenes last lets the new Cage scene find VisitMode and userOuchiInfo already
		// set.
		SceneManager2.instance.Load("Cage");
		
		Debug.Log("訪問Load成功");
	}
	
	public void LoadUserOuchiInfoFailure(JsonOperation jo) {
		visitLoad = false;
		
		// Cleared so GetItemInfo returns null rather than a stale house.
		userOuchiInfo = null;
		
		visitErrorWindow.text = !MainManager.instance.GetLanguageIsJapanese(false) ? "Network Error." : "通信エラーです。";
		visitErrorWindow.openFlag = true;

		Debug.Log("訪問Load失敗");
	}
	
	/// <summary>
	/// Returns null when no house is loaded or the category is not listed. Callers such as
	/// BowlManager turn that null into -1. Categories map through this table, for example Bed to
	/// house, Pool to trimmer and Toy to dangle.
	/// </summary>
	public static Item GetItemInfo( ORMAccess.CategoryType category ) {
		if( userOuchiInfo == null ) {
			return null;
		}
		
		switch( category ) {
			case ORMAccess.CategoryType.Bed:
			return userOuchiInfo.house;
			case ORMAccess.CategoryType.Bowl:
			return userOuchiInfo.bowl;
			case ORMAccess.CategoryType.Pool:
			return userOuchiInfo.trimmer;
			case ORMAccess.CategoryType.Ground:
			return userOuchiInfo.floor;
			case ORMAccess.CategoryType.Food:
			return userOuchiInfo.food;
			case ORMAccess.CategoryType.BackGround:
			return userOuchiInfo.wall;
			case ORMAccess.CategoryType.Fence:
			return userOuchiInfo.window;
			case ORMAccess.CategoryType.Hurdle:
			return userOuchiInfo.mat;
			case ORMAccess.CategoryType.Toy:
			return userOuchiInfo.dangle;
			case ORMAccess.CategoryType.Wheel:
			return userOuchiInfo.wheel;
			case ORMAccess.CategoryType.Slide:
			return userOuchiInfo.slider;
			case ORMAccess.CategoryType.Swing:
			return userOuchiInfo.swing;
		}
		
		
		return null;
	}
	
	public enum StrokeType {
		Stroke = 0,
		Eat = 1
	}
	
	public static void AddFriendStrokeValue( StrokeType strokeType ) {
		// Ignored once three hearts are collected or this visit's heart is already won.
		if( SaveData.instance.data.friendStrokeGetNum >= 3 ) {
			return;
		}
		
		if( FriendHeartGet ) {
			return;
		}
		
		switch( strokeType ) {
		case StrokeType.Stroke:
			FriendStrokeValue += 100f;
			break;
		case StrokeType.Eat:
			FriendStrokeValue += 200f;
			break;
		}
	}
	
	/// <summary>
	/// Called every frame. The meter follows FriendStrokeValue until the latch closes, and a full
	/// meter awards the heart once.
	/// </summary>
	private void UpdateFriendHeart() {
		if( SaveData.instance.data.friendStrokeGetNum >= 3 ) {
			return;
		}
		
		if( !FriendHeartGet ) {
			friendStrokeMeterSprite.fillAmount = FriendStrokeValue / FriendStrokeValueMax;
		}
		
		if( friendStrokeMeterSprite.fillAmount >= 1f && !FriendHeartGet ) {
			FriendHeartGet = true;
			
			// Saving right away keeps the award if the scene changes before the next save.
			SaveData.instance.data.chancePoint++;
			
			SaveData.instance.data.friendStrokeGetNum++;
			
			SaveData.instance.Save();
			
			FriendStrokeValue = 0f;
			
			JsonManager.Create("https://game-server.example/ForestLife_2Web/rest/history/insertUserAction",
				"device_id", Global.deviceId,
				"action_state01", UserId.ToString(),
				"action_state02", SaveData.instance.data.chancePoint.ToString(),
				"action_state03", SaveData.instance.data.friendStrokeGetNum.ToString(),
				"action_category", "104",
				"app_ver", "1").Start();
			
			getItemSprite.gameObject.SetActive( false );
			
			friendHeartParticle.SetActive( true );
			
			// Ratio of the item sprite width to the heart's, so the heart ends up the item
			// sprite's size.
			float scale = (float)getItemSprite.width / (float)friendHeartSprite.width;
			
			// When the move ends, iTween calls TweenEnd on this object.
			iTween.MoveTo(friendHeartSprite.gameObject, iTween.Hash(new object[]{
				"x", getItemSprite.gameObject.transform.position.x,
				"y", getItemSprite.gameObject.transform.position.y,
				"time", 1.25f,
				"oncomplete", "TweenEnd",
				"oncompletetarget", gameObject,
				"easetype", iTween.EaseType.easeInOutCubic
			}));
			
			iTween.ScaleTo(friendHeartScale.gameObject, iTween.Hash(new object[]{
				"x", scale,
				"y", scale,
				"z", scale,
				"time", 1.25f,
				"easetype", iTween.EaseType.easeInOutCubic
			}));
		}
	}
	
	/// <summary>
	/// Opens the item window once the flying heart has landed.
	/// </summary>
	private void TweenEnd() {
		getItemWindow.openFlag = true;
		
		getItemName.text = !MainManager.instance.GetLanguageIsJapanese(false) ? "Get Item!" : "アイテムゲット！";
	}
	
	/// <summary>
	/// Swaps the flying heart for the item sprite and moves the particle under that sprite. After
	/// waiting the window's autoCloseTime, it shrinks the meter to zero over that same time.
	/// </summary>
	private void OpenFinish() {
		getItemSprite.gameObject.SetActive( true );
		
		friendHeartParticle.transform.parent = getItemSprite.gameObject.transform;
		
		friendHeartSprite.gameObject.SetActive( false );
		
		iTween.ScaleTo(friendHeartMeterObject, iTween.Hash(new object[] {"x", 0f, "y", 0f, "z", 0f,
			"delay", getItemWindow.autoCloseTime,
			"time", getItemWindow.autoCloseTime,
			"easetype", iTween.EaseType.easeInBack}));
	}
	
	public void PlaySpecialAd( string indexString ) {
		// int.Parse throws when the string is not a whole number.
		int index = int.Parse( indexString );
		
		MainManager.instance.PlaySpecialAd( index );
	}
	
	/// <summary>
	/// Moves the label 1 unit left per frame, so its speed depends on the frame rate. Once it
	/// passes animationEndX it moves to the next visitor and wraps to the start; three visitors
	/// cycle 0, 1, 2, 0.
	/// </summary>
	private void UpdateAnimationLabel() {
		if (labelAnimation) {
			if (animationEndX < animationLabel.transform.localPosition.x) {
				animationLabel.transform.localPosition += new Vector3 (-1, 0, 0);
			} else {
				animationNum++;
				if (visitorUserButtonList.Count <= animationNum) animationNum = 0;
				ChangeAnimationLabel ();
			}
		}
	}

	void ChangeAnimationLabel(){
		if (visitorUserButtonList [animationNum].goodId > 0) {
			if (MainManager.Japanese(false)) {
				animationLabel.text = visitorUserButtonList [animationNum].userName.text + "さんが遊びに来てgood!!をしてくれたよ！";
			} else {
				animationLabel.text = visitorUserButtonList [animationNum].userName.text + " did the evaluation visit";
			}
		} else {
			if (MainManager.Japanese(false)) {
				animationLabel.text = visitorUserButtonList [animationNum].userName.text + "さんが遊びに来てくれたよ！";
			} else {
				animationLabel.text = visitorUserButtonList [animationNum].userName.text + " visited";
			}
		}
		// Restarts at x=108. The end point is the label width plus 108, to the left of zero. For a
		// 300-wide label the end is -408, so the text travels 516 units, 516 frames.
		animationLabel.transform.localPosition = new Vector3 (108,-1,0);
		animationEndX = (-1) * animationLabel.width - 108;
	}

}
