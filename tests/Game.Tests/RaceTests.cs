using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RaceTests : HostTest {
	RaceModeManager mode;
	RootHumSter racer;
	RunSpeed run;
	TapPoint button;

	void Race() {
		mode = Player.Create<RaceModeManager>();
		racer = Player.Create<RootHumSter>(r => r.eatNum = 0);
		racer.hurdleobj.transform.parent = null;
		racer.hurdleobj.transform.localPosition = new Vector3(300, 0, 0);
		run = Player.Create<RunSpeed>(s => s.rootHumster = racer);
		button = run.gameObject.AddComponent<TapPoint>();
		Player.Fill(button);
		Player.Frame();
	}

	static void Press(Component target) { target.gameObject.SendMessage("OnPress", true, SendMessageOptions.RequireReceiver); }

	[Fact]
	public void TheTutorialStepsThroughItsHelpsThenTheStartDashesAndTheRunMoves() {
		Race();
		RaceTutorial tutorial = Player.Create<RaceTutorial>(t => {
			t.raceModeManager = mode;
			t.helpList = new List<GameObject> { new GameObject("help1"), new GameObject("help2") };
			t.helpList.ForEach(h => h.SetActive(false));
		});
		MyHumsterCamera view = Player.Create<MyHumsterCamera>(c => {
			SetField(c, "myHumster", racer.gameObject);
			c.cameraMaxposition = 1000;
		});
		Field<GameObject>(view, "HurdleHumster").SetActive(false);
		tutorial.HelpOpen();
		Assert.True(tutorial.firstWindow.openFlag);
		tutorial.HelpStart();
		Assert.True(tutorial.helpList[0].activeSelf);
		tutorial.NextHelp();
		Assert.True(tutorial.helpList[1].activeSelf);
		Assert.Equal(RaceModeManager.Mode.Tutorial, RaceModeManager.CurrentMode);
		tutorial.NextHelp();
		Assert.False(tutorial.helpWindow.activeSelf);
		Assert.Equal(RaceModeManager.Mode.Go, RaceModeManager.CurrentMode);

		Press(button);
		Assert.Equal(5f, run.speed);
		Press(button);
		Assert.Equal(5f, run.speed);
		Assert.Equal(95f, racer.staminaCurrent);
		Player.Run(61);
		Assert.Equal(RaceModeManager.Mode.Run, RaceModeManager.CurrentMode);
		Player.Run(10);
		Assert.True(racer.transform.localPosition.x > 0);
		Assert.Equal(racer.transform.position.x, view.transform.position.x, 3);
	}

	[Fact]
	public void APressInTheRunJumpsAtTheHurdleEatsOrDashes() {
		Race();
		mode.TutorialEnd();
		Player.Run(80);
		run.timer = 2f;
		float fill = run.speedSprite.fillAmount;
		Press(button);
		Assert.Equal(2.5f, run.speed);
		Assert.Equal("Fight!!", Field<UILabel>(button, "animationLabel").text);
		Player.Run(5);
		Assert.True(run.speedSprite.fillAmount > fill);

		racer.eat.SetActive(true);
		racer.eatNum = 10;
		Press(button);
		Assert.Equal(0, racer.eatNum);
		Player.Frame();
		Assert.False(racer.eat.activeSelf);

		racer.transform.localPosition = new Vector3(260, 0, 0);
		run.foundationspeed = 0;
		run.timer = 2f;
		Player.Frame();
		Assert.True(racer.hukidashi.openFlag);
		Press(button);
		Assert.True(racer.jumpFlag);
		Assert.False(racer.hukidashi.openFlag);
		Assert.Equal("Good!", racer.goodLabel.text);
	}
}
