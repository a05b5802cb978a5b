/*
 * Drives the endless run scene. A static mode, also set by other scripts that end the run, steps
 * through Ready, Game, GameOver, Result and Stop. Update scrolls and recycles ground segments,
 * counts score and drains stamina, then shows and reports the result once. Start applies equipped
 * accessory bonuses, and Init and SetDress map DressUp children to saved outfit choices.
 */
using UnityEngine;
using System.Collections.Generic;

public class RunGameManager : MonoBehaviour
{
	
	public enum Mode : int
	{
		Ready,
		Game,
		GameOver,
		Result,
		Stop,
	}

	/// <summary>
	/// Inspector group of DressUp objects of one type; Init adds one group per type in type order,
	/// so the list index equals the type value.
	/// </summary>
	[System.Serializable]
	public class DressUpList
	{
		[HideInInspector]
		public string name;
		public List<DressUp> dressupList = new List<DressUp>();
	}

	/// <summary>
	/// Chosen item number for one dress type, kept at index (int)type.
	/// </summary>
	[System.Serializable]
	public class Dress
	{
		[HideInInspector]
		public string name;
		[HideInInspector]
		public DressUp.Type type;
		public int itemNo;
	
		public Dress(string name, DressUp.Type type, int itemNo)
		{
			this.name = name;
			this.type = type;
			this.itemNo = itemNo;
		}
	}
	
	public List<GroundBase> groundList;

	public Camera camera;

	public Charactor charactorManager;
	
	private float staminaMAX = 100;
	private float staminaCurrent = 100;

	[SerializeField]
	private UISprite staminaGauge;

	public GameObject sweat;

	private float timer = 0;
	private float scoreTimer = 0;

	public UILabel scoreLabel;

	public int score = 0;

	private Mst_Accessory status = new Mst_Accessory();

	private float speed = 450;

	/// <summary>
	/// Static, so GameOverColider, Obstacle and MoveBackGround read or set the same state without
	/// holding a reference.
	/// </summary>
	public static Mode mode;

	public UILabel scoreLabelResult;

	public MessageWindow resultWindow;

	public MessageWindow raceDaily;

	public GameObject newRecordLogo;
	private string NewRecordKey = "Run_New_Racord_Key";

	private string RaceTutorialKey = "Run_Tutorial_Key";

	/// <summary>
	/// Editor toggle: ticking it makes OnValidate rebuild the dress lists once, and Init clears it
	/// again.
	/// </summary>
	[SerializeField]
	bool dressSet = false;

	[SerializeField]
	private List<DressUpList> dressUpListList = new List<DressUpList>();

	[SerializeField]
	private List<Dress> dressList = new List<Dress>();

	private void OnValidate()
	{
		Init();
	}

	/// <summary>
	/// Builds one DressUpList and one Dress for each type below Type.Max. It takes DressUp
	/// children, including inactive ones, calls Set on each and groups them by type, skipping
	/// nulls; every Dress starts at item 0.
	/// </summary>
	private void Init()
	{
		if(dressSet == true)
		{
			dressSet = false;
			//各リストを初期化
			dressUpListList = new List<DressUpList>();

			DressUpList temp = new DressUpList();

			dressList = new List<Dress>();
	
			List<DressUp> tempDressList = new List<DressUp>();

			tempDressList.AddRange(GetComponentsInChildren<DressUp>(true));

			//アイテム種類の数だけループ
			DressUp.Type tempType = DressUp.Type.Max;

			for(int i = 0, Count = (int)DressUp.Type.Max; i < Count; i++)
			{
				tempType = (DressUp.Type)i;

				temp = new DressUpList();
				temp.name = tempType.ToString();

				//ドレス情報初期化
				dressList.Add(new Dress(tempType.ToString(), tempType, 0));

				//type別のリスト作成
				for(int k = 0, Count2 = tempDressList.Count; k < Count2; k++)
				{
					//typeが違ったら処理を飛ばす
					if(tempDressList[k] == null || tempDressList[k].type != tempType)
						continue;

					//DressUpオブジェクトを初期化
					tempDressList[k].Set();

					//該当リストに追加
					temp.dressupList.Add(tempDressList[k]);
				}

				//ドレスリスト表示用リストに追加
				dressUpListList.Add(temp);
			}

		}
	}



