/*
 * Drives a Facebook login button and the objects that are shown or hidden with it. On enable,
 * Switch runs at once if FacebookManager is initialized. Otherwise a one-shot delegate, polled in
 * Update, waits for initialization. Clicking the button logs in and hides it, then LoginComplete
 * may grant a one-time diamond bonus before Switch updates the toggled objects and the balloon.
 * While DiamondShop.FacebookFlag is false, Update hides the toggles and the balloon every frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Cross
{
	/// <summary>
	/// facebook登録ボタンカスタム
	/// </summary>
	public class FacebookLoginButtonCustom : MonoBehaviour
	{
		[SerializeField]
		protected GameObject baloon;
		[SerializeField]
		protected BoxCollider boxCollider;

		[SerializeField]
		protected List<GameObject> toggle;

		protected Action update;

		/*
		 * 
		 * @break 2014/07/26 lib側のInitialized実行外で行うととエラーなるのでOnEnableで行う
		 * 
		 */
		protected void OnEnable()
		{
			if(FacebookManager.Initialized){
				Switch();
			}
			else{
				// The delegate sets itself to null before calling Switch, so Switch runs exactly
				// once after initialization completes.
				update = () => {
					if(FacebookManager.Initialized){
						update = null;
						Switch();
					}
				};
			}
		}
		
		protected void Update()
		{
			if(update != null){
				update();
			}

			// This check runs every frame after the delegate, so it overrides anything Switch has
			// just shown while the flag is off.
			if(!DiamondShop.FacebookFlag){
				for(int i = 0, iMax = toggle.Count; i < iMax; i++){
					if (toggle[i] == null){
						continue;
					}
					toggle[i].SetActive(false);
					boxCollider.enabled = false;
				}
				
				if(baloon != null){
					baloon.SetActive(false);
				}
			}
		}

		protected void OnClick()
		{
			if(FB.IsLoggedIn){
				gameObject.SetActive(false);
				return;
			}

			FacebookManager.Login((FBResult result) => {
				if(FB.IsLoggedIn){
					// The login callback can arrive after this component is destroyed; Unity's
					// overloaded null comparison catches that case.
					if(this != null && gameObject != null){
						gameObject.SetActive(false);
					}

					LoginComplete();
				}
			});
		}

		/// <summary>
		/// ダイアモンド配布、切り替え
		/// </summary>
		protected void LoginComplete()
		{
			// Grants 3 diamonds only on the first login and saves at once. The bonus is skipped
			// when LoadUserStatusFirst is set, and facebookFirstLogin = 1 blocks any repeat.
			if(SaveData.instance.data.facebookFirstLogin == 0 && !MainManager.instance.LoadUserStatusFirst){
				SaveData.instance.data.facebookFirstLogin = 1;
				SaveData.instance.data.diamondPoint += 3;
				SaveData.instance.Save();
			}

			Switch();
		}

		private void Switch()
		{
			if(toggle != null && toggle.Count > 0){
				// resisteredIDを入力するフィールドや使い方を入力するボタンを表示するにちゅい
				bool active = !FB.IsLoggedIn;

				// Toggles are shown only while logged out. The collider follows the same state and
				// is set once for each non-null entry.
				for(int i = 0, iMax = toggle.Count; i < iMax; i++){
					if (toggle[i] == null){
						continue;
					}
					toggle[i].SetActive(active);
					boxCollider.enabled = active;
				}
			}

			// The balloon is hidden once the bonus has been used or LoadUserStatusFirst is set.
			if(baloon != null && baloon.activeSelf){
				if(SaveData.instance.data.facebookFirstLogin != 0 || MainManager.instance.LoadUserStatusFirst){
					baloon.SetActive(false);
				}
			}
		}
	}
}
