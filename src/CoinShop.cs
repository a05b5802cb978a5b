/*
 * Builds the coin shop rows at start from the static coinInfoList, cloning one row per pack. It
 * also trades Nuts (diamondPoint) for coins. Each row gets its pack data and a reference back to
 * this shop. BuyCoin takes the price only when the balance covers it. Otherwise it sets
 * BuyCheckWindow to Diamond and opens its message, so that window's button leads to the diamond
 * shop.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinShop : MonoBehaviour {
	public DiamondShopItem CoinShopItemBase;
	/// <summary>
	/// In each pack, num is the coin amount and valueJP is the price in Nuts; for example, 10500
	/// coins cost 120. Only the first entry passes index; the rest use DiamondInfo's default.
	/// </summary>
	public static List<DiamondShop.DiamondInfo> coinInfoList = new List<DiamondShop.DiamondInfo> () {
		new DiamondShop.DiamondInfo(index:0, num: 1000, valueJP:12, itemSpriteName: "coin"),
		new DiamondShop.DiamondInfo(num: 5000, valueJP:60, itemSpriteName: "coin"),
		new DiamondShop.DiamondInfo(num: 10500, valueJP:120, itemSpriteName: "coin", descriptionJP: "+5%", descriptionEN: "+5%"),
		new DiamondShop.DiamondInfo(num: 33000, valueJP:360, itemSpriteName: "coin", descriptionJP: "+10%", descriptionEN: "+10%"),
		new DiamondShop.DiamondInfo(num: 60000, valueJP:600, itemSpriteName: "coin", descriptionJP: "+20%", descriptionEN: "+20%"),
	};

	public MessageWindow buySuccessWindow;
	public MessageWindow diamondShopWindow;
	[SerializeField]
	private BuyCheckWindow buyCheckWindow;

	/// <summary>
	/// Vertical step between rows. Row i sits at the template's y plus -90*i, so the third row (i =
	/// 2) is 180 below the template.
	/// </summary>
	private const float DistanceY = -90.0f;
	private Vector3 pos;

	public GameObject tapJoyObject;

	#region メソッド

	private void Start () {
		DiamondShopItem item = null;
		Vector3 itemPos = Vector3.zero;

		// The template is made active before cloning so the clones start active. It is hidden
		// again once all rows exist.
		this.CoinShopItemBase.gameObject.SetActive (true);

		for (int i = 0, max = CoinShop.coinInfoList.Count; i < max; i++) {
			// A null entry is skipped, but i still advances, so it leaves an empty slot in the
			// layout and in the row names.
			if(CoinShop.coinInfoList [i] == null) {
				continue;
			}

			item = UnityEngine.Object.Instantiate (this.CoinShopItemBase);
			// Clones share the template's parent and copy its scale and rotation so they line up
			// with it.
			item.transform.parent = (this.CoinShopItemBase.transform.parent);
			item.transform.localScale = this.CoinShopItemBase.transform.localScale;
			item.transform.localEulerAngles = this.CoinShopItemBase.transform.localEulerAngles;

			this.pos = this.CoinShopItemBase.transform.localPosition;
			this.pos.y += DistanceY * i;
			item.transform.localPosition = this.pos;
			itemPos = this.pos;
			item.name = "CoinShopItem_" + (i + 1);

			item.index = CoinShop.coinInfoList [i].index;
			item.itemSprite.spriteName = CoinShop.coinInfoList [i].itemSpriteName;
			//sale
			item.saleSprite.gameObject.SetActive (CoinShop.coinInfoList [i].saleFlag);
			item.addNumLabel.text = "x" + CoinShop.coinInfoList [i].num;
			item.velueLabel.text = CoinShop.coinInfoList [i].valueJP.ToString ();
			// The description language follows Global.country, not MainManager. The label is
			// hidden when its text is empty, as for the first two packs.
			item.descriptionLabel.text = (Global.country == "JP") ? CoinShop.coinInfoList [i].descriptionJP : CoinShop.coinInfoList [i].descriptionEN;
			item.descriptionLabel.gameObject.SetActive (!string.IsNullOrEmpty (item.descriptionLabel.text));
			item.diamondInfo = CoinShop.coinInfoList [i];
			item.coinShop = this;
		}
		this.CoinShopItemBase.gameObject.SetActive (false);

		// Shows the reward object only if the CoinShop entry of DiamondShop.TapjoyAndCARewardList
		// is marked to show.
		this.tapJoyObject.SetActive((DiamondShop.TapjoyAndCARewardList[(int)DiamondShop.TapjoyPlace.CoinShop]).show);
	}

	public void BuyCoin (DiamondShop.DiamondInfo diamondInfo) {
		this.buySuccessWindow.text = (MainManager.Japanese ()) ? "どんぐりと交換しました！" : "Success!";
		// An equal balance is enough. For example, 12 Nuts buys the 12-Nut pack and leaves 0.
		if (SaveData.instance.data.diamondPoint >= diamondInfo.valueJP) {
			SaveData.instance.data.diamondPoint -= diamondInfo.valueJP;
			SaveData.instance.data.coinNum += diamondInfo.num;
			this.buySuccessWindow.openFlag = true;
			// The before and after values are rebuilt from the new totals. For example, with 200
			// Nuts and 0 coins, buying 1000 coins for 12 reports coins 0 to 1000 and Nuts 200 to
			// 188.
			BuyDiamondWindow.SendUserItemsData(1, 0, 0, diamondInfo.num, SaveData.instance.data.coinNum - diamondInfo.num, SaveData.instance.data.coinNum, diamondInfo.valueJP, (SaveData.instance.data.diamondPoint + diamondInfo.valueJP), SaveData.instance.data.diamondPoint);
		} else if(this.buyCheckWindow != null) {
			this.buyCheckWindow.SetCurrencyType(BuyDiamondButton.CurrencyType.Diamond);
			buyCheckWindow.messageWindow.openFlag = true;
		}
	}

	#endregion
}
