/*
 * Plays the run mini-game scene frame by frame. StartRun loads the scene and returns its manager.
 * Retry drains the stamina to force game over and then presses the result window's retry button.
 * Hit sends OnCollisionEnter with a collision whose other object has the given name, since the
 * handlers react to that name. The tests cover the daily run count, scoring, worn items,
 * obstacles, the result upload and the scrolling background.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunGameTests : HostTest {
	static RunGameManager StartRun() {
		SceneManager2.instance.Load("RunGame");
		Player.Run(2);
		return GameObject.Find("RunGameManager").GetComponent<RunGameManager>();
	}

	// The run ends out of stamina and its result window's retry button is pressed.
	static void Retry(RunGameManager run) {
		Player.Run(100);
		// Stamina is left at 0.01, so the drain of the very next frame ends the run.
		SetField(run, "staminaCurrent", 0.01f);
		Player.Frame();
		Assert.Equal(RunGameManager.Mode.GameOver, RunGameManager.mode);
		// The hundred frames give the result window time to open before retry is pressed.
		Player.Run(100);
		GameObject.Find("RetryButton").SendMessage("OnClick");
		Player.Run(2);
	}

	static void Hit(Component target, string by) {
		// RequireReceiver makes the send throw when no component handles OnCollisionEnter, so a
		// missing handler fails the test instead of passing silently.
		target.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject(by) }, SendMessageOptions.RequireReceiver);
	}

	[Fact]
	public void TheRunGoesFromReadyToGameCountsTheScoreAndWearsItsAccessories() {
		Host.Boot();
		// Gives the player head item 2 as owned. The run below reads it as guts of 3, an eat range
		// of 3.5 and the sprite shown.
		SaveData.instance.oRMAccess.InsertDataItem(ORMAccess.CategoryType.Head, 2, 3, 0, 1, 0, 0, 0, 0, 0, 0, 0, ORMAccess.UseFlagType.Get);
		RunGameManager run = StartRun();
		// Starting a run counts one run toward today's limit.
		Assert.Equal(1, SaveData.instance.data.raceDaily);
		Assert.Equal(3f, run.charactorManager.gutsMax);
		Assert.Equal(3.5f, run.charactorManager.eatRangeCollider.radius);
		DressUp head = run.GetComponentsInChildren<DressUp>(true).Single(d => d.type == DressUp.Type.Head);
		Assert.Equal((2, true), (head.ItemNo, head.sprite.gameObject.activeSelf));
		Assert.Equal(RunGameManager.Mode.Ready, RunGameManager.mode);
		Player.Run(100);
		Assert.Equal(RunGameManager.Mode.Game, RunGameManager.mode);
		Assert.InRange(run.score, 10, 20);
		Assert.Equal("Score: " + run.score, run.scoreLabel.text);
		// Past 1300 points a reused piece shows the bird and the nut one time in three, not every time after the first.
		run.score = 1500;
		GroundBase ground = run.groundList[0];
		int birds = 0, nuts = 0;
		for(int i = 0; i < 30; i++) {
			ground.Change(false);
			birds += ground.obstacleObject2.gameObject.activeSelf ? 1 : 0;
			nuts += ground.obstacleObject3.gameObject.activeSelf ? 1 : 0;
		}
		Assert.InRange(birds, 1, 20);
		Assert.InRange(nuts, 1, 20);
	}

	[Fact]
	public void ASeedTouchedByTheEatRangeAddsTen() {
		Host.Boot();
		RunGameManager run = StartRun();
		ScoreItem seed = run.groundList[0].itemList[0];
		int score = run.score;
		Hit(seed, "EatRange");
		Player.Run(30);
		Assert.False(seed.gameObject.activeSelf);
		// The check is at least 10 more, because the run keeps scoring over the 30 frames that
		// pass after the hit.
		Assert.True(run.score >= score + 10);
	}

	[Fact]
	public void AnObstacleEndsTheRunAndTheResultKeepsTheBestAndSendsItOnce() {
		using var local = new LocalServer();
		Host.Boot();
		// Event id 3 puts the best score under the key "RaceEventScore3".
		RaceRankingManager.EventId = 3;
		RunGameManager run = StartRun();
		Player.Run(100);
		Obstacle mole = run.groundList[1].obstacleObject;
		mole.mode = Obstacle.Mode.Mole;
		Hit(mole, "HumsterRoot");
		Assert.Equal(RunGameManager.Mode.GameOver, RunGameManager.mode);
		Assert.True(run.charactorManager.giveUpAnimation.activeSelf);
		Player.Run(100);
		Assert.True(run.resultWindow.openFlag);
		Assert.Equal(run.score.ToString(), run.scoreLabelResult.text);
		Assert.True(run.newRecordLogo.activeSelf);
		Assert.Equal(run.score, PlayerPrefs.GetInt("RaceEventScore3"));
		// Waits for the upload with action category 9, then runs 60 more frames so a second upload
		// would have arrived; Single then proves it was sent once.
		LocalServer.RunUntil(() => local.server.players.actions.Any(a => a.fields["action_category"] == "9"));
		Player.Run(60);
		Assert.Equal(run.score.ToString(), local.server.players.actions.Single(a => a.fields["action_category"] == "9").fields["action_state01"]);
	}

	[Fact]
	public void TheFallColliderEndsTheRunOnTheGroundButABearDoesNotWhileTheBackgroundScrolls() {
		Host.Boot();
		RunGameManager run = StartRun();
		Transform background = GameObject.Find("MoveBackGround").transform;
		Player.Run(100);
		// A hundred frames of play move the background more than 90 units to the left.
		Assert.True(background.localPosition.x < -90f);
		Obstacle bear = run.groundList[1].obstacleObject;
		bear.mode = Obstacle.Mode.Bear;
		Hit(bear, "HumsterRoot");
		// The bear obstacle leaves the run going, unlike the mole in the test above.
		Assert.Equal(RunGameManager.Mode.Game, RunGameManager.mode);
		Hit(run.charactorManager.gameOverCollider, "Ground");
		Assert.Equal(RunGameManager.Mode.GameOver, RunGameManager.mode);
		Player.Run(10);
		// After game over the background no longer moves.
		Assert.Equal(background.localPosition.x, GameObject.Find("MoveBackGround").transform.localPosition.x);
	}

	[Fact]
	public void StaminaRunningOutEndsTheRunWhoseRetryRunsAgainUntilTheDaysLimitAndWhoseBackGoesToTheCage() {
		Host.Boot();
		// Traced: two below the limit, the first StartRun brings the count to one below, and the
		// retry to the limit itself. The second retry is refused and opens the limit window.
		SaveData.instance.data.raceDaily = DiamondShop.RaceDaily - 2;
		Retry(StartRun());
		Assert.Equal(DiamondShop.RaceDaily, SaveData.instance.data.raceDaily);
		RunGameManager run = GameObject.Find("RunGameManager").GetComponent<RunGameManager>();
		Retry(run);
		Assert.True(run.raceDaily.openFlag);
		GameObject.Find("BackButton").SendMessage("OnClick");
		Player.Run(2);
		Assert.Equal("Cage", Application.loadedLevelName);
	}

	[Fact]
	public void TheDaysRunsOutlastANewLaunchAndTheRunIsThenRefused() {
		Host.Boot();
		for(int i = 0; i < DiamondShop.RaceDaily; i++) { StartRun(); }
		// The day's count lives in the save, so it survives the relaunch, and the next run's retry
		// is refused.
		Restart();
		Host.Boot();
		Assert.Equal(DiamondShop.RaceDaily, SaveData.instance.data.raceDaily);
		RunGameManager run = StartRun();
		Retry(run);
		Assert.True(run.raceDaily.openFlag);
	}
}
