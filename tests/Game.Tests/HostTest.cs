using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine and its own data folder.
public abstract class HostTest : IDisposable {
	readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected HostTest() {
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
		Player.Reset();
	}

	public void Dispose() {
		Player.Reset();
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
		if(Directory.Exists(dataDir)) { Directory.Delete(dataDir, true); }
	}
}
