using ObveZa.MonoBehaviour.WWW.Json;
using UnityEngine;

/// <summary>
/// The window that buys the item of a BuyDiamondButton, and the rules that give any item.
/// </summary>
public class BuyDiamondWindow : MonoBehaviour {
	/// <summary>
	/// Kinds of items as the server numbers them. Cat to Swing follow ORMAccess.CategoryType.
	/// </summary>
	public enum Category {
		None = 0,
		Coin = 1,
		Diamond = 21,
		LifeUp,
		Cat = 41,
		Bed,
		Bowl,
		Pool,
		Ground,
		Toy,
		Food,
		BackGround,
		Fence,
		Hurdle,
		Decoration,
		Wheel,
		Slide,
		Swing,
		Collection = 73,
		DressUpGacha = 75,
	}

	static readonly string[] namesJP = { "どうぶつ", "ベッド", "おさら", "プール", "ゆか", "おもちゃ", "ごはん", "かべがみ", "さく", "ハードル", "かざり", "まわし車", "すべり台", "ブランコ" };
	static readonly string[] namesEN = { "Animals", "Bed", "Bowl", "Pool", "Floor", "Toy", "Food", "Wallpaper", "Fence", "Hurdle", "Decoration", "Wheel", "Slide", "Swing" };
	const string TabKey = "ShopTabItemNum";

	public MessageWindow messageWindow;
	public UISprite itemSprite;
	public UILabel descriptionLabel;
	public UILabel priceLabel;
	public BuyCheckWindow buyCheckWindow;
	// The cage's shop, when the window sells its items: it shows what was bought.
	public ShopWindow shopWindow;

	BuyDiamondButton button;

	public void Open(BuyDiamondButton button) {
		this.button = button;
		BuyDiamondButton.Item item = BuyDiamondButton.itemList[(int)button.itemType];
		itemSprite.spriteName = item.itemSpriteName;
		descriptionLabel.text = BuyDiamondButton.GetDescriptionText(button.itemType);
		priceLabel.text = BuyDiamondButton.GetPriceButtonText(button.itemType, item.currency);
		messageWindow.openFlag = true;
	}

	/// <summary>
	/// The buy button: pays the price in the item's currency and gives the item; short of it, the
	/// shortage notice opens instead.
	/// </summary>
	public void Buy() {
		BuyDiamondButton.Item item = BuyDiamondButton.itemList[(int)button.itemType];
		SaveData.Data data = SaveData.instance.data;
		bool coin = item.currency == BuyDiamondButton.CurrencyType.Coin;
		int before = coin ? data.coinNum : data.diamondPoint;
		int price = item.itemPrice;
		// A gacha's ticket pays for it instead of the price.
		if(button.itemType == BuyDiamondButton.ItemType.CollectionGacha && data.collectionGachaTicket > 0) {
			data.collectionGachaTicket--;
			price = 0;
		} else if(button.itemType == BuyDiamondButton.ItemType.DressUpGacha && data.dressUpGachaTicket > 0) {
			data.dressUpGachaTicket--;
			price = 0;
		} else if(before < item.itemPrice) {
			buyCheckWindow.SetCurrencyType(item.currency);
			buyCheckWindow.messageWindow.openFlag = true;
			return;
		} else if(coin) {
			data.coinNum -= item.itemPrice;
		} else {
			data.diamondPoint -= item.itemPrice;
		}
		button.BuySccessItem();
		SendUserItemsData((int)item.category, 0, (int)button.itemType, item.addNum, 0, 0, price, before, before - price);
		Close();
		if(shopWindow != null) {
			shopWindow.CreateShopitemList();
		}
	}

	public void Close() {
		messageWindow.openFlag = false;
	}

	public static int GetItem(Category category, int id, int num) {
		return GetItem(category, id, num, 0, true);
	}

