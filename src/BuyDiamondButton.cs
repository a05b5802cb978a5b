/*
 * Keeps the shop's static catalogue, itemList, and a button that sells one row of it. A row is
 * found by casting ItemType to an array index, so the enum and the array must keep the same order
 * and length (96 each). A click hands the button to its BuyDiamondWindow, and BuySccessItem then
 * credits the row into SaveData's data and saves it. The static helpers read prices, currency and
 * labels from the same array. UpdatePrice rewrites a row in place, so every button and helper sees
 * the change for the rest of the run.
 */
using UnityEngine;

/// <summary>
/// A button that buys one item of the catalogue; itemList holds the catalogue, one row per
/// ItemType in the same order.
/// </summary>
public class BuyDiamondButton : MonoBehaviour {
	/// <summary>
	/// Each value's int is its row in itemList: LifeUp is row 0, Bed1 row 23, Cat1 row 62 and
	/// DressCapacity row 95. Adding or moving a value without the matching row shifts every later
	/// lookup onto the wrong item.
	/// </summary>
	public enum ItemType {
		LifeUp, LifeUp_2, HammerOne, Shuffle, StagePlayUnlock, MovePlus, Rainbow, Bomb,
		// One step per current number of animal slots: CatCapacity + slots - 1 adds the next one.
		CatCapacity, CatCapacity2, CatCapacity3, CatCapacity4, CatCapacity5, CatCapacity6, CatCapacity7, CatCapacity8, CatCapacity9, CatCapacity10, CatCapacity11,
		/// <summary>
		/// BuySccessItem tests CatCapacity..CatCapacity11 as one range, so the capacity values must
		/// stay together and in this order.
		/// </summary>
		CollectionGacha, DressUpGacha, Cross, Slow,
		/// <summary>
		/// There are three grades per furniture kind, in the same order as their rows, and each
		/// row's addNum is its grade.
		/// </summary>
		Bed1, Bed2, Bed3, Bowl1, Bowl2, Bowl3, Pool1, Pool2, Pool3, Ground1, Ground2, Ground3, Toy1, Toy2, Toy3,
		Food1, Food2, Food3, BackGround1, BackGround2, BackGround3, Fence1, Fence2, Fence3, Hurdle1, Hurdle2, Hurdle3,
		Decoration1, Decoration2, Decoration3, Wheel1, Wheel2, Wheel3, Slide1, Slide2, Slide3, Swing1, Swing2, Swing3,
		/// <summary>
		/// The row for Cat n has addNum n and unlockLevel n.
		/// </summary>
		Cat1, Cat2, Cat3, Cat4, Cat5, Cat6, Cat7, Cat8, Cat9, Cat10, Cat11, Cat12, Cat13, Cat14, Cat15, Cat16, Cat17,
		Cat18, Cat19, Cat20, Cat21, Cat22, Cat23, Cat24, Cat25, Cat26, Cat27, Cat28, Cat29, Cat30, Cat31, Cat32, Cat33,
		DressCapacity,
	}

	/// <summary>
	/// In this class the currency only changes the price text: GetPriceButtonText calls Coin coins
	/// and Diamond nuts.
	/// </summary>
	public enum CurrencyType {
		Diamond,
		Coin,
	}

	/// <summary>
	/// addNum is the count given, or for animals and furniture their item id (the grade).
	/// </summary>
	public class Item {
		/// <summary>
		/// Consumable rows use Category.None. BuySccessItem hands a row to BuyDiamondWindow.GetItem
		/// only when its category compares at or above Category.Cat, so which categories pass
		/// depends on the declared order of that enum.
		/// </summary>
		public BuyDiamondWindow.Category category;
		public int addNum;
		public string itemSpriteName;
		public string titleJP;
		public string titleEN;
		public int unlockLevel;
		/// <summary>
		/// The constructor never sets this, so it stays 0 in every row of itemList.
		/// </summary>
		public int unlockTrainingLevel;
		public CurrencyType currency;
		public int itemPrice;

