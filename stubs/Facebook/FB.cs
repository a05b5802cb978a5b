// Stand-in for the Facebook SDK's FB: no user is signed in.
public static class FB {
	public static string UserId { get { return ""; } }
}
