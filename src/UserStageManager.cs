/*
 * Shows a two-column list of user-made stages fetched from a web endpoint, with three list tabs
 * ("0", "1" and "2" map to the random, good and hard buttons) and a new/total toggle.
 * LoadUserStage recolors the tabs, destroys the old entries and shows a loading window. It then
 * either rebuilds the list from a cached copy or posts a request whose success callback caches the
 * result and builds the list. The six caches and their timestamps are static, so they outlive this
 * component. Each frame, two balloon prompts are shown or hidden from the daily creation count,
 * the player level and the arrow's visibility.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ObveZa.MonoBehaviour.WWW.Json;

public class UserStageManager : MonoBehaviour
{
    /// <summary>
    /// Vertical spacing between rows of the list, in the parent's local units.
    /// </summary>
    private float OffsetY = 260f;
    public UserStage stageBase;
	public GameObject baloon;//ツッコミスタンプ
	public GameObject baloon2;//ツッコミスタンプ
	public UISprite goodButton, hardButton, randomButton;
	public UILabel  goodButtonLabel, hardButtonLabel,randomButtonLabel;
	public UISprite NewButton,totalButton;
	public UILabel  NewButtonLabel,totalButtonLabel;
	
	public Color offButtonColor, offButtonLabelColor, onButtonColor, onButtonLabelColor;
	public Color offButtonLabelEffectColor, onButtonLabelEffectColor;

    public GameObject selectStageButton;

    public GameObject arrow;

    #region JsonObjectDefine
    [Serializable]
    public class StageDataList
    {
        public StageData[] stageList;
    }

    public class StageData
    {
        public int id;
        public int user_id;
        public string user_name;
        public int play_count;
        public int star3;
        public int star2;
        public int star1;
        public int good;
        public string stage_data;
    }
    #endregion

	/// <summary>
	/// Tab id as a string; the methods below compare it only against "0", "1" and "2".
	/// </summary>
	private string listId = "0";
	/// <summary>
	/// Selects the new or total caches, and is sent to the server as is_weekly "1" or "0".
	/// </summary>
	private bool is_new = true;
    private List<UserStage> stageList = new List<UserStage>();
    private bool isWeekly = true;

	private StageDataList newRandomStageDataList;
	/// <summary>
	/// An unset DateTime is the minimum value, so the first lookup of each list always counts as
	/// expired and triggers a request.
	/// </summary>
	private static DateTime newRandomStagesuccessTime;
	private StageDataList newGoodStageDataList;
    private static DateTime newGoodStagesuccessTime;
	private StageDataList newHardStageDataList;
    private static DateTime newHardStagesuccessTime;

	private StageDataList totalRandomStageDataList;
	private static DateTime totalRandomStagesuccessTime;
	private StageDataList totalGoodStageDataList;
    private static DateTime totalGoodStagesuccessTime;
	private StageDataList totalHardStageDataList;
    private static DateTime totalHardStagesuccessTime;

    public GameObject messageWindow;
    public UILabel messageText;

    public GameObject touchFillter;


    void Start()
    {
        LoadUserStage("0");
    }
    void Update()
    {
		baloon.SetActive(DiamondShop.CreatesStageAddHaertNum >  SaveData.instance.data.stageCreateDaily);
		// The second balloon additionally needs level 5 or higher and the arrow to be hidden.
		baloon2.SetActive((DiamondShop.CreatesStageAddHaertNum >  SaveData.instance.data.stageCreateDaily)&& (SaveData.instance.data.level >= 5)&&(arrow.activeSelf==false));
		
    }

    private void LoadUserStage(string num)
    {
        listId = num;
		
		if (randomButton != null) {
			randomButton.color = (listId == "0") ? onButtonColor: offButtonColor;
		}
		if (randomButtonLabel != null) {
			randomButtonLabel.color = (listId == "0") ? onButtonLabelColor: offButtonLabelColor;
		}
		
        if (goodButton != null)
        {
            goodButton.color = (listId == "1") ? onButtonColor: offButtonColor;
        }
        if (goodButtonLabel != null)
        {
            goodButtonLabel.color = (listId == "1") ? onButtonLabelColor: offButtonLabelColor;
        }

        if (hardButton != null)
        {
            hardButton.color = (listId == "2") ? onButtonColor: offButtonColor;
        }
        if (hardButtonLabel != null)
        {
            hardButtonLabel.color = (listId == "2") ? onButtonLabelColor: offButtonLabelColor;
        }


        // Old entries are destroyed before anything loads, so a new list never mixes with the
        // previous one.
        for(int i=0; i < stageList.Count; i++)
        {
            UnityEngine.Object.Destroy(stageList[i].gameObject);
        }
        stageList.Clear();

        OpenMessageWindow("Loading...", true);

        //前回のデータがあったら再表示
        StageDataList tmpData = GetStageData();
        // On a cache hit the list is built at once, and CreateStagelist closes the loading window
        // in the same call.
        if(tmpData != null)
            CreateStagelist(tmpData);
        else
        {
            //サーバーリクエストを送る
            JsonOperation jo = JsonManager.Create("https://lb1.gameserver.example/ForestLife_2Web/rest/user/losdPostingStageList",
            LoadWebDataSuccess,
            LoadWebDataFailure,
            null,
             "device_id", Global.deviceId,
             "is_weekly", ((is_new == false) ? "0": "1"),
             "list_id", listId.ToString());
        jo.Start();

        OpenMessageWindow("Loading...", true);
        }
    }
	private void LoadUserStageisNew(string num){
		// Only "1" selects new; any other string selects total. The two buttons always show
		// opposite sprites and label glows, and the current tab is then reloaded.
		is_new = "1" == num;
	   if (NewButton != null)
        {
            NewButton.spriteName = (is_new == false) ? "frame_event_2": "frame_event";
        }
        if (NewButtonLabel != null)
        {
            NewButtonLabel.effectColor = (is_new == false) ? offButtonLabelEffectColor: onButtonLabelEffectColor;
        }

        if (totalButton != null)
        {
            totalButton.spriteName = (is_new == true) ? "frame_event_2": "frame_event";
        }
        if (totalButtonLabel != null)
        {
            totalButtonLabel.effectColor = (is_new == true) ? offButtonLabelEffectColor: onButtonLabelEffectColor;
        }
		LoadUserStage(listId);
		}

    // Web APIから取得したステージ情報を表示
    private void LoadWebDataSuccess(JsonOperation jo)
    {
        // The result is cached before it is checked, so a null result is stored. GetStageData then
        // returns null for it, and the next load requests it again.
        StageDataList stageDataList = jo.GetJson<StageDataList>();

        //一定時間、サーバーにリクエストを送らなくてよいように、リストを覚えておく
        SetStageList(stageDataList);

        CreateStagelist(stageDataList);
    }

    private void CreateStagelist(StageDataList stageDataList)
    {
        // A null list is shown as a failed load, with the touch filter off.
        if (stageDataList == null || stageDataList.stageList == null) {
            LoadWebDataFailure(null);
            return;
        }

        // The template is enabled only while it is cloned, so the clones start active and the
        // template stays hidden.
        stageBase.gameObject.SetActive(true);
        for(int i=0; i < stageDataList.stageList.Length; i++)
        {
            UserStage tmp = Instantiate(stageBase.gameObject).GetComponent<UserStage>();
            tmp.transform.parent = stageBase.transform.parent;

            Vector3 p = stageBase.transform.localPosition;
            // Even indices go in the template's column and odd ones in the mirrored column, with
            // two entries per row. For example, i = 3 sits at -x and 260 below the template.
            p.x = (i%2 == 0) ? stageBase.gameObject.transform.localPosition.x: -stageBase.gameObject.transform.localPosition.x;
            p.y = stageBase.transform.localPosition.y - (OffsetY * (i/2));
            tmp.transform.localPosition = p;

            tmp.transform.localScale = stageBase.transform.localScale;

            tmp.data = stageDataList.stageList[i].stage_data;
            tmp.userName = stageDataList.stageList[i].user_name;
            tmp.id = stageDataList.stageList[i].id;
            tmp.Init();

            // Rank badges appear only on the good and hard tabs, numbered from 1 in server order.
            tmp.rank.SetActive(listId != "0");
            tmp.rank_num.text = (i+1).ToString();

            stageList.Add(tmp);
        }
        stageBase.gameObject.SetActive(false);

        CloseMessageWindow();
    }

    private void LoadWebDataFailure(JsonOperation jo)
    {
        // The operation argument is not read, so CreateStagelist can pass null. The filter is
        // turned off so the screen behind stays touchable while the error shows.
        OpenMessageWindow("Network error", false);
    }

	private StageDataList GetStageData() {
		switch (is_new) {
		case true:
			switch (listId) {
			case "0":
				// An entry older than its limit (120 s for new random, 300 s for the others) is
				// cleared by the assignment, and that null is returned, which forces a request.
				return (DateTime.Now - newRandomStagesuccessTime).TotalSeconds > 120 ? (newRandomStageDataList = null) : newRandomStageDataList;
			case "1":
				return (DateTime.Now - newGoodStagesuccessTime).TotalSeconds > 300 ? (newGoodStageDataList = null) : newGoodStageDataList;
			case "2":
				return (DateTime.Now - newHardStagesuccessTime).TotalSeconds > 300 ? (newHardStageDataList = null) : newHardStageDataList;
			}
			break;
		case false:
			switch (listId) {
			case "0":
				return (DateTime.Now - totalRandomStagesuccessTime).TotalSeconds > 300 ? (totalRandomStageDataList = null) : totalRandomStageDataList;
			case "1":
				return (DateTime.Now - totalGoodStagesuccessTime).TotalSeconds > 300 ? (totalGoodStageDataList = null) : totalGoodStageDataList;
			case "2":
				return (DateTime.Now - totalHardStagesuccessTime).TotalSeconds > 300 ? (totalHardStageDataList = null) : totalHardStageDataList;
			}
			break;
		}
		// An unknown tab id also yields null, so it always goes to the server.
		return null;
    }

    /// <summary>
    /// Stores the list and the current time under the same new/total and tab key that GetStageData
    /// reads. An unknown tab id stores nothing.
    /// </summary>
    private void SetStageList(StageDataList stageDataList)
    {
		switch (is_new) {
		case true:
			switch (listId) {
			case "0":
				newRandomStageDataList = stageDataList;
				newRandomStagesuccessTime = DateTime.Now;
				break;
			case "1":
				newGoodStageDataList = stageDataList;
				newGoodStagesuccessTime = DateTime.Now;
				break;
			case "2":
				newHardStageDataList = stageDataList;
				newHardStagesuccessTime = DateTime.Now;
				break;
			}
			break;
		case false:
			switch (listId) {
			case "0":
				totalRandomStageDataList = stageDataList;
				totalRandomStagesuccessTime = DateTime.Now;
				break;
			case "1":
				totalGoodStageDataList = stageDataList;
				totalGoodStagesuccessTime = DateTime.Now;
				break;
			case "2":
				totalHardStageDataList = stageDataList;
				totalHardStagesuccessTime = DateTime.Now;
				break;
			}
			break;
		}

    }

    // ロード状況などのメッセージ表示など
    private void OpenMessageWindow(string message, bool fillterFlag)
    {
        // Objects are toggled only when their state differs, so repeated calls just update the
        // text.
        if(messageWindow.activeSelf == false)
            messageWindow.SetActive(true);

        if(touchFillter.activeSelf != fillterFlag)
            touchFillter.SetActive(fillterFlag);

        messageText.text = message;
    }

    private void CloseMessageWindow()
    {
        messageWindow.SetActive(false);
        touchFillter.SetActive(true); //touchfillterを消すと1フレーム背後が反応してしまうので
    }
}
