using UnityEngine;

/// <summary>
/// Invites Facebook friends; its window asks for hearts from them.
/// </summary>
public class FacebookInviteManager : MonoBehaviour {
	public MessageWindow inviteWindow;

	public void OpenFacebookInviteWindowHeart() {
		inviteWindow.openFlag = true;
	}
}
