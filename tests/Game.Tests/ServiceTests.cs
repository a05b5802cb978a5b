using System;
using ObveZa.MonoBehaviour.WWW.Json;
using Xunit;

public class ServiceTests : HostTest {
	// Answer shapes: DeviceChangeCode's ChangeCode and IsComplete, and the user status answer.
	public class Saved { public bool isSucceeded; public int user_id; }
	public class ChangeCode { public string newDeviceChangeCode; public string expirationDatetime; public bool eof; }
	public class IsComplete { public bool isComplete; public int errorCode; public bool eof; }

	static readonly Action<JsonOperation> fail = jo => Assert.Fail("the request failed");

	// Starts a call with its success callback and runs frames until that callback ran.
	static T Answer<T>(Func<Action<JsonOperation>, JsonOperation> call) {
		JsonOperation got = null;
		call(jo => got = jo);
		LocalServer.RunUntil(() => got != null);
		return got.GetJson<T>();
	}

	static Saved SaveStatus(string device, string name) {
		return Answer<Saved>(ok => Service.UpdateUserStatus(ok, fail, null, "120", device, "jp", name,
			5, 125.9, 0, 12, 3, 40, 0, 100, 2000, "", "", "", "", true, "hello", 3, 2, 0));
	}

	[Fact]
	public void UpdateUserStatusIsKeptByTheServer() {
		using var local = new LocalServer();
		Saved saved = SaveStatus("device-a", "Mika");
		GameServer.User user = local.server.players.users["device-a"];
		Assert.True(saved.isSucceeded);
		Assert.Equal(user.id, saved.user_id);
		Assert.Equal("Mika", user.name);
		Assert.Equal("125", user.status["user_state02"]);
		Assert.Equal("3", user.status["icon_id"]);
		Assert.Equal("2", user.status["user_level"]);
	}

	[Fact]
	public void ChangeCodeMovesTheUserToTheNewDevice() {
		using var local = new LocalServer();
		Saved saved = SaveStatus("old-device", "Mika");
		ChangeCode code = Answer<ChangeCode>(ok => Service.DeviceLoadChangeCode(ok, fail, null, "old-device"));
		Assert.Matches("^[0-9]{9}$", code.newDeviceChangeCode);
		Assert.False(string.IsNullOrEmpty(code.expirationDatetime));
		IsComplete done = Answer<IsComplete>(ok => Service.DeviceExecuteDeviceChange(ok, fail, null, "new-device", saved.user_id.ToString(), code.newDeviceChangeCode));
		Assert.True(done.isComplete);
		Assert.Equal(0, done.errorCode);
		Assert.Equal("Mika", local.server.players.users["new-device"].name);
		Assert.False(local.server.players.users.ContainsKey("old-device"));
	}

	[Fact]
	public void AnUnknownChangeCodeIsInvalid() {
		using var local = new LocalServer();
		Saved saved = SaveStatus("old-device", "Mika");
		IsComplete done = Answer<IsComplete>(ok => Service.DeviceExecuteDeviceChange(ok, fail, null, "new-device", saved.user_id.ToString(), "000000000"));
		Assert.False(done.isComplete);
		Assert.Equal(1, done.errorCode);
		Assert.Equal("Mika", local.server.players.users["old-device"].name);
	}

	[Fact]
	public void WithoutAServerTheFailureCallbackRuns() {
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
		bool failed = false, succeeded = false, finished = false;
		Service.DeviceLoadChangeCode(jo => succeeded = true, jo => failed = true, jo => finished = true, "device-a");
		LocalServer.RunUntil(() => finished);
		Assert.True(failed);
		Assert.False(succeeded);
	}
}
