using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine and its own data folder.
public abstract class HostTest : IDisposable {
	readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected HostTest() {
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
		Restart();
	}

	// As a new start of the game: the engine is empty and the statics a run sets are back to their start.
	protected static void Restart() {
		Player.Reset();
		DarkTonic.MasterAudio.MasterAudio.Played.Clear();
		Cross.Android.BillingController.Paid = false;
		typeof(ORMAccess).GetField("objCreated", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
	}

	// Sets or reads a private serialized field, as the scene file would hold it.
	protected static void SetField(object target, string field, object value) {
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}
	protected static T Field<T>(object target, string field) {
		return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
	}

	public void Dispose() {
		Player.Reset();
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
		if(Directory.Exists(dataDir)) { Directory.Delete(dataDir, true); }
	}
}