    // Use this for initialization
    void Start ()
    {
		// Counts every start of this scene in the save data; SetEventData compares this count with
		// DiamondShop.RaceDaily.
		SaveData.instance.data.raceDaily ++;

        camera.orthographicSize = 1.7f;
	    mode = Mode.Ready;

		for (int i = 0; i < groundList.Count; i++)
		{
			// Order numbers run from 1 up to Count, left to right; recycling in Update treats
			// orderNo 3 as the rightmost segment.
			groundList [i].orderNo = i + 1;
			//最初の地形の設定
			if(i == 0)
			{
				//地形の高さ指定
				groundList[i].height = 0;
				//地形の長さ指定
				groundList[i].width = 14;

				//地形を変更
				groundList[i].Change(false);
			}
			else
			{
			// A segment more than 5 steps above its left neighbour is lowered to exactly 5 above
			// it, then redrawn with Change(false). Example: neighbour 2, new 9, so height drops by
			// 2 to 7.
			groundList [i].Change(true);
				if (groundList [i].height - groundList [i - 1].height > 5)
				{
						groundList [i].height -= groundList [i].height - groundList [i - 1].height - 5;
					groundList [i].Change(false);

				}
				
				// Placed right after the left neighbour's sprite with a gap of 0, 150, 300 or 450.
				groundList [i].transform.localPosition = new Vector3 (groundList [i-1].transform.localPosition.x + groundList [i-1].sprite.width + Random.Range (0, 4) * 150, groundList [i].transform.localPosition.y);


			}



		}



		List<Tbl_User_Item> equipAccesory = SaveData.instance.oRMAccess.GetEquipAccesoryList();



		if (equipAccesory != null)
		{

			int id1 = 0;
			int state1 = 0;
			int id2 = 0;
			int state2 = 0;
			int id3 = 0;
			int state3 = 0;

			for (int i = 0; i < equipAccesory.Count; i++)
			{
				// Head fills the first pair, Face the second and Clothes the third, matching the
				// argument order below. A later item of the same category replaces an earlier one,
				// and other categories are ignored.
				switch (equipAccesory[i].category_id)
				{
				case (int)ORMAccess.CategoryType.Head:
					id1 = equipAccesory[i].item_id;
					state1 = equipAccesory[i].state01;
					break;
				case (int)ORMAccess.CategoryType.Clothes:
					id3 = equipAccesory[i].item_id;
					state3 = equipAccesory[i].state01;
					break;
				case (int)ORMAccess.CategoryType.Face:
					id2 = equipAccesory[i].item_id;
					state2 = equipAccesory[i].state01;
					break;
				default:
					break;
				}
			}

			this.status = SaveData.instance.oRMAccessMst.GetRaceMst_ParamaterAll(id1, state1, id2, state2, id3, state3);

			// Bonuses add to the base values and stamina starts full; with a null list the base
			// 100 stamina and 450 speed stay.
			this.staminaMAX += this.status.stamina;
			this.staminaCurrent = this.staminaMAX;


			this.charactorManager.eatRangeCollider.radius += this.status.gluttonous;

			this.charactorManager.gutsMax = this.status.guts;
			this.charactorManager.guts = this.status.guts;

			this.speed += this.status.speed;

		}

		SetDress();

    }
    
