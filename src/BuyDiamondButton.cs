using UnityEngine;

/// <summary>
/// A button that buys an item (minimal until the shops come): each item's price, currency and text;
/// BuySccessItem gives the item once paid.
/// </summary>
public class BuyDiamondButton : MonoBehaviour {
	public enum ItemType {
		LifeUp,
		LifeUp_2,
		StagePlayUnlock,
		MovePlus,
		SameColorRelease,
		Bomb,
		CrossRelease,
		Slow,
	}

	public enum CurrencyType {
		Diamond,
		Coin
	}

	public class Item {
		public int addNum;
		public CurrencyType currency;
		public int itemPrice;
		public string descriptionJP;
		public string descriptionEN;

		public Item(int addNum, CurrencyType currency, int itemPrice, string descriptionJP, string descriptionEN) {
			this.addNum = addNum;
			this.currency = currency;
			this.itemPrice = itemPrice;
			this.descriptionJP = descriptionJP;
			this.descriptionEN = descriptionEN;
		}
	}

	public static Item[] itemList = {
		new Item(5, CurrencyType.Diamond, 10, "ライフを回復", "Recover lives"),
		new Item(5, CurrencyType.Diamond, 10, "ライフ2を回復", "Recover lives 2"),
		new Item(1, CurrencyType.Diamond, 10, "ステージをアンロック", "Unlock the stage"),
		new Item(1, CurrencyType.Diamond, 3, "手数を5回増やす", "5 more moves"),
		new Item(1, CurrencyType.Diamond, 5, "同じ色のブロックを全部消す", "Clears all blocks of one colour"),
		new Item(1, CurrencyType.Diamond, 3, "まわりのブロックを消す", "Clears the blocks around it"),
		new Item(1, CurrencyType.Diamond, 4, "縦と横のブロックを消す", "Clears its row and column"),
		new Item(1, CurrencyType.Diamond, 3, "時間をゆっくりにする", "Slows the time"),
	};

	public ItemType itemType;
	public MessageWindow buyWindow;

	public static int GetPriceButton(ItemType type) {
		return itemList[(int)type].itemPrice;
	}

	public static CurrencyType GetCurrencyType(ItemType type) {
		return itemList[(int)type].currency;
	}

	public static string GetDescriptionTextNonNewLine(ItemType type) {
		return MainManager.instance.GetLanguageIsJapanese() ? itemList[(int)type].descriptionJP : itemList[(int)type].descriptionEN;
	}

	public void OpenBuyWindow() {
		buyWindow.Open();
	}

	public void BuySccessItem() {
		SaveData.Data data = SaveData.instance.data;
		int num = itemList[(int)itemType].addNum;
		switch(itemType) {
		case ItemType.LifeUp: data.chancePoint += num; break;
		case ItemType.LifeUp_2: data.life_2 += num; break;
		case ItemType.StagePlayUnlock: SaveData.instance.AddPlayLockStage(SaveData.PlayUnlockType.Diamond); break;
		case ItemType.MovePlus: data.movePlus += num; break;
		case ItemType.SameColorRelease: data.rainbowPoint += num; break;
		case ItemType.Bomb: data.bombPoint += num; break;
		case ItemType.CrossRelease: data.crossPoint += num; break;
		case ItemType.Slow: data.slowPoint += num; break;
		}
		SaveData.instance.Save();
	}
}
