/*
 * Checks two stage-select widgets, each created alone with Player.Create after boot: the
 * create-stage button, which unlocks at level 5 and swaps its life gauges, and the like label's
 * daily countdown.
 */
using UnityEngine;
using Xunit;

public class ButtonTests : HostTest {
	[Fact]
	public void TheCreateStageButtonUnlocksAtLevelFiveAndSwapsTheLifeGauges() {
		Host.Boot();
		CreateStageButton button = Player.Create<CreateStageButton>();
		button.life.transform.localPosition = new Vector3(0, 10, 0);
		button.life_2.transform.localPosition = new Vector3(0, -10, 0);
		Player.Frame();
		Assert.False(button.colider.enabled);
		Assert.True(button.lockObj.activeSelf);
		SaveData.instance.data.level = 5;
		Player.Frame();
		Assert.True(button.colider.enabled);
		Assert.True(button.finger.activeSelf);

		// Opening selectStage swaps the two gauges' heights; a Close for userStage leaves them as
		// they are, and only a Close for selectStage swaps them back.
		button.Click();
		button.Open("selectStage");
		Player.Run(20);
		Assert.False(button.finger.activeSelf);
		Assert.Equal(-10f, button.life.transform.localPosition.y);
		Assert.Equal(10f, button.life_2.transform.localPosition.y);
		button.gameObject.SendMessage("Close", "userStage", SendMessageOptions.RequireReceiver);
		Player.Run(20);
		Assert.Equal(-10f, button.life.transform.localPosition.y);
		button.gameObject.SendMessage("Close", "selectStage", SendMessageOptions.RequireReceiver);
		Player.Run(20);
		Assert.Equal(10f, button.life.transform.localPosition.y);
	}

	[Fact]
	public void TheLikeLabelCountsDownTheDaysLikes() {
		Host.Boot();
		PlayerPrefs.SetInt(MainManager.settingLanguageKey, MainManager.languageEnglish);
		GoodButtonLabel good = Player.Create<GoodButtonLabel>();
		SaveData.instance.data.cageGoodNumDaily = 1;
		Player.Frame();
		// One like used today leaves 2, so the day allows 3.
		Assert.Equal("2 more times today", good.label.text);
	}
}
