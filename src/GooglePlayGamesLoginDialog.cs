/*
 * Offers a Google Play Games sign-in dialog once per run, on the first instance's Start, and only
 * if the player isn't logged in and the saved PlayerPrefs flag is still 0. Any later instance
 * destroys its own object. Positive and Negative record the answer as 1 or -1, and either value
 * stops future prompts.
 */
using UnityEngine;
using Cross;
using Android = Cross.Android;

public class GooglePlayGamesLoginDialog : MonoBehaviour
{
	[SerializeField] private Android.AlertDialog.Paramater googlePlayGameLoginDialogJp;
	[SerializeField] private Android.AlertDialog.Paramater googlePlayGameLoginDialogUs;
	
	/// <summary>
	/// Static, so it is shared by all instances: the first Start clears it and later instances take
	/// the destroy path.
	/// </summary>
	private static bool init = true;
	
	private void Start() 
	{
		if(GooglePlayGamesManager.IsLoggedIn)
		{
			PlayerPrefs.SetInt("GooglePlayGamesInitialize.GooglePlayGameLoginKey", 1);
			PlayerPrefs.Save();
		}
		
		if(init)
		{
			init = false;
		
			if(!GooglePlayGamesManager.IsLoggedIn && (PlayerPrefs.GetInt("GooglePlayGamesInitialize.GooglePlayGameLoginKey", 0) == 0))
			{
				if(Utility.Japanese)
				{
					Android.AlertDialog.Show(googlePlayGameLoginDialogJp);
				}
				else
				{
					Android.AlertDialog.Show(googlePlayGameLoginDialogUs);
				}
			}
		}
		else
		{
			GameObjectCustom.Destroy(this.gameObject);
		}
	}
    
	private void Positive(string value)
	{
		Loading.On(false, false, null);
		
		// The flag is set to 1 whatever the result is, so a failed login also stops future
		// prompts.
		GooglePlayGamesManager.Login(delegate(bool result)
		{
			GooglePlayGamesInitialize.UpdateStatus();
			PlayerPrefs.SetInt("GooglePlayGamesInitialize.GooglePlayGameLoginKey", 1);
			PlayerPrefs.Save();
			Loading.Off();
		});
	}
    
	private void Neutral(string value)
	{
	}
	
	private void Negative(string value)
	{
		// Any nonzero value fails the check in Start, so the dialog never shows again.
		PlayerPrefs.SetInt("GooglePlayGamesInitialize.GooglePlayGameLoginKey", -1);
		PlayerPrefs.Save();
    }
}
