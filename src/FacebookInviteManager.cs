using UnityEngine;

/// <summary>
/// Inviting Facebook friends (minimal until the social parts come): the invitation window.
/// </summary>
public class FacebookInviteManager : MonoBehaviour {
	public MessageWindow inviteWindow;

	public void OpenFacebookInviteWindowStagePlayLock() {
		inviteWindow.Open();
	}
}
