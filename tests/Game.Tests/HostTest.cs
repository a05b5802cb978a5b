using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine and its own data folder.
public abstract class HostTest : IDisposable {
	// The device's storage; the data folder in it is laid out as on a phone.
	protected readonly string storage = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected HostTest() {
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(storage, "Android", "data", "app", "files"));
		Restart();
	}

	// As a new start of the game: the engine is empty and the statics a run sets are back to their start.
	protected static void Restart() {
		Player.Reset();
		DarkTonic.MasterAudio.MasterAudio.Played.Clear();
		AndroidBackButtonCustom.NormalRankingFlag = AndroidBackButtonCustom.EventRankingFlag = false;
		AndroidBackButtonCustom.WeeklyEventRankingFlag = AndroidBackButtonCustom.RaceRankingFlag = false;
		Cross.Android.BillingController.Paid = false;
		typeof(ORMAccess).GetField("objCreated", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		typeof(GooglePlayGamesLoginDialog).GetField("init", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
		DiamondShop.unityAdsType = DiamondShop.UnityAdsType.None;
		DiamondShop.FacebookFlag = false;
		LoginBonus.isBonus = false;
		RaceRankingManager.EventId = -1;
		// The player's own cage, not a friend's or the dress-up room, and no cage tutorial holding windows back.
		CageManager.DressUpScene = CageManager.notOpenWindow = VisitManager.VisitMode = false;
		// The outside libraries' stand-ins: no ad, signed out, no app, nothing shown or shared.
		Cross.Android.Ad.AdManager.IsLoaded = false;
		Cross.Android.Ad.AdManager.Percentages.Clear();
		FB.IsLoggedIn = Cross.FacebookManager.AcceptLogin = false;
		Cross.GooglePlayGamesManager.IsLoggedIn = Cross.GooglePlayGamesManager.AcceptLogin = false;
		Cross.Android.LineManager.IsExistApplication = Cross.Android.TwitterManager.IsExistApplication = false;
		Cross.Android.AlertDialog.Shown.Clear();
		SocialConnector.SocialConnector.Shared.Clear();
	}

	// A private serialized field, as the scene file sets it.
	protected static T Field<T>(object target, string name) {
		return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
	}

	protected static void Click(string name) {
		GameObject.Find(name).SendMessage("OnClick");
		Player.Frame();
	}

	// Presses the button of that name inside the object, as the player touches it.
	protected static void Press(GameObject parent, string name) {
		parent.GetComponentsInChildren<TouchMessage>(false).Single(t => t.name == name).gameObject.SendMessage("OnClick");
		Player.Frame();
	}

	protected static void SetField(object target, string name, object value) {
		target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}

	// The world and the player-stage flags a test leaves go back to their start for the next test.
	public void Dispose() {
		Player.Reset();
		WorldManager.worldMode = WorldManager.prevWorldMode = WorldManager.Mode.Normal;
		StageModeManager.CreateFlag = StageModeManager.TryFlag = StageModeManager.SelectFlag = false;
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
		if(Directory.Exists(storage)) { Directory.Delete(storage, true); }
	}
}
