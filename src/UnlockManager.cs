/*
 * Shows the unlock popup for stage-clear rewards, new cats and achievement rewards.
 * CheckUnlockItem and CheckUnlockCat act only in normal world mode and choose content from the
 * current stage number; UnlockCat and UnlockAchieve take their item directly. Each path builds
 * Japanese or English text, then calls OpenUnlockWindow. That method fills the sprite and labels
 * and opens unlockWindow unless CageManager.notOpenWindow is set. The first four item unlocks also
 * grant one use of the item, make it the default stage-select item and save.
 */
using UnityEngine;
using System;

public class UnlockManager : MonoBehaviour
{
	private Vector3 vecTemp;
	public MessageWindow unlockWindow;
	public UISprite unlockTitleSprite;
	public UISprite unlockItemSprite;
	public UILabel unlockItemName;
	public UILabel unlockPowerText;
	public GameObject okButton;
	public GameObject strokeButton;
	public GameObject createArrow;

	void Awake ()
	{
	}

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

	public void OpenUnlockWindow (string unlockItemSpriteName, string unlockItemItemName, string unlockPowerText, int maxLine)
	{
		// An empty name keeps the sprite already assigned; UnlockCat relies on this after
		// ChangeUnlockItemSpriteAtlas has set it.
		if (unlockItemSpriteName != string.Empty) {
			unlockItemSprite.spriteName = unlockItemSpriteName;
		}
		unlockItemName.text = unlockItemItemName;
		this.unlockPowerText.text = unlockPowerText;
		this.unlockPowerText.maxLineCount = maxLine;
		this.unlockPowerText.width = 395;

		// Labels are filled before this check, so the flag only skips opening the window.
		if (CageManager.notOpenWindow) {
			return;
		}

		// An already open window is deactivated first, so Open is always called on a closed
		// window.
		if (unlockWindow.openFlag) {
			unlockWindow.gameObject.SetActive (false);
		}
		unlockWindow.Open ();
	}

	private void ChangeUnlockItemSpriteAtlas (int catNo)
	{
		BuyDiamondWindow.SetSpriteName (unlockItemSprite, BuyDiamondWindow.Category.Cat, catNo);

		// ネコに後ろにしてもらう
		vecTemp = unlockItemSprite.transform.localPosition;
		vecTemp.z = -500f;
		unlockItemSprite.transform.localPosition = vecTemp;
	}

	/// <summary>
	/// アイテムアンロックチェック
	/// </summary>
	public void CheckUnlockItem ()
	{
		// Unlocks are only announced in the normal world.
		if (WorldManager.worldMode != WorldManager.Mode.Normal) {
			return;
		}

		int stageNo = WorldManager.GetStageNumber ();
		string UnlockItemName = string.Empty;
		string UnlockPowerText = string.Empty;
		int MaxLine = 1;
		
		// Each case is a StageSelectManager stage constant, and any other stage shows nothing.
		// English texts are longer, so they get two lines where Japanese gets one.
		switch (stageNo) {
		case StageSelectManager.UNLOCK_RAINBOW_BLOCK:
			if (MainManager.instance.GetLanguageIsJapanese ()) {
				UnlockItemName = "レインボーブロック";
				UnlockPowerText = "一種類のブロックを全て消します";
			} else {
				UnlockItemName = "RainbowBlock";
				UnlockPowerText = "I turn off all the blocks of one type";
				MaxLine = 2;
			}
			// The saved count goes up by one before the window opens, and the save follows it.
			SaveData.instance.data.rainbowPoint++;
			StageSelectManager.ItemDefaultUseNo = BlockManager.Type.SameColorRelease;

			OpenUnlockWindow ("block_19_1", UnlockItemName, UnlockPowerText, MaxLine);
			SaveData.instance.Save ();
			break;
		case StageSelectManager.UNLOCK_BOMB_BLOCK:
			if (MainManager.instance.GetLanguageIsJapanese ()) {
				UnlockItemName = "爆弾ブロック";
				UnlockPowerText = "消えると周りのブロックを巻き込みます";
			} else {
				UnlockItemName = "BombBlock";
				UnlockPowerText = "The inclusion of the block around it disappears";
				MaxLine = 2;
			}
			SaveData.instance.data.bombPoint++;
			StageSelectManager.ItemDefaultUseNo = BlockManager.Type.Bomb;

			OpenUnlockWindow ("block_icon_1", UnlockItemName, UnlockPowerText, MaxLine);
			SaveData.instance.Save ();
			break;
		case StageSelectManager.UNLOCK_CROSS_BLOCK:
			if (MainManager.instance.GetLanguageIsJapanese ()) {
				UnlockItemName = "クロスブロック";
				UnlockPowerText = "十字にブロックを破壊します";
			} else {
				UnlockItemName = "CrossBlock";
				UnlockPowerText = "I will destroy the block to cross";
				MaxLine = 2;
			}
			SaveData.instance.data.crossPoint++;
			StageSelectManager.ItemDefaultUseNo = BlockManager.Type.CrossRelease;

			OpenUnlockWindow ("block_icon_2", UnlockItemName, UnlockPowerText, MaxLine);
			SaveData.instance.Save ();
			break;
		case StageSelectManager.UNLOCK_MOVE_PLUS:
			if (MainManager.instance.GetLanguageIsJapanese ()) {
				UnlockItemName = "移動回数 +3";
				UnlockPowerText = "+3回動かせるようになります";
			} else {
				UnlockItemName = "Moves +3";
				UnlockPowerText = "It is the item to move three more times";
				MaxLine = 2;
			}
			SaveData.instance.data.movePlus++;
			StageSelectManager.ItemDefaultUseNo = BlockManager.Type.AddTime;

			OpenUnlockWindow ("move_plus", UnlockItemName, UnlockPowerText, MaxLine);
			SaveData.instance.Save ();
			break;

		// The special-stage notice grants no item, and it uses two lines in both languages because
		// its text contains a line break.
		case StageSelectManager.difficultUnlockStage:
			if (MainManager.instance.GetLanguageIsJapanese ()) {
				UnlockItemName = "スペシャルステージ解放！";
				UnlockPowerText = "クリア報酬のある\nスペシャルステージが解放されました！";
			} else {
				UnlockItemName = "Special Stage open!";
				UnlockPowerText = "Special stage with a \n clear reward has been unlocked!";
			}
			MaxLine = 2;

			OpenUnlockWindow ("stage_icon_2", UnlockItemName, UnlockPowerText, MaxLine);
			SaveData.instance.Save ();
			break;
		case StageSelectManager.UNLOCK_CAGE:
			// The house notice needs catFlag on and a cage that has not been started; otherwise
			// this stage shows nothing and does not save.
			if ((MainManager.instance.catFlag) && (SaveData.instance.data.cageStartFlag == false)) {
				if (MainManager.instance.GetLanguageIsJapanese ()) {
					UnlockItemName = "広場が解放されました！";
					UnlockPowerText = "どうぶつを育てよう！";
				} else {
					UnlockItemName = "House Open!";
					UnlockPowerText = "Let's grow the animals!";
				}

				OpenUnlockWindow ("cat_face", UnlockItemName, UnlockPowerText, MaxLine);
				SaveData.instance.Save ();
			}
			break;
		}
	}

