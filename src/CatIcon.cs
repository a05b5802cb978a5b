/*
 * Drives one animal icon in a selection grid. Each frame, Update switches drag scrolling, scales
 * the heart from the select window's shared offset, greys juveniles during pairing, then refreshes
 * the skill labels and cooldown. SelectCat routes a tap by the icon's state: locked, waiting,
 * pairing selection, pairing in progress, or otherwise a switch to that animal. SelectCatSkill
 * either opens the unlock window or copies this icon's item into the skill window and its static
 * UseCat.
 */
using UnityEngine;

public class CatIcon : MonoBehaviour {
	public CageManager cageManager;
	public CatManager catManager;
	public UIDragScrollView dragContents;
	public UISprite iconSprite;
	public UISprite checkSprite;
	public UISprite heartSprite;
	public UISprite lockSprite;
	public UISprite babySprite;
	public UISprite loveSprite;
	public UISprite loveMeterSprite;
	public UILabel loveMaxLabel;
	public UILabel nameLabel;
	public int useFlag;
	public Vector3 defaultHeartScale;

	// サブスキル
	public CatSkillSelectWindow catSkillSelectWindow;
	public CatSkillUnlockWindow catSkillUnlockWindow;
	public UILabel skillNormalLabel;
	public UILabel skillScoreLabel;
	public GameObject skillRestTimeObject;
	public UILabel skillRestTimeLabel;
	public bool skill;
	public Mst_Cat mstCat;
	public Tbl_User_Item item;
	public UISprite skillLockSprite;
	public GameObject skillLockObject;
	public GameObject baloon;

	// 初期化
	void Awake(){
	}
	void Start () {
		// The base scale is kept so that Update can add the animated offset to a fixed value
		// instead of compounding it every frame.
		defaultHeartScale = heartSprite.transform.localScale;															// ハートの拡大スケール取得
	}
	
	// ハートの拡大、色の更新
	void Update(){
		// With no cageManager, only the skill flag decides whether the list can still be dragged.
		dragContents.enabled = (cageManager && cageManager.catStatusWindow.catStatusWindow.openFlag == false) || skill;	// ドラッグ有効無効切り替え
		if(heartSprite.gameObject.activeSelf)
			heartSprite.transform.localScale = defaultHeartScale + cageManager.catSelectWindow.heartScale;				// ハート拡大
		if(lockSprite.gameObject.activeSelf == false){
			// Juveniles (scale below 1.0) are greyed during pairing because SelectCat rejects them
			// there. This is skipped while the lock sprite shows, so locked icons keep their
			// colour.
			if(cageManager && cageManager.catSelectWindow.couplingFlag && catManager.scale < 1.0f)
				iconSprite.color = Color.grey;																			// 幼体の選択不能時、グレー表示
			else
				iconSprite.color = Color.white;																			// いつもは白色
		}

		UpdateSkill();
	}

	public void SelectCat(){
		// Taps are ignored while the status window is open.
		if(cageManager && cageManager.catStatusWindow.catStatusWindow.openFlag)	return;																// 猫のステータス表示中、タップを禁止する
		if(lockSprite.gameObject.activeSelf){
			string description = string.Empty;
			Mst_Cat mstCat = SaveData.instance.SearchCat (catManager.catNo);
			if(mstCat == null)	return;
			if(MainManager.instance.GetLanguageIsJapanese(false))
				description = mstCat.description;
			else
				description = mstCat.description_en;
			// For stage_no -2, the enum member names are built from the cat number, so catNo 12
			// parses "cat12" and "Cat12". Enum.Parse throws if no such member exists.
			if(mstCat.stage_no == -2){
				if(cageManager.catSelectWindow.catBuyButton != null){													// [会話解放猫]ボタンに識別子を入れる
					cageManager.catSelectWindow.catBuyButton.BillingProductId = (Cross.Android.BillingProductId)System.Enum.Parse(typeof(Cross.Android.BillingProductId), "cat" + catManager.catNo);
					cageManager.catSelectWindow.diamondButton.itemType = (BuyDiamondButton.ItemType)System.Enum.Parse(typeof(BuyDiamondButton.ItemType), "Cat" + catManager.catNo);
				}
				cageManager.catSelectWindow.valueLabel.text = MainManager.instance.GetLanguageIsJapanese(true) ? "￥99" : "＄0.99";							// ボタンの値段表示
				cageManager.DispCatOpenDescription(MainManager.instance.GetLanguageIsJapanese(true) ? "どうぶつと交換しますか？" : "Buy new animals?", true);		// 交換ウィンドウ
			}else{
				cageManager.DispCatOpenDescription(description, false);												// ロック中の解放条件表示
			}
		}
		else if(useFlag == (int)ORMAccess.UseFlagType.Waiting){
			// The scale is sent as a whole percentage, so 0.75 becomes 75.
			cageManager.CatOpenCommunication(catManager.catNo, catManager.identityNo, (int)(catManager.scale * 100f));	// 幼体の場合、会話解放をリクエスト
		}
		else if(cageManager.catSelectWindow.couplingFlag){
			if (catManager.scale < 1.0f)															return;				// 子供の場合、選択不可
			if(heartSprite.gameObject.activeSelf){
				// Tapping an animal that already has a heart takes it out of the pair.
				cageManager.catSelectWindow.RemoveCouplingCatArray(this);						// ハートがあった場合、ハートを解除し
				heartSprite.gameObject.SetActive(false);										// 削除
			}
			else if(cageManager.catSelectWindow.couplingCatList[0] == null || cageManager.catSelectWindow.couplingCatList[1] == null){
				heartSprite.gameObject.SetActive(true);											// 空きがあればハートを表示
				cageManager.catSelectWindow.AddCouplingCatArray(this);							// 交配対象に加える
			}
			else{
				cageManager.DispCatOpenDescription(MainManager.instance.GetLanguageIsJapanese(false) ? "二匹までだよ！" : "Up to two animalss!", false);	// 二匹までの表示
			}
		}
		else if(useFlag == (int)ORMAccess.UseFlagType.Coupling || useFlag == (int)ORMAccess.UseFlagType.CouplingEnd){
			cageManager.DispCatOpenDescription(MainManager.instance.GetLanguageIsJapanese(false) ? "ミックス中だよ！" : "Coupling!", false);					// ミックス中表示
		}
		else{
			// The user info is flagged for update only when ChangeCatAtlas reports success.
			if(cageManager.ChangeCatAtlas(catManager.catNo, catManager.identityNo, catManager.scale))
				MainManager.instance.updateUserOuchiInfo = true;
		}
    }

