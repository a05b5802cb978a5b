/*
 * Drives the ranking scene against a local game server. Two devices send their stars through the
 * game's own upload calls, and server-side tallies fill the boards that no client code sends. Each
 * tab's button is then pressed and its rows are read back as "rank name points" strings. The
 * constructor resets every static of RankingManager so cached lists and periods from one test
 * never reach the next. Later clears the time of the last good load so the next tab fetches again.
 * Rows are only read after JsonOperation.Running falls to zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ObveZa.MonoBehaviour.WWW.Json;
using UnityEngine;
using Xunit;

public class RankingTests : HostTest {
	RankingManager ranking;

	// The rankings' statics (cached lists, periods, scores sent) as at a new start.
	public RankingTests() {
		// Only static fields are taken, public or not, because a fresh RankingManager instance
		// resets nothing shared between scenes.
		foreach(FieldInfo f in typeof(RankingManager).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
			// Constants are skipped because they can't be written. Value types get their default
			// (zero, false) through Activator.CreateInstance, and every reference field becomes
			// null.
			if(!f.IsLiteral) { f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null); }
		}
		// The loop above left this array null, so a fresh 3 by 2 array of empty lists is put back
		// before any scene runs.
		RankingManager.strokeRankList = new RankingManager.RankList[3, 2];
		WorldManager.worldMode = WorldManager.Mode.Normal;
		EventRankingManager.EventId = -1;
	}

	// Boots in English; returns this device's id.
	static string Boot() {
		Host.Boot();
		PlayerPrefs.SetInt(MainManager.settingLanguageKey, MainManager.languageEnglish);
		Player.Frame();
		return Global.deviceId;
	}

	// A player's device sends its name and stars, its star score and its cage level, as the game does.
	static void SendAs(string device, string name, params int[] stars) {
		// The device id, name and stars are set before InitUserStatus and the two uploads, so
		// those calls carry this player's values and not the previous one's.
		Global.deviceId = device;
		SaveData.instance.data.userName = name;
		SaveData.instance.data.stageStars = new List<int>(stars);
		MainManager.instance.InitUserStatus();
		RankingManager.SetScoreNewVersion();
		RankingManager.SetScoreCageLevel();
		// Waits until every request is answered, so a second SendAs can't overlap the first and
		// swap the device ids its uploads go under.
		LocalServer.RunUntil(() => JsonOperation.Running == 0);
	}

	void Show() {
		SceneManager2.instance.Load("Ranking");
		Player.Run(2);
		LocalServer.RunUntil(() => JsonOperation.Running == 0);
		ranking = GameObject.Find("RankingManager").GetComponent<RankingManager>();
	}

	// Ten minutes on: the next tab loads its list again.
	static void Later() {
		// With DateTime.MinValue as the last success, any elapsed-time check against it looks long
		// past, so the next tab reloads instead of reusing its cache.
		typeof(RankingManager).GetField("successTime", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, DateTime.MinValue);
	}

	// A tab's button pressed; the rows shown once the answer is in.
	string[] Tab(string button) {
		GameObject.Find(button).SendMessage("OnClick");
		LocalServer.RunUntil(() => JsonOperation.Running == 0);
		Player.Frame();
		// Reads the scene's private row list, so the strings match what the labels show, star
		// glyphs and suffixes included.
		return Field<List<RankingIndex>>(ranking, "indexList").Select(r => r.rank.text + " " + r.playerName.text + " " + r.point.text).ToArray();
	}

	string Message() {
		// Gives null when the message window is hidden, so Assert.Null(Message()) means no message
		// was shown.
		return Field<GameObject>(ranking, "messageWindow").activeSelf ? Field<UILabel>(ranking, "messageText").text : null;
	}

	[Fact]
	public void ScoresSentByTwoPlayersComeBackRankedInEachTab() {
		using var local = new LocalServer();
		string me = Boot();
		SendAs("friend", "Kai", 3, 3, 2);
		SendAs(me, "Mika", 3, 1);
		GameServer.Players players = local.server.players;
		GameServer.User kai = players.users["friend"], mika = players.users[me];
		// Nothing in the tree sends badges, strokes and food (the cage's part): the tallies as the server keeps them.
		players.SetScore(kai, "badge", 4, 0);
		players.SetScore(mika, "badge", 6, 0);
		players.SetScore(kai, "nadeEsa1", 40, 0);
		players.SetScore(mika, "nadeEsa1", 25, 0);
		players.SetScore(mika, "nadeEsa2", 10, 0);
		players.SetScore(kai, "nadeEsa2", 12, 0);
		// Dated 23:00 yesterday, the friend's food score falls outside today's board but inside
		// the day before's and the week's, which the three period steps below tell apart.
		players.Board("nadeEsa2").Find(s => s.user == kai).time = DateTime.Today.AddHours(-1);
		// A single good from this device's player to the friend: the good-stage board below lists
		// only the friend, with one.
		players.visits.Add(new GameServer.Visit { from = mika, to = kai, good = 1, time = DateTime.Now });
		Show();

		// Star totals traced: the friend's 3 + 3 + 2 = 8 and this player's 3 + 1 = 4, so this
		// device ranks second.
		Assert.Equal(new[] { "1th Kai ★8", "2th Mika ★4" }, Tab("SetRanking"));
		Assert.Equal("Rank : [F1571D]2", ranking.selfRankLabel.text);
		Assert.Equal("4", ranking.selfScoreLabel.text);
		// The first row's stage label counts the friend's three cleared stages.
		Assert.Equal("3 STAGE", Field<List<RankingIndex>>(ranking, "indexList")[0].stage.text);
		Tab("WorldTab");
		// Switching to the world tab and forcing a reload shows the same totals without the star
		// glyph.
		Later();
		Assert.Equal(new[] { "1th Kai 8", "2th Mika 4" }, Tab("SetRanking"));
		Tab("StarTab");
		Assert.Equal(new[] { "1th Mika ★6", "2th Kai ★4" }, Tab("SetBadgeRanking"));
		// Loading the badge board also writes this player's own tally, 6, back into the save.
		Assert.Equal(6, SaveData.instance.data.badgeNum);

		Assert.Equal(new[] { "1th Kai 40Stroke", "2th Mika 25Stroke" }, Tab("SetStrokeRanking"));
		Assert.Equal("Today : [F1571D]2", ranking.selfRankLabel.text);
		Assert.Equal("StrokeRanking", ranking.title.text);
		// Food for today holds only this player's 10. Stepping next reaches the friend's 12 from
		// yesterday, and next again is the week with both.
		Assert.Equal(new[] { "1th Mika 10Food" }, Tab("ChangeStrokeType"));
		Assert.Equal(new[] { "1th Kai 12Food" }, Tab("SetRankingNext"));
		Assert.Equal("Today", Field<UILabel>(ranking, "prevLabel").text);
		Assert.Equal("Week", Field<UILabel>(ranking, "nextLabel").text);
		Assert.Equal(new[] { "1th Kai 12Food", "2th Mika 10Food" }, Tab("SetRankingNext"));
		Assert.Equal(new[] { "1th Kai 12Food" }, Tab("SetRankingPrev"));

		// Both players hold the cage level of one, sent by SetScoreCageLevel in SendAs.
		Assert.Equal(new[] { "1th Kai ★1", "2th Mika ★1" }, Tab("SetCageLevelRanking"));
		Assert.Equal(new[] { "1th Kai ★1" }, Tab("SetCreateRanking"));
		Assert.Equal("GoodStageRanking", ranking.title.text);
		Assert.Null(Message());

		// From the event's world: the event's stars, sent with its id.
		Service.UpdateUserStatus(null, null, null, "120", "friend", "jp", "Kai", 1, 0, 20, 0, 0, 0, 5, 0, 0, "", "", "", "", false, "", 0, 0, 0);
		Service.UpdateUserStatus(null, null, null, "120", me, "jp", "Mika", 1, 0, 30, 0, 0, 0, 5, 0, 0, "", "", "", "", false, "", 0, 0, 0);
		// The event mode, its id and a cleared event stage make the ranking read the event's list.
		// Later forces the reload instead of the cached normal list.
		WorldManager.worldMode = WorldManager.Mode.Event1;
		EventRankingManager.EventId = 5;
		SaveData.instance.stageStarsData.eventStage1.Add(3);
		Later();
		Show();
		// The event statuses sent above hold 30 and 20, so this device now ranks first.
		Assert.Equal(new[] { "1th Mika ★30", "2th Kai ★20" }, Tab("SetRanking"));
		Assert.Equal("Rank : [F1571D]1", ranking.selfRankLabel.text);
	}

	[Fact]
	public void TheCageSendsItsLevelAndItsHeadersButtonShowsTheStrokeRanking() {
		using var local = new LocalServer();
		Boot();
		SaveData.instance.data.userName = "Mika";
		SceneManager2.instance.Load("Cage");
		// Loading the cage uploads its level on its own, and the wait holds until the server's
		// board has that one entry.
		LocalServer.RunUntil(() => local.server.players.Board("user3").Count == 1);
		Assert.Equal(1, local.server.players.Board("user3")[0].point);
		GameObject.Find("UI Root").GetComponent<Header>().strokeRankingButton.SendMessage("OnClick");
		ranking = GameObject.Find("RankingManager").GetComponent<RankingManager>();
		// The title is only read once the ranking's message panel has opened.
		LocalServer.RunUntil(() => ranking.messageWindowPanel.openFlag);
		Assert.Equal("StrokeRanking", ranking.title.text);
	}

	[Fact]
	public void AnEmptyAnswerLeavesNoLoadingBehind() {
		using var local = new LocalServer();
		Boot();
		WorldManager.worldMode = WorldManager.Mode.Event1;
		EventRankingManager.EventId = 5;
		Show();
		// An empty answer gives an empty list and no message, in event mode as well.
		Assert.Empty(Tab("SetStrokeRanking"));
		Assert.Null(Message());
		Assert.Empty(Tab("SetBadgeRanking"));
		ranking.messageWindowPanel.Close();

		// No one has played the event: the badge list shown before does not stand in for it.
		Tab("SetRanking");
		// With nothing for the event, SetRanking shows the network error instead of keeping the
		// badge rows. The touch filter is also hidden, so input is not left blocked.
		Assert.Equal("Network error", Message());
		Assert.False(Field<GameObject>(ranking, "touchFillter").activeSelf);
	}
}