	/// <summary>
	/// Gives num of item id and returns how many were held before (0: it is new). Animals get the
	/// identities from identityNo on; furniture is held once. A collection piece adds to its count
	/// (num 0 is one). A dress-up item is of type id and number num: held again, it goes up a level.
	/// </summary>
	public static int GetItem(Category category, int id, int num, int identityNo, bool save) {
		SaveData.Data data = SaveData.instance.data;
		int before = 0;
		if(category == Category.Coin) {
			before = data.coinNum;
			data.coinNum += num;
		} else if(category == Category.Diamond) {
			before = data.diamondPoint;
			data.diamondPoint += num;
		} else if(category == Category.LifeUp) {
			before = data.chancePoint;
			data.chancePoint += num;
		} else if(category >= Category.Cat && category <= Category.Swing) {
			ORMAccess.CategoryType type = (ORMAccess.CategoryType)(category - Category.Cat + 1);
			before = SaveData.instance.oRMAccess.GetDataItemList(type, id).Count;
			int count = category == Category.Cat ? num : before == 0 ? 1 : 0;
			for(int i = 0; i < count; i++) {
				SaveData.instance.oRMAccess.InsertDataItem(type, id, 0, 0, identityNo + before + i, 0, 0, 0, 0, 0, 0, 0, ORMAccess.UseFlagType.Get);
			}
		} else if(category == Category.Collection) {
			before = SaveData.instance.collectionNumList[id - 1];
			SaveData.instance.collectionNumList[id - 1] += System.Math.Max(num, 1);
		} else if(category == Category.DressUpGacha) {
			ORMAccess.CategoryType type = ORMAccess.CategoryType.Head + id;
			Tbl_User_Item dress = SaveData.instance.oRMAccess.GetDataItemOne(type, num);
			if(dress == null) {
				SaveData.instance.oRMAccess.InsertDataItem(type, num, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, ORMAccess.UseFlagType.Cage1);
			} else {
				before = dress.state01;
				SaveData.instance.oRMAccess.UpdateDataItem(type, num, (ORMAccess.UseFlagType)dress.use_flag, dress.state01 + 1);
			}
		}
		if(save) {
			SaveData.instance.Save();
		}
		return before;
	}

	public static void SetSpriteName(UISprite sprite, Category category, int id, bool pixelPerfect) {
		SetSpriteName(sprite, category, id);
		if(pixelPerfect) {
			sprite.MakePixelPerfect();
		}
	}

	/// <summary>
	/// Shows the item's sprite and returns its name; id -1 stands for the kind itself.
	/// </summary>
	public static string SetSpriteName(UISprite sprite, Category category, int id) {
		switch(category) {
		case Category.Coin: sprite.spriteName = "coin"; break;
		case Category.Diamond: sprite.spriteName = "diamond"; break;
		case Category.LifeUp: sprite.spriteName = "heart"; break;
		case Category.Cat: sprite.spriteName = "chara_" + id + "_1"; break;
		default: sprite.spriteName = category.ToString().ToLower() + "_" + id; break;
		}
		return sprite.spriteName;
	}

	/// <summary>
	/// Logs to the server what was got and paid: the kind, how (0 bought, 5 and 6 the gachas),
	/// the item, the count, then the balances and the price as each caller gives them.
	/// </summary>
	public static void SendUserItemsData(int category, int how, int itemId, int num, int state1, int state2, int state3, int state4, int state5) {
		JsonManager.Create("https://game-server.example/ForestLife_2Web/rest/history/insertUserAction",
			"device_id", Global.deviceId, "action_category", category.ToString(),
			"action_state01", how.ToString(), "action_state02", itemId.ToString(), "action_state03", num.ToString(),
			"user_state01", state1.ToString(), "user_state02", state2.ToString(), "user_state03", state3.ToString(),
			"user_state04", state4.ToString(), "user_state05", state5.ToString(), "app_ver", "1").Start();
	}

	/// <summary>
	/// A tab is new while the catalogue holds more of its items than when it was last opened.
	/// </summary>
	public static bool GetTabIsNew(Category category) {
		return ItemNum(category) > PlayerPrefs.GetInt(TabKey + category, 0);
	}

	public static void UpdateTabKeyValue(Category category) {
		PlayerPrefs.SetInt(TabKey + category, ItemNum(category));
	}

	static int ItemNum(Category category) {
		int num = 0;
		foreach(BuyDiamondButton.Item item in BuyDiamondButton.itemList) {
			if(item.category == category) {
				num++;
			}
		}
		return num;
	}

	public static void SetTabSprite(UISprite sprite, Category category) {
		sprite.spriteName = "tab_" + category.ToString().ToLower() + (MainManager.Japanese(true) ? "_jp" : "");
	}

	public static void SetTabLabel(UILabel label, Category category) {
		label.text = GetItemName(category);
	}

	public static string GetItemName(Category category) {
		if(category < Category.Cat || category > Category.Swing) {
			return category.ToString();
		}
		return (MainManager.Japanese() ? namesJP : namesEN)[category - Category.Cat];
	}
}
