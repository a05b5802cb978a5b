/*
 * On click, calls OpenFacebookInviteWindowHeart on MainManager's facebookInviteManager.
 */
using UnityEngine;

public class FacebookAppRequestButtonCustom : MonoBehaviour {
	private void OnClick(){
		MainManager.instance.facebookInviteManager.OpenFacebookInviteWindowHeart();
	}
}
