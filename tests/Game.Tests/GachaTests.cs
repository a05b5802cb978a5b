using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GachaTests : HostTest {
	static void English() {
		PlayerPrefs.SetInt(MainManager.settingLanguageKey, MainManager.languageEnglish);
	}

	// The stage select with its login bonus, run until the server's answer is read.
	static LoginBonus LoginBonusShown() {
		Host.Boot();
		English();
		SceneManager2.instance.Load("StageSelect000");
		Player.Run(2);
		LoginBonus bonus = GameObject.Find("LoginBonus").GetComponent<LoginBonus>();
		LocalServer.RunUntil(() => Field<LoginBonus.LoginBonusFlag>(bonus, "loginBonusFlag") != null);
		Player.Run(90);
		return bonus;
	}

	[Fact]
	public void ANewDaysLoginGrantsThatDaysBonusAndResetsTheDailyCountsTheSameDayGrantsNothing() {
		using var local = new LocalServer();
		LoginBonus bonus = LoginBonusShown();
		Assert.True(bonus.messageWindow.window.activeSelf);
		Assert.Equal(100, SaveData.instance.data.coinNum);
		Assert.Equal("You got Coin x100!", bonus.itemLabel.text);
		Assert.Equal("Day 1 consecutive login.", bonus.continueLabel.text);
		Assert.True(GameObject.Find("bonus_0_0").GetComponent<LoginBonusBase>().check.gameObject.activeSelf);
		Assert.Equal(101, RouletteManager.roulette_list[0].id);

		// The next day, in a row: the second cell pays and the day's counters start again.
		local.server.players.Get(Global.deviceId).lastCheck = DateTime.Today.AddDays(-1);
		SaveData.instance.data.raceDaily = SaveData.instance.data.cageGoodNumDaily = SaveData.instance.data.stageCreateDaily = 2;
		SaveData.instance.Save();
		Restart();
		bonus = LoginBonusShown();
		Assert.Equal(200, SaveData.instance.data.coinNum);
		Assert.Equal((2, 2), (SaveData.instance.data.continueLoginTotal, SaveData.instance.data.totalLoginDay));
		Assert.Equal((0, 0, 0), (SaveData.instance.data.raceDaily, SaveData.instance.data.cageGoodNumDaily, SaveData.instance.data.stageCreateDaily));
		Assert.True(GameObject.Find("bonus_1_0").GetComponent<LoginBonusBase>().check.gameObject.activeSelf);
		Assert.False(GameObject.Find("bonus_0_0").GetComponent<LoginBonusBase>().check.gameObject.activeSelf);

		// The same day again: nothing opens or pays.
		SaveData.instance.data.raceDaily = 1;
		SaveData.instance.Save();
		Restart();
		bonus = LoginBonusShown();
		Assert.False(bonus.loginBonusPanel.activeSelf);
		Assert.Equal((200, 1), (SaveData.instance.data.coinNum, SaveData.instance.data.raceDaily));
	}

	[Fact]
	public void TheCollectionShowsOwnedAndMissingItemsAndFiveKindsGiveTheFirstAnimalOnce() {
		Host.Boot();
		English();
		for(int i = 0; i < 9; i++) { SaveData.instance.collectionNumList[i * 2] = i + 1; }
		CollectionManager manager = Player.Create<CollectionManager>();
		CollectionWindow window = Player.Create<CollectionWindow>(w => w.collectionManager = manager);
		window.collectionWindow.Close();
		Player.Frame();
		window.gameObject.SendMessage("OpenCollectionWindow");
		Player.Frame();
		List<CollectionItem> items = Field<List<CollectionItem>>(window, "saveCollectionList");
		Assert.Equal(48, items.Count);
		Assert.True(items[4].numLabel.text == "3" && items[4].sprite.color == Color.white);
		Assert.True(items[5].numLabel.text == "0" && items[5].sprite.color == Color.black);
		Assert.Equal("c_2_2", items[5].sprite.spriteName);
		items[5].OpenItemMessageWindow();
		Assert.Equal("Collection 6", items[5].itemMessageWindow.titleLabel.text);

		// Five kinds: the animals button gives animal 11, once.
		Assert.True(manager.animalsButton.activeSelf && !manager.helpButton.activeSelf);
		manager.gameObject.SendMessage("OpenHamsterGetWindow");
		manager.gameObject.SendMessage("OpenHamsterGetWindow");
		Assert.Single(SaveData.instance.oRMAccess.GetDataItemList(ORMAccess.CategoryType.Cat, 11));
		Assert.True(manager.itemGetWindow.openFlag);
		Assert.Equal("chara_11_1", manager.itemGetSprite.spriteName);
		Assert.Equal("5 types collected reward!", manager.itemGetWindow.titleLabel.text);
	}
}