    // Update is called once per frame
    void Update ()
    {
        scoreLabel.text = "Score: " + score;


		switch (mode)
		{
		case Mode.Ready:

			scoreTimer += Time.deltaTime;
			if (scoreTimer > 0.1f)
			{
				scoreTimer = 0;
				score++;
			}

			timer += Time.deltaTime;

			// Start already set the zoom to 1.7, so on the first frame after 1.5 s it passes 1.7.
			// Ready therefore ends about 1.5 s in, and timer is reset for GameOver.
			if (timer > 1.5f)
			{
				camera.orthographicSize += Time.deltaTime;

				if (camera.orthographicSize > 1.7f)
				{
					timer = 0;

						
					camera.orthographicSize = 1.7f; 
				        
					mode = Mode.Game;

				}


			}
        
			for (int i = 0; i < groundList.Count; i++)
			{
				groundList [i].transform.localPosition += Vector3.left * Time.deltaTime * speed;

				// A segment whose right edge has passed x = -413 is rebuilt and moved after the
				// one holding orderNo 3, with a gap of 0, 150 or 300. Every order number then
				// drops by one and the moved segment becomes 3.
				if (groundList [i].transform.localPosition.x < -413 - groundList [i].sprite.width)
				{
					groundList [i].Change (true);

					for (int k = 0; k < groundList.Count; k++)
					{
						if (groundList [k].orderNo == 3)
						{

							groundList [i].transform.localPosition = new Vector3 (groundList [k].transform.localPosition.x + groundList [k].sprite.width + Random.Range (0, 3) * 150, groundList [i].transform.localPosition.y);
							if (groundList [i].height - groundList [k].height > 5)
							{
								groundList [i].height -= groundList [i].height - groundList [k].height - 5;
								groundList [i].Change(false);
							}
						}

						groundList [k].orderNo--;
					}

					groundList [i].orderNo = 3;

				}
			}

			break;

		case Mode.Game:
			scoreTimer += Time.deltaTime;
			if (scoreTimer > 0.1f)
			{
				scoreTimer = 0;
				score++;
			}


			for (int i = 0; i < groundList.Count; i++)
			{
				groundList [i].transform.localPosition += Vector3.left * Time.deltaTime * speed;

				if (groundList [i].transform.localPosition.x < -413 - groundList [i].sprite.width)
				{
					groundList [i].Change (true);

					for (int k = 0; k < groundList.Count; k++)
					{
						if (groundList [k].orderNo == 3)
						{

							groundList [i].transform.localPosition = new Vector3 (groundList [k].transform.localPosition.x + groundList [k].sprite.width + Random.Range (0, 3) * 150, groundList [i].transform.localPosition.y);
							if (groundList [i].height - groundList [k].height > 5)
							{
								groundList [i].height -= groundList [i].height - groundList [k].height - 5;
								groundList [i].Change(false);
							}
						}

						groundList [k].orderNo--;
					}

					groundList [i].orderNo = 3;

				}
			}

			// A fixed 0.02 per frame, not scaled by Time.deltaTime; 100 stamina lasts 5000 frames.
			staminaCurrent -= 0.02f;

			float growthRate = staminaCurrent / staminaMAX;
			
			staminaGauge.fillAmount = growthRate;
			// Example: 50 of 100 gives 0.5, yellow. Between 0 and 0.2 the gauge is red with sweat
			// shown, and at 0 or below the run ends.
			if (growthRate > 0.6f)
				staminaGauge.color = Color.green;
			else if (growthRate > 0.2f)
				staminaGauge.color = Color.yellow;
			else if (growthRate > 0)
			{
				staminaGauge.color = Color.red;
				sweat.SetActive(true);
			}
			else
			{
				sweat.SetActive(false);
				mode = Mode.GameOver;
				charactorManager.GameOverStaminaNon();
			}

			break;

		case Mode.GameOver:

			// timer was reset to 0 when Ready ended, so the result appears 1.5 s after game over.
			timer += Time.deltaTime;
			if (timer > 1.5f)
			{
				mode = Mode.Result;
			}
			break;

		case Mode.Result:

			scoreLabelResult.text = score.ToString();

			newRecordLogo.SetActive(checkNewRecord());

			resultWindow.Open();

			SendAction();

			//結果表示は一度だけ
			mode = Mode.Stop;

			break;

		default:
			break;
		}

    }

