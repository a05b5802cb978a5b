/// <summary>
/// Where the player may write to: the server's settings list turns it on and gives the address.
/// </summary>
public static class ContactManager {
	public static bool ContactFlag;
	public static string MAIL_ADRESS = "";
}