		/// <summary>
		/// unlockLevel is optional and defaults to 0; in itemList only the animal rows pass it.
		/// </summary>
		public Item(BuyDiamondWindow.Category category, int addNum, string itemSpriteName, string titleJP, string titleEN, CurrencyType currency, int itemPrice, int unlockLevel = 0) {
			this.category = category;
			this.addNum = addNum;
			this.itemSpriteName = itemSpriteName;
			this.titleJP = titleJP;
			this.titleEN = titleEN;
			this.currency = currency;
			this.itemPrice = itemPrice;
			this.unlockLevel = unlockLevel;
		}
	}

	/// <summary>
	/// Short names used by the itemList rows below.
	/// </summary>
	const BuyDiamondWindow.Category None = BuyDiamondWindow.Category.None;
	const CurrencyType D = CurrencyType.Diamond;
	const CurrencyType C = CurrencyType.Coin;

	/// <summary>
	/// The array is static and mutable: it is built once, when the class is first used, and shared
	/// by all buttons. For example, itemList[(int)ItemType.Bed2] is row 24, which gives grade 2 for
	/// 1000 coins. The animal-slot rows rise by 10 diamonds a step, from 10 to 110.
	/// </summary>
	public static Item[] itemList = {
		new Item(BuyDiamondWindow.Category.LifeUp, 1, "heart", "ハート", "Heart", D, 10),
		new Item(None, 1, "heart_2", "ステージ作成ハート", "Stage heart", D, 10),
		new Item(None, 1, "item_hammer", "ハンマー", "Hammer", D, 8),
		new Item(None, 1, "item_shuffle", "シャッフル", "Shuffle", D, 5),
		new Item(None, 1, "item_unlock", "ステージ解放", "Stage unlock", D, 10),
		new Item(None, 5, "item_move", "手数", "Moves", D, 10),
		new Item(None, 1, "item_rainbow", "にじブロック", "Rainbow block", D, 10),
		new Item(None, 1, "item_bomb", "ばくだん", "Bomb", D, 10),
		new Item(None, 1, "cat_capacity", "どうぶつ枠", "Animal slot", D, 10),
		new Item(None, 1, "cat_capacity", "どうぶつ枠", "Animal slot", D, 20),
		new Item(None, 1, "cat_capacity", "どうぶつ枠", "Animal slot", D, 30),
		new Item(None, 1, "cat_capacity", "どうぶつ枠", "Animal slot", D, 40),
		new Item(None, 1, "cat_capacity", "どうぶつ枠", "Animal slot", D, 50),
		new Item(None, 1, "cat_capacity", "どうぶつ枠", "Animal slot", D, 60),
		new Item(None, 1, "cat_capacity", "どうぶつ枠", "Animal slot", D, 70),
		new Item(None, 1, "cat_capacity", "どうぶつ枠", "Animal slot", D, 80),
		new Item(None, 1, "cat_capacity", "どうぶつ枠", "Animal slot", D, 90),
		new Item(None, 1, "cat_capacity", "どうぶつ枠", "Animal slot", D, 100),
		new Item(None, 1, "cat_capacity", "どうぶつ枠", "Animal slot", D, 110),
		new Item(None, 1, "gacha_cl", "コレクションガチャ", "Collection gacha", C, 300),
		new Item(None, 1, "gacha_du", "着せ替えガチャ", "Dress-up gacha", D, 10),
		new Item(None, 1, "item_cross", "クロス", "Cross", D, 10),
		new Item(None, 1, "item_slow", "スロー", "Slow", D, 10),
		new Item(BuyDiamondWindow.Category.Bed, 1, "bed_1", "ベッド1", "Bed 1", C, 300),
		new Item(BuyDiamondWindow.Category.Bed, 2, "bed_2", "ベッド2", "Bed 2", C, 1000),
		new Item(BuyDiamondWindow.Category.Bed, 3, "bed_3", "ベッド3", "Bed 3", D, 20),
		new Item(BuyDiamondWindow.Category.Bowl, 1, "bowl_1", "おさら1", "Bowl 1", C, 300),
		new Item(BuyDiamondWindow.Category.Bowl, 2, "bowl_2", "おさら2", "Bowl 2", C, 1000),
		new Item(BuyDiamondWindow.Category.Bowl, 3, "bowl_3", "おさら3", "Bowl 3", D, 20),
		new Item(BuyDiamondWindow.Category.Pool, 1, "pool_1", "プール1", "Pool 1", C, 300),
		new Item(BuyDiamondWindow.Category.Pool, 2, "pool_2", "プール2", "Pool 2", C, 1000),
		new Item(BuyDiamondWindow.Category.Pool, 3, "pool_3", "プール3", "Pool 3", D, 20),
		new Item(BuyDiamondWindow.Category.Ground, 1, "ground_1", "ゆか1", "Floor 1", C, 300),
		new Item(BuyDiamondWindow.Category.Ground, 2, "ground_2", "ゆか2", "Floor 2", C, 1000),
		new Item(BuyDiamondWindow.Category.Ground, 3, "ground_3", "ゆか3", "Floor 3", D, 20),
		new Item(BuyDiamondWindow.Category.Toy, 1, "toy_1", "おもちゃ1", "Toy 1", C, 300),
		new Item(BuyDiamondWindow.Category.Toy, 2, "toy_2", "おもちゃ2", "Toy 2", C, 1000),
		new Item(BuyDiamondWindow.Category.Toy, 3, "toy_3", "おもちゃ3", "Toy 3", D, 20),
		new Item(BuyDiamondWindow.Category.Food, 1, "food_1", "ごはん1", "Food 1", C, 300),
		new Item(BuyDiamondWindow.Category.Food, 2, "food_2", "ごはん2", "Food 2", C, 1000),
		new Item(BuyDiamondWindow.Category.Food, 3, "food_3", "ごはん3", "Food 3", D, 20),
		new Item(BuyDiamondWindow.Category.BackGround, 1, "background_1", "かべがみ1", "Wallpaper 1", C, 300),
		new Item(BuyDiamondWindow.Category.BackGround, 2, "background_2", "かべがみ2", "Wallpaper 2", C, 1000),
		new Item(BuyDiamondWindow.Category.BackGround, 3, "background_3", "かべがみ3", "Wallpaper 3", D, 20),
		new Item(BuyDiamondWindow.Category.Fence, 1, "fence_1", "さく1", "Fence 1", C, 300),
		new Item(BuyDiamondWindow.Category.Fence, 2, "fence_2", "さく2", "Fence 2", C, 1000),
		new Item(BuyDiamondWindow.Category.Fence, 3, "fence_3", "さく3", "Fence 3", D, 20),
		new Item(BuyDiamondWindow.Category.Hurdle, 1, "hurdle_1", "ハードル1", "Hurdle 1", C, 300),
		new Item(BuyDiamondWindow.Category.Hurdle, 2, "hurdle_2", "ハードル2", "Hurdle 2", C, 1000),
		new Item(BuyDiamondWindow.Category.Hurdle, 3, "hurdle_3", "ハードル3", "Hurdle 3", D, 20),
		new Item(BuyDiamondWindow.Category.Decoration, 1, "decoration_1", "かざり1", "Decoration 1", C, 300),
		new Item(BuyDiamondWindow.Category.Decoration, 2, "decoration_2", "かざり2", "Decoration 2", C, 1000),
		new Item(BuyDiamondWindow.Category.Decoration, 3, "decoration_3", "かざり3", "Decoration 3", D, 20),
		new Item(BuyDiamondWindow.Category.Wheel, 1, "wheel_1", "まわし車1", "Wheel 1", C, 300),
		new Item(BuyDiamondWindow.Category.Wheel, 2, "wheel_2", "まわし車2", "Wheel 2", C, 1000),
		new Item(BuyDiamondWindow.Category.Wheel, 3, "wheel_3", "まわし車3", "Wheel 3", D, 20),
		new Item(BuyDiamondWindow.Category.Slide, 1, "slide_1", "すべり台1", "Slide 1", C, 300),
		new Item(BuyDiamondWindow.Category.Slide, 2, "slide_2", "すべり台2", "Slide 2", C, 1000),
		new Item(BuyDiamondWindow.Category.Slide, 3, "slide_3", "すべり台3", "Slide 3", D, 20),
		new Item(BuyDiamondWindow.Category.Swing, 1, "swing_1", "ブランコ1", "Swing 1", C, 300),
		new Item(BuyDiamondWindow.Category.Swing, 2, "swing_2", "ブランコ2", "Swing 2", C, 1000),
		new Item(BuyDiamondWindow.Category.Swing, 3, "swing_3", "ブランコ3", "Swing 3", D, 20),
		new Item(BuyDiamondWindow.Category.Cat, 1, "chara_1_1", "どうぶつ1", "Animal 1", D, 100, 1),
		new Item(BuyDiamondWindow.Category.Cat, 2, "chara_2_1", "どうぶつ2", "Animal 2", D, 100, 2),
		new Item(BuyDiamondWindow.Category.Cat, 3, "chara_3_1", "どうぶつ3", "Animal 3", D, 100, 3),
		new Item(BuyDiamondWindow.Category.Cat, 4, "chara_4_1", "どうぶつ4", "Animal 4", D, 100, 4),
		new Item(BuyDiamondWindow.Category.Cat, 5, "chara_5_1", "どうぶつ5", "Animal 5", D, 100, 5),
		new Item(BuyDiamondWindow.Category.Cat, 6, "chara_6_1", "どうぶつ6", "Animal 6", D, 100, 6),
		new Item(BuyDiamondWindow.Category.Cat, 7, "chara_7_1", "どうぶつ7", "Animal 7", D, 100, 7),
		new Item(BuyDiamondWindow.Category.Cat, 8, "chara_8_1", "どうぶつ8", "Animal 8", D, 100, 8),
		new Item(BuyDiamondWindow.Category.Cat, 9, "chara_9_1", "どうぶつ9", "Animal 9", D, 100, 9),
		new Item(BuyDiamondWindow.Category.Cat, 10, "chara_10_1", "どうぶつ10", "Animal 10", D, 100, 10),
		new Item(BuyDiamondWindow.Category.Cat, 11, "chara_11_1", "どうぶつ11", "Animal 11", D, 100, 11),
		new Item(BuyDiamondWindow.Category.Cat, 12, "chara_12_1", "どうぶつ12", "Animal 12", D, 100, 12),
		new Item(BuyDiamondWindow.Category.Cat, 13, "chara_13_1", "どうぶつ13", "Animal 13", D, 100, 13),
		new Item(BuyDiamondWindow.Category.Cat, 14, "chara_14_1", "どうぶつ14", "Animal 14", D, 100, 14),
		new Item(BuyDiamondWindow.Category.Cat, 15, "chara_15_1", "どうぶつ15", "Animal 15", D, 100, 15),
		new Item(BuyDiamondWindow.Category.Cat, 16, "chara_16_1", "どうぶつ16", "Animal 16", D, 100, 16),
		new Item(BuyDiamondWindow.Category.Cat, 17, "chara_17_1", "どうぶつ17", "Animal 17", D, 100, 17),
		new Item(BuyDiamondWindow.Category.Cat, 18, "chara_18_1", "どうぶつ18", "Animal 18", D, 100, 18),
		new Item(BuyDiamondWindow.Category.Cat, 19, "chara_19_1", "どうぶつ19", "Animal 19", D, 100, 19),
		new Item(BuyDiamondWindow.Category.Cat, 20, "chara_20_1", "どうぶつ20", "Animal 20", D, 100, 20),
		new Item(BuyDiamondWindow.Category.Cat, 21, "chara_21_1", "どうぶつ21", "Animal 21", D, 100, 21),
		new Item(BuyDiamondWindow.Category.Cat, 22, "chara_22_1", "どうぶつ22", "Animal 22", D, 100, 22),
		new Item(BuyDiamondWindow.Category.Cat, 23, "chara_23_1", "どうぶつ23", "Animal 23", D, 100, 23),
		new Item(BuyDiamondWindow.Category.Cat, 24, "chara_24_1", "どうぶつ24", "Animal 24", D, 100, 24),
		new Item(BuyDiamondWindow.Category.Cat, 25, "chara_25_1", "どうぶつ25", "Animal 25", D, 100, 25),
		new Item(BuyDiamondWindow.Category.Cat, 26, "chara_26_1", "どうぶつ26", "Animal 26", D, 100, 26),
		new Item(BuyDiamondWindow.Category.Cat, 27, "chara_27_1", "どうぶつ27", "Animal 27", D, 100, 27),
		new Item(BuyDiamondWindow.Category.Cat, 28, "chara_28_1", "どうぶつ28", "Animal 28", D, 100, 28),
		new Item(BuyDiamondWindow.Category.Cat, 29, "chara_29_1", "どうぶつ29", "Animal 29", D, 100, 29),
		new Item(BuyDiamondWindow.Category.Cat, 30, "chara_30_1", "どうぶつ30", "Animal 30", D, 100, 30),
		new Item(BuyDiamondWindow.Category.Cat, 31, "chara_31_1", "どうぶつ31", "Animal 31", D, 100, 31),
		new Item(BuyDiamondWindow.Category.Cat, 32, "chara_32_1", "どうぶつ32", "Animal 32", D, 100, 32),
		new Item(BuyDiamondWindow.Category.Cat, 33, "chara_33_1", "どうぶつ33", "Animal 33", D, 100, 33),
		new Item(None, 1, "dress_capacity", "着せ替え枠", "Dress slot", D, DiamondShop.DressCapacityPriceDefault),
	};

