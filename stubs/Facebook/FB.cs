// Stand-in for the Facebook SDK's FB: no user is signed in.
using UnityEngine;

public static class FB {
	public static string UserId { get { return ""; } }
	public static bool IsLoggedIn { get { return false; } }
}

public class FBResult {
	public Texture2D Texture;
}

public static class FBTextureExtensions {
	// A texture Facebook failed to send.
	public static bool isBogus(this Texture2D texture) { return texture == null; }
}
