/*
 * Drives the diamond (nut) shop, the coin shop, the VIP window and the product settings list, all
 * from data the local server serves. English sets both language keys so labels compare as English
 * text. StageSelect boots and returns the header that opens the shops. Find gives default(T) when
 * no object has the name, so absent shop rows can be asserted null.
 */
using System.Collections;
using LitJson;
using UnityEngine;
using Xunit;

public class ShopTests : HostTest {
	static void English() {
		PlayerPrefs.SetInt(MainManager.settingLanguageKey, MainManager.languageEnglish);
		PlayerPrefs.SetInt(MainManager.settingButtonLanguageKey, MainManager.languageEnglish);
	}

	// Boots in English and shows the stage select, whose header holds the shops.
	static Header StageSelect() {
		Host.Boot();
		English();
		SceneManager2.instance.Load("StageSelect000");
		Player.Run(3);
		return Find<Header>("UI Root");
	}

	static T Find<T>(string name) {
		GameObject go = GameObject.Find(name);
		// Gives default(T), null here, instead of throwing when the object doesn't exist.
		return go == null ? default(T) : go.GetComponent<T>();
	}

	[Fact]
	public void TheDiamondShopListsTheServersPacksAndOnlyAPaidPurchaseAddsDiamonds() {
		using var local = new LocalServer();
		JsonData products = local.server.data["productInfo"]["productList"];
		((IList)products).RemoveAt(4);
		((IList)products).RemoveAt(3);
		products[1]["volume"] = 55;
		Header header = StageSelect();
		// The shop is only opened once the three packs have loaded, so it builds its rows from the
		// trimmed list.
		LocalServer.RunUntil(() => DiamondShop.diamondInfoList.Count == 3);
		header.shopButton.SendMessage("OnClick");
		Player.Frame();
		DiamondShopItem pack = Find<DiamondShopItem>("DiamondShopItem_2");
		Assert.Equal("x55", pack.addNumLabel.text);
		Assert.Equal(Cross.Android.BillingProductId.diamond2, pack.billingControllerCustom.BillingProductId);
		Assert.NotNull(Find<DiamondShopItem>("DiamondShopItem_3"));
		// Only three rows are built, matching the three packs.
		Assert.Null(Find<DiamondShopItem>("DiamondShopItem_4"));

		pack.billingControllerCustom.gameObject.SendMessage("OnClick");
		// Without payment the click adds nothing. Once Paid is true, the same click adds 55 nuts
		// and counts them as bought.
		Assert.Equal(0, SaveData.instance.data.diamondPoint);
		Cross.Android.BillingController.Paid = true;
		pack.billingControllerCustom.gameObject.SendMessage("OnClick");
		Assert.Equal(55, SaveData.instance.data.diamondPoint);
		Assert.Equal(55, SaveData.instance.data.buyNutsNum);
		// The purchase is reported as one action, and the VIP window then shows the next tier.
		LocalServer.RunUntil(() => local.server.players.actions.Count == 1);
		Player.Frame();
		Assert.Equal("VIP2", Find<VipWindow>("VipWindow").nextvipLabel.text);
	}

