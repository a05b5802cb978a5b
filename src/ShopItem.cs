/*
 * Drives one entry in the shop list. Init copies the icon, added count and object name from the
 * static BuyDiamondButton.itemList entry picked by itemType. Update redraws the labels, lock mark
 * and button colours every frame from useFlag, haveFlag and lockFlag. Click toggles an owned,
 * unlocked item's use flag in SaveData, updates the cage through CageManager and then asks
 * ShopWindow to rebuild its list. Both Init and Update do nothing while buyDiamondButton is unset.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopItem : MonoBehaviour {

	public CageManager cageManager;
	public ShopWindow shopWindow;

	public BuyDiamondButton buyDiamondButton;
	public BuyDiamondButton.ItemType itemType;
	public BuyDiamondWindow.Category category;

	public GameObject useButton;
	public UISprite itemSprite;
	public UISprite lockSprite;

	public UILabel priceLabel;
	public UILabel descriptionLabel;
	public UILabel addNumLabel;
	public UILabel useLabel;
	public UILabel useButtonLabel;
	public UISprite useButtonSprite;
	public UILabel gradeLabel;

	public bool useFlag;
	public bool haveFlag;
	public bool lockFlag;
	public int unlockLevel;

	/// <summary>
	/// Zero means the size has not been captured yet; Init records the sprite's size on its first
	/// call, so every later call restores the icon to that first size.
	/// </summary>
	private Vector2 defaultSize = new Vector2 (0f, 0f);
	private int catIconSize = 80;

	// Use this for initialization
	void Awake () {
	}

	void Start () {
		Init ();
	}

	public void Init () {
		// データベースが読み込まれてない時
		if (buyDiamondButton == null) {
			return;
		}

		// The enum value of itemType indexes itemList directly, so the enum order must match the
		// list order.
		int itemnumber = (int)itemType;

		buyDiamondButton.itemType = itemType;
		BuyDiamondButton.SetAtlas (BuyDiamondButton.itemList [itemnumber], itemSprite);

		// 追加個数の設定
		addNumLabel.text = "x" + BuyDiamondButton.itemList [itemnumber].addNum;

		// アイコンサイズの取得
		if (defaultSize.x == 0f) {
			defaultSize = new Vector2 (itemSprite.width, itemSprite.height);
		}

		// アイコンサイズの設定
		itemSprite.SetDimensions ((int)defaultSize.x, (int)defaultSize.y);
		itemSprite.spriteName = BuyDiamondButton.itemList [itemnumber].itemSpriteName;

		// Names the object after the entry's English title.
		gameObject.name = BuyDiamondButton.itemList [itemnumber].titleEN;
	}
	
	// Update is called once per frame
	void Update () {
		// データベースが読み込まれてない時
		if (buyDiamondButton == null) {
			return;
		}

		// Runs every frame, so the texts follow any flag change without an explicit refresh.
		descriptionLabel.text = BuyDiamondButton.GetDescriptionText(itemType);

		// 使用中の表示
		if (useLabel != null) {
			// Cat items never show the in-use label; other categories show it while useFlag is
			// set, and only set its text when the item is also owned.
			if(category == BuyDiamondWindow.Category.Cat){
				useLabel.gameObject.SetActive (false);
			} else {
				useLabel.gameObject.SetActive (useFlag);
				if (haveFlag && useFlag) {
					useLabel.text = MainManager.instance.GetLanguageIsJapanese (false) ? "使用中" : "Use";
				}
			}
		}

		if (gradeLabel != null) {
			gradeLabel.gameObject.SetActive(true);
			int itemIndex = (int)itemType;
			if(category == BuyDiamondWindow.Category.Cat){
				// A locked cat shows its requirement in red, and a stage level takes precedence
				// over a training level; if both are 0, the label keeps whatever text it had
				// before.
				if(lockFlag){
					if(BuyDiamondButton.itemList [itemIndex].unlockLevel > 0) {
						gradeLabel.text = MainManager.instance.GetLanguageIsJapanese (false) ? "ステージレベル" + BuyDiamondButton.itemList [itemIndex].unlockLevel 
							: "StageLevel" + BuyDiamondButton.itemList [itemIndex].unlockLevel;
						gradeLabel.color = Color.red;
					} else if(BuyDiamondButton.itemList [itemIndex].unlockTrainingLevel > 0) {
						gradeLabel.text = MainManager.instance.GetLanguageIsJapanese (false) ? "育成レベル" + BuyDiamondButton.itemList [itemIndex].unlockTrainingLevel 
							: "TrainingLevel" + BuyDiamondButton.itemList [itemIndex].unlockTrainingLevel;
						gradeLabel.color = Color.red;
					}
				} else {
					gradeLabel.text = string.Empty;
					gradeLabel.color = Color.white;
				}
			} else {
				if(lockFlag){
					// For other categories addNum is shown as the grade: a locked item with addNum
					// 3 asks to "Buy Grade2", and an unlocked one shows "Grade3".
					gradeLabel.text = MainManager.instance.GetLanguageIsJapanese (false) ? "グレード" + (BuyDiamondButton.itemList [itemIndex].addNum - 1) + "購入"
						: "Buy Grade" + (BuyDiamondButton.itemList [itemIndex].addNum - 1);
					gradeLabel.color = Color.red;
				} else {
					gradeLabel.text = MainManager.instance.GetLanguageIsJapanese (false) ? "グレード" + BuyDiamondButton.itemList [itemIndex].addNum
						: "Grade" + BuyDiamondButton.itemList [itemIndex].addNum;
					gradeLabel.color = Color.white;
				}
			}
		}
		
		priceLabel.text = BuyDiamondButton.GetPriceButtonText (itemType, BuyDiamondButton.itemList [(int)itemType].currency);
		
		// 鍵表示の設定
		if (lockSprite != null) {
			lockSprite.gameObject.SetActive (lockFlag);

			// 鍵がかかってる時アイテムの色
			if (lockFlag) {
				itemSprite.color = Color.grey;
			} else {
				itemSprite.color = Color.white;
			}
		}

		// アイテムを買ってない時
		buyDiamondButton.gameObject.SetActive (!lockFlag && !haveFlag);

		// アイテムを買ったら押せる
		if (useButton != null) {
			useButton.SetActive (haveFlag);

			// 「配置/外す」ボタンの設定
			if (useButtonLabel != null) {
				if(category == BuyDiamondWindow.Category.Cat){
					useButtonSprite.color = new Color(0.78f, 0.4f, 0.25f);
					useButtonLabel.color = Color.gray;
					useButtonLabel.text = MainManager.instance.GetLanguageIsJapanese (false) ? "解放ずみ" : "Unlockd";
				} else {
					useButtonLabel.color = Color.white;
					// アイテムを買ってて
					// 配置してる時
					if (useFlag) {
						useButtonLabel.text = MainManager.instance.GetLanguageIsJapanese (false) ? "はずす" : "Remove";
						useButtonSprite.color = new Color (0.26f, 0.75f, 0.22f);

						// Non-removable items keep the green sprite but get a grey label, matching
						// Click's refusal to remove them.
						if(NotRemoveItem()){
							useButtonSprite.color = new Color (0.26f, 0.75f, 0.22f);
							useButtonLabel.color = Color.gray;
						}
					} else {
						// アイテムを買ってて配置してない時
						useButtonLabel.text = MainManager.instance.GetLanguageIsJapanese (false) ? "配置する" : "Select";
						// Orange is given as 0–255 components divided by 255, since Unity colours
						// use the 0–1 range.
						useButtonSprite.color = new Color(255.0f/255.0f,94.0f/255.0f,25.0f/255.0f);
					}
				}
			}
		}
	}

	// 外せないアイテム？
	private bool NotRemoveItem(){
		// Ground, Food, BackGround and Fence count as non-removable; any other category returns
		// false.
		if (category == BuyDiamondWindow.Category.Ground || category == BuyDiamondWindow.Category.Food || 
			category == BuyDiamondWindow.Category.BackGround || category == BuyDiamondWindow.Category.Fence) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Returns early for locked or unowned items, for in-use non-removable items and for owned
	/// cats, so only owned, unlocked, non-cat items reach the save step.
	/// </summary>
	private void Click () {
		// アイテムが鍵されてない時
		if (lockFlag || !haveFlag)
			return;
		
		// 取り外し出来ないアイテム
		if (NotRemoveItem () && useFlag)
			return;

		// すでに購入済みの猫タブならバイバイ
		if (haveFlag && category == BuyDiamondWindow.Category.Cat)
			return;

		// カテゴリの設定
		ORMAccess.CategoryType categoryType = (ORMAccess.CategoryType)((int)category - (int)BuyDiamondWindow.Category.Cat + 1);
		// The category maps to ORMAccess.CategoryType by its enum distance from Cat plus one, so
		// Cat maps to 1. The entry's addNum serves as the saved item id.
		int itemIndex = BuyDiamondButton.itemList [(int)itemType].addNum;

		// 使用中だったら外す
		if (useFlag) {
			// Removing an in-use item sets its flag back to Get, which keeps it owned but unused.
			SaveData.instance.UpdateItemUseFlag ((ORMAccess.CategoryType)((int)category - (int)BuyDiamondWindow.Category.Cat + 1), itemIndex, 0, ORMAccess.UseFlagType.Get);
		} else {
			// Outside Decoration only one item per category may be in Cage1, so every item of that
			// category now in Cage1 is reset to Get before the new one is marked; decorations can
			// be in use side by side.
			if (category != BuyDiamondWindow.Category.Decoration) {
				List<Tbl_User_Item> itemList = SaveData.instance.oRMAccess.GetDataItemList(categoryType);
				for(int i = 0, max = itemList.Count; i < max; i++){
					if(itemList[i] == null){
						continue;
					}
					if(itemList[i].use_flag == (int)ORMAccess.UseFlagType.Cage1){
						SaveData.instance.UpdateItemUseFlag (categoryType, itemList[i].item_id, 0, ORMAccess.UseFlagType.Get);
					}
				}
			}
			SaveData.instance.UpdateItemUseFlag (categoryType, itemIndex, 0, ORMAccess.UseFlagType.Cage1);
		}
		
		if (cageManager != null) {
			// itemId keeps the real id; itemIndex turns into -1 on removal and tells the cage
			// to clear the slot.
			int itemId = itemIndex; 
			if (useFlag) {
				itemIndex = -1;
			}

			if(category == BuyDiamondWindow.Category.Decoration){
				// decorationList is indexed by id minus one, so decoration ids start at 1; on
				// removal, the lookup is made with -1 instead of the real id.
				cageManager.decorationManager.decorationList[itemId - 1].useItem = SaveData.instance.oRMAccess.GetDataItemOne (ORMAccess.CategoryType.Decoration, itemIndex, 0);
				cageManager.decorationManager.decorationList[itemId - 1].UpdatePositionFromDatabase();
			}

			cageManager.ChangeFurnitureSprite (category, itemIndex, itemId);
		}

		// The list is rebuilt after the save change so the entries are redrawn from the new data.
		shopWindow.CreateShopitemList ();
	}
}