	/// <summary>
	/// Chooses this button's row; each button in the scene sets its own.
	/// </summary>
	public ItemType itemType;
	/// <summary>
	/// Must be assigned, because OpenBuyWindow dereferences it without a check.
	/// </summary>
	public BuyDiamondWindow buyDiamondWindow;

	/// <summary>
	/// NGUI sends OnClick by name to the clicked object, so this name must stay; the method only
	/// forwards to OpenBuyWindow.
	/// </summary>
	void OnClick() {
		OpenBuyWindow();
	}

	public void OpenBuyWindow() {
		// Passes the button itself, so the window gets its itemType and can call BuySccessItem on
		// it.
		buyDiamondWindow.Open(this);
	}

	/// <summary>
	/// Gives the bought item, once its price is paid: counts go to the saved counters, animals and
	/// furniture to the database. The shuffle and the stage unlock are used at once by their screens
	/// and keep nothing; a gacha spins the gacha screen the button is on.
	/// </summary>
	public void BuySccessItem() {
		// Throws IndexOutOfRangeException if itemType has no row.
		Item item = itemList[(int)itemType];
		SaveData.Data data = SaveData.instance.data;
		// Values with no case of their own fall to default, where only the slot range or the
		// category test can credit anything.
		switch(itemType) {
		// Each counter case adds the row's addNum; buying MovePlus, for example, adds 5 to
		// movePlus.
		case ItemType.LifeUp: data.chancePoint += item.addNum; break;
		case ItemType.LifeUp_2: data.life_2 += item.addNum; break;
		case ItemType.HammerOne: data.hammerPoint += item.addNum; break;
		case ItemType.MovePlus: data.movePlus += item.addNum; break;
		case ItemType.Rainbow: data.rainbowPoint += item.addNum; break;
		case ItemType.Bomb: data.bombPoint += item.addNum; break;
		case ItemType.Cross: data.crossPoint += item.addNum; break;
		case ItemType.Slow: data.slowPoint += item.addNum; break;
		case ItemType.DressCapacity: data.dressCapacity += item.addNum; break;
		// SendMessageUpwards calls TouchStart(string) on components of this object and its
		// parents, and by default it logs an error if none has one; "1" and "2" choose the gacha.
		case ItemType.CollectionGacha: SendMessageUpwards("TouchStart", "1"); break;
		case ItemType.DressUpGacha:
			// The free spin is used.
			data.gachaFree = 1;
			// SendMessageUpwards runs TouchStart synchronously, so gachaFree is already 1 when it
			// runs.
			SendMessageUpwards("TouchStart", "2");
			break;
		default:
			if(itemType >= ItemType.CatCapacity && itemType <= ItemType.CatCapacity11) {
				// Every capacity row has addNum 1, so whichever step is bought, the slot count
				// grows by one.
				data.catCapacityCurrent += item.addNum;
			} else if(item.category >= BuyDiamondWindow.Category.Cat) {
				// addNum is passed as the item id, so buying Cat7 requests item 7 and buying Bed3
				// requests grade 3, each with a third argument of 1.
				BuyDiamondWindow.GetItem(item.category, item.addNum, 1);
			}
			break;
		}
		// Saves on every path, including purchases that changed no data.
		SaveData.instance.Save();
	}