	[Fact]
	public void TheSettingsListSetsFlagsAndPricesAndMalformedValuesAreLeftOut() {
		using var local = new LocalServer();
		// Each entry is read by its id. The asserts trace how id 136's "2_50&x_1" gives mix times
		// (2, 50) for index 0 and (0, 0) for the unreadable second part. Id 140's two bonus parts
		// leave only the readable one, with 50 items.
		local.server.data["productInfo"]["othersList"] = JsonMapper.ToObject(@"[
			{""id"": 111, ""volume"": 1},
			{""id"": 122, ""descriptionJp"": ""help@example.com""},
			{""id"": 134, ""volume"": 40, ""priceJp"": 600, ""price"": ""1"", ""descriptionJp"": ""x""},
			{""id"": 136, ""priceJp"": 0, ""price"": ""1.5"", ""descriptionJp"": ""2_50&x_1""},
			{""id"": 140, ""descriptionJp"": ""0_50_a_b&1_x_c_d""},
			{""id"": 143, ""volume"": 15, ""priceJp"": 1, ""deleteFlg"": 2}]");
		Host.Boot();
		Player.Frame();
		DiamondShop.LoadProductInfo();
		// HeartPrice of 15 comes from the last entry, so once it is set the whole list has been
		// applied.
		LocalServer.RunUntil(() => DiamondShop.HeartPrice == 15);

		Assert.True(DiamondShop.DifficultStageButtonActive && DiamondShop.DifficultStageFree);
		Assert.True(ContactManager.ContactFlag);
		Assert.Equal("help@example.com", ContactManager.MAIL_ADRESS);
		Assert.Equal(40, DiamondShop.FreeStagePrice);
		Assert.Equal(600, DiamondShop.FreeStageTime);
		Assert.False(DiamondShop.FreeStagePriceTypeDiamond);
		Assert.True(DiamondShop.FreeStage);
		Assert.Equal(1.5f, DiamondShop.MixTimeMagni);
		DiamondShop.GetMixTime(0, out int time, out int magni);
		Assert.Equal((2, 50), (time, magni));
		DiamondShop.GetMixTime(1, out time, out magni);
		Assert.Equal((0, 0), (time, magni));
		DiamondShop.SetLoginBonusList();
		Assert.Single(DiamondShop.LoginBonusItemList);
		Assert.True(DiamondShop.LoginBonusItemList[0].diamond);
		Assert.Equal(50, DiamondShop.LoginBonusItemList[0].itemNum);
		Assert.True(DiamondShop.HeartSale);
		Assert.Equal(15, BuyDiamondButton.GetPriceButton(BuyDiamondButton.ItemType.LifeUp));
		Assert.Equal(BuyDiamondButton.CurrencyType.Coin, BuyDiamondButton.GetCurrencyType(BuyDiamondButton.ItemType.LifeUp));
	}

	[Fact]
	public void TheCoinShopExchangesDiamondsForCoinsTwiceAndRefusesWithoutEnough() {
		Header header = StageSelect();
		header.coinButton.SendMessage("OnClick");
		Player.Frame();
		CoinShop shop = Find<CoinShop>("CoinShop");
		// Two exchanges of the first row spend all 24 nuts and bring the coins to 2000. The third
		// is refused, coins stay at 2000, and the shortage notice opens.
		SaveData.instance.data.diamondPoint = 24;
		DiamondShopItem row = Find<DiamondShopItem>("CoinShopItem_1");
		row.gameObject.SendMessage("OnClick");
		row.gameObject.SendMessage("OnClick");
		Assert.Equal(0, SaveData.instance.data.diamondPoint);
		Assert.Equal(2000, SaveData.instance.data.coinNum);
		Assert.True(shop.buySuccessWindow.openFlag);

		row.gameObject.SendMessage("OnClick");
		Assert.Equal(2000, SaveData.instance.data.coinNum);
		BuyCheckWindow check = Field<BuyCheckWindow>(shop, "buyCheckWindow");
		Assert.True(check.messageWindow.openFlag);
		Assert.Equal("You don't have enough Nuts.", Field<UILabel>(check, "label").text);
	}

	[Fact]
	public void TheVipWindowShowsTheNextTierFromTheDiamondsBought() {
		Host.Boot();
		English();
		VipWindow vip = Player.Create<VipWindow>();
		// Traced: 40 nuts bought is tier 1, with 60 more to reach VIP2, so VIP2 starts at 100. At
		// 200 the tier is 3 and nothing is left to the next.
		SaveData.instance.data.buyNutsNum = 40;
		Player.Frame();
		Assert.Equal(("1", "VIP2", "60"), (vip.vipLevelLabel.text, vip.nextvipLabel.text, vip.lastNutuLevelLabel.text));
		SaveData.instance.data.buyNutsNum = 200;
		Player.Frame();
		Assert.Equal(("3", "VIP3", "0"), (vip.vipLevelLabel.text, vip.nextvipLabel.text, vip.lastNutuLevelLabel.text));
	}
}