	/// <summary>
	/// Posts the score to the action history service as alternating key and value strings, then
	/// passes it to RaceRankingManager.
	/// </summary>
	public void SendAction()
	{
		List<string> param = new List<string>();

		param.Add("device_id");
		param.Add( Global.deviceId );

		param.Add( "action_category" );
		param.Add( "9" );	// 9 : さんぽダッシュ

		param.Add( "action_state01" );
		param.Add(this.score.ToString());

		param.Add( "app_ver" );
		param.Add( "1" );

		ObveZa.MonoBehaviour.WWW.Json.JsonOperation json
		= ObveZa.MonoBehaviour.WWW.Json.JsonManager.Create(
			"https://lb1.service.example/ForestLife_2Web/rest/history/insertUserAction_2",
			param.ToArray() );
		json.Start();

		RaceRankingManager.SaveUserEventData (this.score);

	}

	/*
	 * レースイベント
	 */
	private void SetEventData()
	{
		// Opens the daily race window once the saved start count reaches DiamondShop.RaceDaily;
		// otherwise loads the RunGame scene again.
		if(DiamondShop.RaceDaily <= SaveData.instance.data.raceDaily)
		{
			this.raceDaily.Open();
		}
		else
		{
			SceneManager2.instance.Load("RunGame");
		}
	}



	/*
	 * newRecordスプライトを表示するか？
	 */
	private bool checkNewRecord()
	{
		// With no stored record, the default of 0 makes any positive score a new record; an equal
		// score is not one.
		float score = PlayerPrefs.GetFloat(this.NewRecordKey, 0f);

		if(score < this.score)
		{
			//自分の現在値はベストスコア
			PlayerPrefs.SetFloat (this.NewRecordKey, this.score);
			return true;
		}
		return false;
	}

	/// <summary>
	/// 着せ替え人形を設定する
	/// </summary>
	public void SetDress()
	{
		// Without SaveData, the serialized item numbers in dressList are applied unchanged.
		if(SaveData.instance != null)
		{
			//ドレス情報を保存データから取得
			DressUp.Type temp = DressUp.Type.Max;

			for(int i = 0, Count = (int)DressUp.Type.Max; i < Count; i++)
			{
				temp = (DressUp.Type)i;

				this.ChangeDressItemNo(temp, 
				                       SaveData.instance.GetUseDress(temp));
			}
		}

		//登録してある情報に沿ってドレスを着せ替える
		for(int i = 0, Count = dressList.Count; i < Count; i++)
		{
			if(dressList[i] == null) continue;

			//着せ替え処理
			ChangeDress(dressList[i].type);
		}
	}
	
	private void ChangeDress(DressUp.Type type)
	{
		int index = (int)type;
		if(dressUpListList == null || dressUpListList.Count <= index)
			return;

		for(int i = 0, Count = dressUpListList[index].dressupList.Count; i < Count; i++)
		{
			if(dressUpListList[index].dressupList[i] == null) continue;

			//データをセットする
			dressUpListList[index].dressupList[i].ItemNo
			= this.dressList[index].itemNo;
		}
	}

	/// <summary>
	/// ドレスを着せ替えるためのデータをセットする
	/// </summary>
	public bool ChangeDressItemNo(DressUp.Type type, int itemNo)
	{
		if(CheckDress(type, itemNo) == false)
		{
			return false;
		}

		// Indexing by type value works because Init adds one Dress per type in order.
		dressList[(int)type].itemNo = itemNo;

		return true;
	}

	/// <summary>
	/// ドレスを変更可能かチェック
	/// </summary>
	public bool CheckDress(DressUp.Type type, int itemNo)
	{
		// Rejects negative numbers and any above TypeItemMax for the type; the maximum itself is
		// allowed.
		if(dressList == null || dressList.Count <= (int)type ||
		   itemNo < 0 || itemNo > DressUp.TypeItemMax[(int)type])
		{
			return false;

		}

		return true;
	}

	/// <summary>
	/// Update has no case for Stop, so scrolling, score and stamina freeze; StopFinish resumes with
	/// Game.
	/// </summary>
	private void StopGame()
	{
		mode = Mode.Stop;
	}

	private void StopFinish()
	{
		mode = Mode.Game;
	}
}
