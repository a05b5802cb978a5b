// Stand-in for the Facebook SDK's FB and FBResult: no user is signed in until a login that a test accepts
// (Cross.FacebookManager.AcceptLogin).
using UnityEngine;

public static class FB {
	public static bool IsLoggedIn;
	public static string UserId { get { return ""; } }
}

public class FBResult {
	public Texture2D Texture;
}

public static class FBTextureExtensions {
	// A texture Facebook failed to send.
	public static bool isBogus(this Texture2D texture) { return texture == null; }
}