	/// <summary>
	/// ネコのアンロックチェック
	/// </summary>
	public void CheckUnlockCat ()
	{
		if (WorldManager.worldMode != WorldManager.Mode.Normal) {
			return;
		}

		int stageNo = WorldManager.GetStageNumber ();
		
		Mst_Cat stageCatData = null;
		// マスターマネージャーが取得できなかったのでモデルで直接
		StageModeManager.InitMstCat (ref stageCatData, stageNo);
		// InitMstCat fills stageCatData by reference, and null means the stage has no cat. The
		// popup appears only if the user already holds an item for that cat's image_id.
		if (stageCatData != null) {
			Tbl_User_Item user_item = SaveData.instance.oRMAccess.GetDataItemOne (ORMAccess.CategoryType.Cat, stageCatData.image_id);
			if (user_item != null) {
				UnlockCat (stageCatData.image_id);
			}
		}
	}

	/// <summary>
	/// ネコアンロック処理
	/// </summary>
	public void UnlockCat (int catNo)
	{
		// Cat unlocks show the stroke button along with the window.
		strokeButton.SetActive (true);
		string UnlockPowerText = string.Empty;
		string UnlockItemName = string.Empty;
		if (MainManager.instance.GetLanguageIsJapanese ()) {
			UnlockItemName = "新種類解放！";
			UnlockPowerText = "新しいどうぶつを\nなでなでしよう！";
		} else {
			UnlockItemName = "Get new animals!";
			UnlockPowerText = "Let's pat new animals!";
		}

		ChangeUnlockItemSpriteAtlas (catNo);
		OpenUnlockWindow (string.Empty, UnlockItemName, UnlockPowerText, 2);
	}

	/// <summary>
	/// アチーブ報酬アンロック処理
	/// </summary>
	public void UnlockAchieve (BuyDiamondWindow.Category category, int itemId, int itemNum)
	{
		string UnlockPowerText = string.Empty;
		string UnlockItemName = string.Empty;

		// 名前のスプライトアトラスを変更
		string spriteName = BuyDiamondWindow.SetSpriteName (unlockItemSprite, category, itemId);
		
		// アチーブタイトルを変更
		if (unlockTitleSprite != null) {
			// The title sprite follows the language: tx_achieve_jp for Japanese, tx_achieve
			// otherwise.
			unlockTitleSprite.spriteName = MainManager.instance.GetLanguageIsJapanese () ? "tx_achieve_jp" : "tx_achieve";
		}

		if (MainManager.instance.GetLanguageIsJapanese ()) {
			UnlockItemName = "達成！";
			UnlockPowerText = "報酬を受け取ろう！";
		} else {
			UnlockItemName = "Clear!";
			UnlockPowerText = "Get the item!";
		}

		OpenUnlockWindow (spriteName, UnlockItemName, UnlockPowerText, 1);
	}

	private void GoCage ()
	{
		// Sets the cat-select flag, then loads the Cage scene through SceneManager2.
		CatSelectWindow.CatSelectOpenFlag = true;
		SceneManager2.instance.Load ("Cage");
	}
}
