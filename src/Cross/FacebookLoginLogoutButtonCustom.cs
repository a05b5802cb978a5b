/*
 * Keeps a list of components enabled or disabled to match the Facebook login state, checked every
 * frame, and logs in or out when clicked; everything does nothing while DiamondShop.FacebookFlag
 * is off.
 */
using UnityEngine;
using System.Collections.Generic;
using Cross;

namespace Cross {
	public class FacebookLoginLogoutButtonCustom : MonoBehaviour {
		
		[SerializeField]
		protected List<MonoBehaviour> target = new List<MonoBehaviour>();
		[SerializeField]
		protected bool @switch = true;//ログアウト時にtargetを表示

		// Update is called once per frame
		protected void Update() {
			if(!DiamondShop.FacebookFlag) {
				return;
			}
			Refresh();
		}
		public void Refresh() {
			if(!DiamondShop.FacebookFlag) {
				return;
			}
			var change = FB.IsLoggedIn;
			// With @switch true, targets are enabled while logged out; with it false, they are
			// enabled while logged in.
			if(@switch) {
				change = !change;
			}
			for(int i = 0, max = target.Count;i < max;i++) {
				// Null entries are skipped, and enabled is only written when it differs from the
				// wanted state.
				if(target[i] == null || change == target[i].enabled) {
					continue;
				}
				target[i].enabled = change;
			}
		}

		protected void OnClick() {
			if(!DiamondShop.FacebookFlag) {
				return;
			}
			if(FB.IsLoggedIn) {
				FacebookManager.Logout();
			}
			else {
				FacebookManager.Login();
			}
		}
	}
}
