/*
 * Decides at start whether today's login earns a bonus and, if so, shows it. Without catBonusFlag
 * it asks the server; with it, it reuses the static isBonus and continueFlag left by an earlier
 * answer. On a bonus it updates the streak and total counters and lays out a grid of cells from
 * DiamondShop.LoginBonusItemList. It grants today's cell and starts a logo fade that Update
 * advances until the message window opens. The server answer also resets daily counters, stores
 * roulette data in RouletteManager, and may download posted stages into oRMAccess.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ObveZa.MonoBehaviour.WWW.Json;

public class LoginBonus : MonoBehaviour {
	public GameObject loginBonusPanel;					// パネル
	public UISprite loginBonusLogo;								// ログインボーナスロゴ
	public UISprite loginBonusIcon;					//報酬アイコン
	public UILabel loginBonusNumLabel;			//報酬数値
	public bool loginBonusLogoFade;						// ログインボーナスロゴフェイド
	public MessageWindow messageWindow;				// メッセージウィンドウ

	/// <summary>
	/// Paired with spriteScls by index: 0 for diamond items, 1 for coin items. For example, a coin
	/// icon is drawn at 38x38.
	/// </summary>
	readonly List<string> spriteItemNames = new List<string>{"diamond_1", "coin"};
	readonly List<Vector2> spriteScls = new List<Vector2>{new Vector2(50, 50), new Vector2(38, 38)};
	[Serializable]
	public class LoginBonusFlag {
		public int bonus_flg;							// ボーナス取得フラグ
		public int is_renzoku;						// 連続ボーナス取得フラグ
		public int next_month;						// 月またぎフラグ

		public bool eof;									// eof制御
		public List<RouletteManager.RouletteList> roulette_list = new List<RouletteManager.RouletteList>();	// ルーレット番号リスト（ログイン時に受け取る）
		public int roulette_haba_type            = 1;		// ルーレット配列タイプ：0=分散しない, 1=パーセンテージ分岐
		public int max_selected_stage            = 1;
	}

	public GameObject dispFilter;
	public GameObject bonusParticle;
	public bool catBonusFlag;
	/// <summary>
	/// Set by a bonus answer and cleared by the catBonusFlag instance that shows it. Being static,
	/// it carries over to that instance.
	/// </summary>
	public static bool isBonus;
	public UILabel totalLabel;
	public UILabel continueLabel;
	public UILabel itemLabel;

	LoginBonusFlag loginBonusFlag;
	/// <summary>
	/// Static, so a catBonusFlag instance, which makes no request, uses the streak flag from the
	/// last server answer.
	/// </summary>
	static int continueFlag;
	List<LoginBonusBase> bonusList = new List<LoginBonusBase>();

	public LoginBonusBase bonusBase;
	public Vector3 offsetPos;
	public int bonusTotalY;
	public int continueDay;
	public int totalDay;

	Vector3 pos;
	private void Start() {
		InitOpenAnimation();
	}

	private const string totalText1Jp = "通算ログイン";
	private const string totalText2Jp = "日目";
	private const string totalText1En = "Day ";
	private const string totalText2En = " total login.";
	private const string continueText1Jp = "連続ログイン";
	private const string continueText2Jp = "日目";
	private const string continueText1En = "Day ";
	private const string continueText2En = " consecutive login.";

	private void Update() {
		UpdateOpenAnimation();
	}
	
	// 開演前の初期化
	public void InitOpenAnimation() {
		loginBonusPanel.SetActive(false);
		dispFilter.gameObject.SetActive(false);

		if(catBonusFlag) loginBonusLogo.spriteName = "cat_bonus_tx";
		loginBonusLogo.alpha = 0;
		loginBonusLogoFade   = false;

		// Only the non-cat instance sends the check. The cat instance calls the success handler
		// with null, so its state stays 0 and isBonus alone decides whether it shows.
		if(!catBonusFlag) {
			JsonManager.Create("https://api.example/ForestLife_2Web/rest/user/checkUtil", LoginBonusFlagSuccess, LoginBonusFlaggFailure, null, "device_id", Global.deviceId, "app_ver", 120.ToString(), "country_code", Global.country.ToLower()).Start();
		} else {
			LoginBonusFlagSuccess(null);
		}
	}

	private void UpdateOpenAnimation() {
		// Alpha grows by frame time, so a fade from 0 takes about one second. Clearing the flag at
		// 1 makes ResultFadeFinish run once per fade.
		if(loginBonusLogoFade == true) {
			loginBonusLogo.alpha += Time.deltaTime;
			if(loginBonusLogo.color.a >= 1) {
				loginBonusLogoFade = false;
				ResultFadeFinish();
			}
		}
	}

	private void LoginBonusFlagSuccess(JsonOperation jo) {

		int state = 0;

		// Called first so the item list exists before InitLoginBonus reads it.
		DiamondShop.SetLoginBonusList();

		if(jo != null) {
			loginBonusFlag = jo.GetJson<LoginBonusFlag>();
		}
		// An answer that can't be read gives no reward, as no answer does.
		if(jo != null && loginBonusFlag != null) {
			state          = loginBonusFlag.bonus_flg;
			continueFlag   = loginBonusFlag.is_renzoku;

			int has_max_no = SaveData.instance.oRMAccess.GetStarStageCreateMaxNo();
			// Fetches posted stages when the local maximum is behind the server. For example,
			// local 12 and server 15 request from offset 12.
			if(has_max_no < loginBonusFlag.max_selected_stage) {
				JsonManager.Create("https://api.example/ForestLife_2Web/rest/user/loadSelectedPostingStageList", SellectionStageSuccess, SellectionStageFailure, null, "device_id", Global.deviceId, "offset", has_max_no.ToString()).Start();
			}

			// One-time fetch of a single stage at offset 18. The PlayerPrefs key is set before the
			// request, so it is not sent again even if it fails.
			if(PlayerPrefs.GetInt("StageNumber19", 0) == 0) {
				PlayerPrefs.SetInt("StageNumber19", 1);
				JsonManager.Create("https://api.example/ForestLife_2Web/rest/user/loadSelectedPostingStageList", SellectionStageSuccess, SellectionStageFailure, null, "device_id", Global.deviceId, "offset", 18.ToString(), "limit", 1.ToString()).Start();
			}
		}

		// A bonus_flg of 1 marks the first login of the day. It zeroes the daily counters and
		// lowers NewsLaterDay by one.
		if(state == 1) {
			isBonus = true;
			//Tapjoy成功回数カウント
			SaveData.instance.data.friendStrokeGetNum = 0;
			SaveData.instance.data.unityAdsDaily = 0;
			SaveData.instance.data.facebookInviteNum = 0;//Invite
			SaveData.instance.data.raceDaily = 0;//Race2
			SaveData.instance.data.stageCreateDaily = 0;//StageCreate
			SaveData.instance.data.cageGoodNumDaily = 0;//CageGoodNum

			MainManager.NewsLaterDay --;
		}

		if(state == 1) {
			InitLoginBonus();
			Open();

			//ルーレットデータ保存
			if(loginBonusFlag != null) {
				RouletteManager.RouletteBonusFlag     = true;									// ログインボーナスに入っていたルーレット番号を保存する
				RouletteManager.roulette_list         = loginBonusFlag.roulette_list;				// ルーレット番号リスト
				RouletteManager.DispPercentageEqualFlag = (loginBonusFlag.roulette_haba_type == 1);	// ％が均等に表示される
			}
		} else {
			// The cat instance shows only after an earlier bonus answer set isBonus. Clearing it
			// makes the cat bonus show once per bonus.
			if(catBonusFlag) {
				if(isBonus == true) {
					isBonus = false;
					InitLoginBonus();
					Open();
				}
			}
		}

		// A next_month of 1 resets buyNutsNum.
		if(loginBonusFlag != null && loginBonusFlag.next_month == 1) {
			SaveData.instance.data.buyNutsNum = 0;
		}
	}

	private void LoginBonusFlaggFailure(JsonOperation jo) {}

	public void Open() {
		// A second call during a fade is ignored. Update carries the fade on and then opens the
		// message.
		if(loginBonusLogoFade == true) return;

		loginBonusLogoFade = true;
		loginBonusPanel.SetActive(true);
		dispFilter.gameObject.SetActive(true);
	}

	private void ResultFadeFinish() {
		messageWindow.Open();

		// particleFlag is set only when InitLoginBonus found today's cell.
		if(bonusParticle.activeSelf == false && particleFlag == true) {
			bonusParticle.SetActive(true);
		}
	}

	bool particleFlag;

	public void InitLoginBonus() {
		int cellNo = 0;
		// Columns per row use integer division. For example, 10 items and 2 rows give 5 columns.
		// bonusTotalY must not be zero.
		int max = DiamondShop.LoginBonusItemList.Count / bonusTotalY;

		particleFlag = false;

		if(this.catBonusFlag) {
			// The cat and non-cat modes keep separate counters. A continueFlag of 1 extends the
			// streak; anything else restarts it at 1. The total always increases by one.
			if(continueFlag == 1) {
				SaveData.instance.data.continueLoginTotalCat ++;
			} else {
				SaveData.instance.data.continueLoginTotalCat = 1;
			}
			continueDay = SaveData.instance.data.continueLoginTotalCat;

			SaveData.instance.data.totalLoginDayCat ++;
			totalDay = SaveData.instance.data.totalLoginDayCat;
		} else {
			if(continueFlag == 1) {
				SaveData.instance.data.continueLoginTotal ++;
			} else {
				SaveData.instance.data.continueLoginTotal = 1;
			}
			continueDay = SaveData.instance.data.continueLoginTotal;

			SaveData.instance.data.totalLoginDay ++;
			totalDay = SaveData.instance.data.totalLoginDay;
		}

		if( MainManager.instance.GetLanguageIsJapanese()) {
			this.continueLabel.text = continueText1Jp + this.continueDay + continueText2Jp;
			this.totalLabel.text    = totalText1Jp + this.totalDay + totalText2Jp;
		} else {
			this.continueLabel.text = continueText1En + this.continueDay + continueText2En;
			this.totalLabel.text    = totalText1En + this.totalDay + totalText2En;
		}

		for(int y=0; y<bonusTotalY; y++) {
			for(int x=0; x<max; x++) {
				bonusList.Add(GameObject.Instantiate(bonusBase));
				// Row-major index; with 5 columns, x = 2 and y = 1 give cell 7.
				cellNo = x + (y * max);

				pos    = Vector3.zero;
				// Cells are centred on the template: with 5 columns, x - floor(5/2) runs from -2
				// to 2. y is negated so later rows sit lower.
				pos.x  = (float)(offsetPos.x * (x - Math.Floor(max/2.0f))) + bonusBase.transform.localPosition.x;
				pos.y  = (float)(offsetPos.y * -(y - Math.Floor(bonusTotalY/2.0f))) + bonusBase.transform.localPosition.y;
				pos.z  = offsetPos.z;

				bonusList[cellNo].transform.parent        = bonusBase.transform.parent;
				bonusList[cellNo].transform.localScale    = bonusBase.transform.localScale;
				bonusList[cellNo].transform.localRotation = bonusBase.transform.localRotation;
				bonusList[cellNo].transform.localPosition = pos;
				bonusList[cellNo].name = "bonus_" + x + "_" + y;

				// Today's cell is (continueDay - 1) mod the item count; with 10 items, day 12
				// gives cell 1. Later cells lose the filter, check and BreathMove. Earlier cells
				// keep the filter but lose the check and BreathMove.
				if(cellNo > (continueDay-1)%DiamondShop.LoginBonusItemList.Count) {
					bonusList[cellNo].filter.gameObject.SetActive(false);
					bonusList[cellNo].check.gameObject.SetActive(false);
					GameObject.Destroy(bonusList[cellNo].icon.gameObject.GetComponent<BreathMove>());
				} else if(cellNo == ((continueDay-1)%DiamondShop.LoginBonusItemList.Count)) {
					bonusList[cellNo].filter.gameObject.SetActive(false);
					bonusList[cellNo].check.gameObject.SetActive(true);
					bonusList[cellNo].frame.spriteName = ("login_bonus_frame_2");
					pos = bonusList[cellNo].transform.localPosition;
					// The particle is placed at today's cell, with z set to -100.
					pos.z = -100;

					bonusParticle.transform.localPosition = pos;

					// Grants and saves only the reward of today's cell.
					presentBonus(DiamondShop.LoginBonusItemList[cellNo]);
					particleFlag = true;
				} else {
					bonusList[cellNo].check.gameObject.SetActive(false);
					GameObject.Destroy(bonusList[cellNo].icon.gameObject.GetComponent<BreathMove>());
				}

				// Cells past the end of the item list get no icon or description.
				if(cellNo < DiamondShop.LoginBonusItemList.Count) {
					int index = (DiamondShop.LoginBonusItemList[cellNo].diamond) ? 0 : 1;
					bonusList[cellNo].icon.gameObject.SetActive(true);
					bonusList[cellNo].icon.spriteName = spriteItemNames[index];
					bonusList[cellNo].icon.SetDimensions((int)spriteScls[index].x, (int)spriteScls[index].y);

					if(bonusList[cellNo].desLabel != null) {
						bonusList[cellNo].desLabel.text = string.Empty;
						if(MainManager.instance.GetLanguageIsJapanese()) {
							bonusList[cellNo].desLabel.text = DiamondShop.LoginBonusItemList[cellNo].des;
						} else {
							bonusList[cellNo].desLabel.text = DiamondShop.LoginBonusItemList[cellNo].desEn;
						}
					}
				}
			}
		}

		// The template is hidden so only the clones show.
		bonusBase.gameObject.SetActive(false);
	}

	private void close() {
		messageWindow.Close();
	}

	private void FinishClose() {
		loginBonusPanel.SetActive(false);
		dispFilter.gameObject.SetActive(false);		
	}

	/// <summary>
	/// Adds itemNum to diamondPoint or coinNum and fills the popup icon and text. It saves right
	/// away, so the reward is kept even before the window closes.
	/// </summary>
	private void presentBonus(DiamondShop.LoginBonusItem item) {
		string str = string.Empty;

		if(item.diamond) {
			SaveData.instance.data.diamondPoint += item.itemNum;
			loginBonusIcon.spriteName = "diamond";
			loginBonusNumLabel.text   = item.itemNum.ToString();
			str = GetDiamondText(item.itemNum);
		} else {
			SaveData.instance.data.coinNum += item.itemNum;
			loginBonusIcon.spriteName = ("coin");
			loginBonusNumLabel.text   = item.itemNum.ToString();
			str = GetCoinText(item.itemNum);
		}

		this.itemLabel.text = str;

		SaveData.instance.Save();
	}

	private string GetDiamondText(int itemNum) {
		return (MainManager.instance.GetLanguageIsJapanese()) ? ("どんぐりを" + itemNum + "個ゲットしました！") : ("You got Nuts x" + itemNum + "!");
	}

	private string GetCoinText(int itemNum) {
		return (MainManager.instance.GetLanguageIsJapanese()) ? ("コインを" + itemNum + "個ゲットしました！") : ("You got Coin x" + itemNum + "!");
	}

	#region stage_list
	[Serializable]
	public class SellectionStageList {
		public bool eof;																	// eof制御
		public List<SellectionStage> stageList = new List<SellectionStage>();
	}
	[Serializable]
	public class SellectionStage {
		public int stage_no;
		public string user_name;
		public string stage_data;

	}

	/// <summary>
	/// Stores each returned stage through SetStageCreate by number, data and user name. A null or
	/// unreadable answer stores nothing.
	/// </summary>
	private void SellectionStageSuccess(JsonOperation jo) {
		if(jo == null) return;

		SellectionStageList json = jo.GetJson<SellectionStageList>();
		if(json == null) return;

		for(int i= 0; i < json.stageList.Count; i ++) {
			SaveData.instance.oRMAccess.SetStageCreate(
				json.stageList[i].stage_no,
				json.stageList[i].stage_data,
				json.stageList[i].user_name
			);
		}
	}

	private void SellectionStageFailure(JsonOperation jo) {
	}
	#endregion
}
