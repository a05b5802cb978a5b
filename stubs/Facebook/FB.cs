// Stand-in for the Facebook SDK's FB and FBResult: no user is signed in until a login that a test accepts
// (Cross.FacebookManager.AcceptLogin).
public static class FB {
	public static bool IsLoggedIn;
	public static string UserId { get { return ""; } }
}

public class FBResult {
}