	private void SelectCatSkill() {
		if(catSkillSelectWindow == null) return;

		// ロックがかかっているか
		if(skillLockSprite.gameObject.activeSelf == true)
		{
			// ロック解除ウインドウの表示
			if(catSkillUnlockWindow != null)
			{
				catSkillUnlockWindow.OpenUnlockWindow(this);
			}
		}
		else
		{
			// 猫情報の更新
			catSkillSelectWindow.catSkillButton.SetCat(item,true);
			catSkillSelectWindow.catSelectWindow.openFlag = false;
			// state03 is stored as the identity alongside item_id, the same pair that UpdateSkill
			// passes to GetSkillCoolTime.
			catSkillSelectWindow.SaveSkillCatNo = item.item_id;
			catSkillSelectWindow.SaveSkillCatIdentity = item.state03;
			CatSkillSelectWindow.UseCat = item;
		}
	}

	private void UpdateSkill() {
		if(catSkillSelectWindow == null) return;
		// The skill is shown locked while state07 is zero or less. With no item, the previous lock
		// state stays.
		if(item != null && skillLockSprite != null)skillLockSprite.gameObject.SetActive(item.state07 <= 0);
		if(skillLockObject != null)skillLockObject.SetActive(skillLockSprite.gameObject.activeSelf);

		if(baloon != null && catSkillUnlockWindow != null)baloon.SetActive(!catSkillUnlockWindow.SaveSkillCatTap);

		// 説明文の更新
		if(SaveData.instance.skillList != null && mstCat != null)
		{
			// skill_id is 1-based, so skill_id 3 reads index 2. A value of 0 or one past the list
			// clears the label.
			if(SaveData.instance.skillList.Count > mstCat.skill_id-1 && mstCat.skill_id-1 >= 0)
			{
				if(MainManager.instance.GetLanguageIsJapanese(false)) skillNormalLabel.text = SaveData.instance.skillList[mstCat.skill_id-1].description;
				else skillNormalLabel.text = SaveData.instance.skillList[mstCat.skill_id-1].description_en;
			}else{
				skillNormalLabel.text = string.Empty;
			}

			if(SaveData.instance.skillList.Count > mstCat.skill_score_id-1 && mstCat.skill_score_id-1 >= 0)
			{
				if(MainManager.instance.GetLanguageIsJapanese(false)) skillScoreLabel.text = SaveData.instance.skillList[mstCat.skill_score_id-1].description;
				else skillScoreLabel.text = SaveData.instance.skillList[mstCat.skill_score_id-1].description_en;
			}else{
				skillScoreLabel.text = string.Empty;
			}

			float cooltime = SaveData.instance.GetSkillCoolTime(item.item_id, item.state03);
			if(cooltime > 0.0f)
			{
				// The cooldown seconds become HH:MM:SS, so 3725 gives 01:02:05. Hours are taken
				// mod 60, so they wrap past 59.
				string strCoolTime = ((int)cooltime / 60 / 60 % 60).ToString("00") + ":" + 
									 ((int)cooltime / 60 % 60) .ToString("00") + ":" +
									 ((int)cooltime % 60).ToString("00");
				skillRestTimeLabel.text = strCoolTime;
				skillRestTimeObject.SetActive(true);
			}else{
				skillRestTimeLabel.text = string.Empty;
				skillRestTimeObject.SetActive(false);
			}
		}else{
			// Without the skill list or mstCat, every skill text is cleared and the timer is
			// hidden.
			skillNormalLabel.text = string.Empty;
			skillScoreLabel.text = string.Empty;
			skillRestTimeLabel.text = string.Empty;
			skillRestTimeObject.SetActive(false);
		}
	}
}
