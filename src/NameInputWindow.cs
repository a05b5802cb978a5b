/*
 * Runs a name-entry dialog that either sets the player's user name or renames one animal record.
 * Start decides whether to show the first-time prompt. Open and OpenCatName prefill the field and
 * remember that starting text in nameWork. SaveUserName compares the field against that text
 * before writing to SaveData and saving. InitText sets the title and placeholder from the mode
 * flags and language, and Random fills the field with a generated name.
 */
using UnityEngine;

public class NameInputWindow : MonoBehaviour {

	const string AlreadyNameInputFlag_SaveKey = "AlreadyNameInputFlag"; 

	
	/// <summary>
	/// Also carries over existing data: if save data already holds a user name, the PlayerPrefs
	/// flag is set to 1 on read, so the getter is true once a name exists either way.
	/// </summary>
	public static bool AlreadyNameInputFlag
	{
		get
		{
			if(SaveData.instance != null
			   && SaveData.instance.data != null
			   && !string.IsNullOrEmpty(SaveData.instance.data.userName)
			   && PlayerPrefs.GetInt(AlreadyNameInputFlag_SaveKey, 0) == 0)
			{
				PlayerPrefs.SetInt(AlreadyNameInputFlag_SaveKey, 1);
			}
			return PlayerPrefs.GetInt(AlreadyNameInputFlag_SaveKey, 0) == 1;
		}
		private set
		{
		}
	}

    public UIInput inputName;
    public MessageWindow window;
    public UILabel titleText;
    public bool catNameFlag;
    public bool babyCatNameFlag;
    public HelpManager catHelpManager;
	public GameObject nameRandomButtom;

    /// <summary>
    /// Text present when the dialog was opened; SaveUserName treats an unchanged field as no edit
    /// and skips writing.
    /// </summary>
    private string nameWork;
    /// <summary>
    /// Set by OpenCatName and passed, with identityNo, to the record update in cat-name mode.
    /// </summary>
    private int catNo = -1;
    private int identityNo = -1;

    private string[] nameList_jp = new string[] { "きつね", "さくらんぼ", "アニマル", "あにまる", "フォレスト", "こんこん", "たぬき", "どうぶつ", "動物", "どんぐり" };
	private string[] nameList_en = new string[] {"Fox" , "Foxy" , "animal", "kitty" ,"Angel" , "baby" , "happy" , "cute" , "kawaii" , "Melody" };
    private string[] name2List_jp = new string[] { "の森", "の広場", "広場", "の部屋", "らんど", "ランド", "ハウス", "ワールド", "ライフ", "らいふ"};
	private string[] name2List_en = new string[] {"life", "forest", "room" ,"world" ,"house" ,"love" ,"home" ,"master","honey", "land"};

    
	// Use this for initialization
	public void Start () {

        if (catNameFlag == false)
        {
			// The first-time prompt is skipped if a name was already entered, if catFlag is set
			// outside the Cage scene, or if catFlag is set and the attached help has not been
			// finished yet.
			if(AlreadyNameInputFlag || (MainManager.instance.catFlag && Application.loadedLevelName != "Cage")
            	|| (MainManager.instance.catFlag && catHelpManager && !catHelpManager.HelpFlag))
            {
                return;
            }

            nameWork = string.Empty;
            inputName.text = nameWork;
            inputName.defaultText = MainManager.instance.GetLanguageIsJapanese(false) ? "10文字以内で入力してください" : "in 10 characters or less.";

			if(nameRandomButtom != null)
			{
				nameRandomButtom.SetActive(true);
			}
            window.openFlag = true;
        }
        else
        {
            nameWork = string.Empty;
            inputName.text = nameWork;

        }

        InitText();
	}
	
	// Update is called once per frame
	void Update () {

	}

    void SaveUserName()
    {
        if (catNameFlag == false)
        {
            // Only the user-name mode rejects an empty field; cat-name mode lets an empty name
            // through.
            if (inputName.text == string.Empty)
            {
                return;
            }
        }

        window.Close();

        if (nameWork == inputName.text)
        {
            // 名前変更なしでCAT名前入力後にアニマルが変更される画面から切り替えられたらアニマルリロードする
            if (babyCatNameFlag)
            {
                CatSelectWindow.CatSelectOpenFlag = true;
                SceneManager2.instance.Load(Application.loadedLevelName);


            }
            return;

        }

        if (catNameFlag == false)
        {
            SaveData.instance.data.userName = inputName.text;
            MainManager.instance.InitUserStatus();

			// Writing the flag here makes AlreadyNameInputFlag true without relying on the
			// getter's user-name check.
			PlayerPrefs.SetInt(AlreadyNameInputFlag_SaveKey, 1);
        }
        else
        {
            SaveData.instance.oRMAccess.UpdateName(ORMAccess.CategoryType.Cat, catNo, identityNo, inputName.text);
        }

        // Both modes persist through the same SaveData.Save call after their own update.
        SaveData.instance.Save();

        // 名前変更後にアニマルが変更される画面から切り替えられたらアニマルリロードする
        if (babyCatNameFlag)
        {
            CatSelectWindow.CatSelectOpenFlag = true;
            SceneManager2.instance.Load(Application.loadedLevelName);
        }

    }

    void InitText()

    {
        if (catNameFlag == false)
        {
            inputName.defaultText = MainManager.instance.GetLanguageIsJapanese(false) ? "10文字以内で入力してください" : "in 10 characters or less.";

            if (MainManager.instance.catFlag != false)
            {
                titleText.text = MainManager.instance.GetLanguageIsJapanese(false) ? "広場の名前を入力してください" : "Please enter your name";
            }
            else
            {
                titleText.text = MainManager.instance.GetLanguageIsJapanese(false) ? "名前を決めましょう！" : "Please enter name";
            }

        }
        else
        {
            inputName.defaultText = MainManager.instance.GetLanguageIsJapanese(false) ? "8文字以内で入力してください" : "in 8 characters or less.";

            if (babyCatNameFlag)
            {
                titleText.text = MainManager.instance.GetLanguageIsJapanese(false) ? "さっそく名前を決めましょう！" : "Please enter animals name";
            }else
            {
                titleText.text = MainManager.instance.GetLanguageIsJapanese(false) ? "どうぶつの名前を決めましょう！" : "Please enter animals name";
            }
        }
    }
    public void Open()
    {
        // Prefilling with the stored name makes an untouched field compare equal in SaveUserName,
        // so saving without changes writes nothing.
        nameWork = SaveData.instance.data.userName;
        inputName.text = nameWork;
        InitText();
		if(nameRandomButtom != null)
		{
			nameRandomButtom.SetActive(false);
		}
        window.Open();
    }

    public void OpenCatName(string name , int catNo, int identityNo)
    {
        this.catNo = catNo;
        this.identityNo = identityNo;

        nameWork = name;
        inputName.text = nameWork;
        InitText();
        window.Open();
    }

	public void Random()
	{
		if(MainManager.Japanese(false))
		{
			// Joins one prefix and one suffix picked independently; Range with int bounds excludes
			// the upper bound, so every index of each array can be drawn, e.g. Fox plus land gives
			// Foxland.
			inputName.text = nameList_jp[UnityEngine.Random.Range(0,nameList_jp.Length)] + name2List_jp[UnityEngine.Random.Range(0,name2List_jp.Length)];
		}
		else
		{
			inputName.text = nameList_en[UnityEngine.Random.Range(0,nameList_en.Length)] + name2List_en[UnityEngine.Random.Range(0,name2List_en.Length)] ;
		}
	}
}
