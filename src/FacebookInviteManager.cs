using UnityEngine;

/// <summary>
/// Invites Facebook friends; its window asks them for hearts, or to open a locked stage.
/// </summary>
public class FacebookInviteManager : MonoBehaviour {
	public MessageWindow inviteWindow;

	public void OpenFacebookInviteWindowHeart() {
		inviteWindow.Open();
	}

	public void OpenFacebookInviteWindowStagePlayLock() {
		inviteWindow.Open();
	}
}
