/*
 * On click, posts a message through TwitterManager when twitterOnly is set, or through LineManager
 * otherwise. On the success callback it forwards a message to a configured target object.
 */
using UnityEngine;
using System.Collections.Generic;
using Cross.Android;

public class NormalTweetButton : MonoBehaviour
{

	public UILabel textLabel;
	public UIInput input;
	public string text;

	public MessageWindow errorWindow;
	public UILabel errorLabel;

	public GameObject target;
	public string methodName;

	public bool InputFlag = true;

	public bool twitterOnly;

	public List<UISprite> socialIconList = new List<UISprite> ();

	// Use this for initialization
	void Start ()
	{
		if (InputFlag) {
			input.value = text;
			textLabel.text = text;
		}
	}




	protected void OnClick ()
	{
		if (!Application.isPlaying) {
			return;
		}

		// && binds tighter than ||, so the error shows only when the selected app is missing.
		if (twitterOnly && !TwitterManager.IsExistApplication || !twitterOnly && !LineManager.IsExistApplication) {
			errorLabel.text = !MainManager.instance.GetLanguageIsJapanese (false) ? "Not installed!" : "インストールしてないよ！";
			errorWindow.openFlag = true;
		} else {
			if (twitterOnly) {
				// With InputFlag the label's text, which Start filled from text, is sent;
				// otherwise the fixed text is sent.
				if (InputFlag) {
					// The string names the TweetSuccses method below; renaming either one breaks
					// the callback.
					TwitterManager.Tweet (textLabel.text, gameObject, "TweetSuccses");
				} else {
					TwitterManager.Tweet (text, gameObject, "TweetSuccses");
				}
			} else if (InputFlag) {
				LineManager.SendMessage (textLabel.text, gameObject, "TweetSuccses");
			} else {
				LineManager.SendMessage (text, gameObject, "TweetSuccses");
			}
		}
	}

	void TweetSuccses ()
	{
		if (target != null && methodName != string.Empty) {
			target.SendMessage (methodName);
		}
	}
	



}
