/*
 * Calls Service.UpdateUserStatus against the local server and checks which of the sent fields the
 * server keeps. Answer turns the callback API into a return value by running frames until the
 * success callback fires, then reads the answer as JSON.
 */
using System;
using ObveZa.MonoBehaviour.WWW.Json;
using Xunit;

public class ServiceTests : HostTest {
	// The user status answer.
	public class Saved { public bool isSucceeded; public int user_id; }

	/// <summary>
	/// Passed as the failure callback, so a failed request ends the test at once instead of waiting
	/// forever.
	/// </summary>
	static readonly Action<JsonOperation> fail = jo => Assert.Fail("the request failed");

	// Starts a call with its success callback and runs frames until that callback ran.
	static T Answer<T>(Func<Action<JsonOperation>, JsonOperation> call) {
		JsonOperation got = null;
		call(jo => got = jo);
		LocalServer.RunUntil(() => got != null);
		// GetJson maps the answer's JSON onto T, here the Saved fields.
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
		// The 125.9 sent is kept as "125", and icon id and level land in their own status fields.
		Assert.Equal("125", user.status["user_state02"]);
		Assert.Equal("3", user.status["icon_id"]);
		Assert.Equal("2", user.status["user_level"]);
	}
}
