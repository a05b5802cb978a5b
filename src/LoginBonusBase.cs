using UnityEngine;

/// <summary>
/// A day's cell of the login bonus: the filter covers a day past, the check marks today; the icon
/// breathes (BreathMove) on today's cell only.
/// </summary>
public class LoginBonusBase : MonoBehaviour {
	public UISprite filter;
	public UISprite check;
	public UISprite icon;
	public UISprite frame;
	public UILabel desLabel;
}