	/// <summary>
	/// The art's atlases are not part of the scripts: a sprite keeps the atlas it has.
	/// </summary>
	public static void SetAtlas(Item item, UISprite sprite) {
	}

	/// <summary>
	/// Writes into the shared static row, so the new price and currency show on every button of
	/// this type; diamond false means Coin. Only another call or a new run changes it back.
	/// </summary>
	public static void UpdatePrice(ItemType type, int price, bool diamond) {
		itemList[(int)type].itemPrice = price;
		itemList[(int)type].currency = diamond ? CurrencyType.Diamond : CurrencyType.Coin;
	}

	/// <summary>
	/// Reads the row as it is now, so it reflects any UpdatePrice call.
	/// </summary>
	public static int GetPriceButton(ItemType type) {
		return itemList[(int)type].itemPrice;
	}

	public static CurrencyType GetCurrencyType(ItemType type) {
		return itemList[(int)type].currency;
	}

	/// <summary>
	/// The word follows the currency argument, not the row's currency field. For example, 300 with
	/// Coin gives "300 Coins" in English and "コイン×300" in Japanese, while Diamond gives "300 Nuts".
	/// </summary>
	public static string GetPriceButtonText(ItemType type, CurrencyType currency) {
		int price = itemList[(int)type].itemPrice;
		if(MainManager.Japanese(true)) {
			return (currency == CurrencyType.Coin ? "コイン" : "どんぐり") + "×" + price;
		}
		return price + (currency == CurrencyType.Coin ? " Coins" : " Nuts");
	}

	/// <summary>
	/// Builds the title in the chosen language, then a newline, ×, and addNum. MovePlus in English
	/// gives "Moves\n×5"; for furniture and animals the number is the grade or id, so Bed2 gives
	/// "Bed 2\n×2".
	/// </summary>
	public static string GetDescriptionText(ItemType type) {
		Item item = itemList[(int)type];
		return (MainManager.Japanese() ? item.titleJP : item.titleEN) + "\n×" + item.addNum;
	}

	public static string GetDescriptionTextNonNewLine(ItemType type) {
		// Gives the same text on one line, such as "Moves ×5".
		return GetDescriptionText(type).Replace("\n", " ");
	}
}
