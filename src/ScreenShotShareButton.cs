using UnityEngine;

/// <summary>
/// Shares the screenshot that ScreenShotButton took, with its text, through the device's share sheet.
/// </summary>
public class ScreenShotShareButton : MonoBehaviour {
	public string url = string.Empty;
	public string textureUrl = string.Empty;
	public string text = string.Empty;

	void OnClick() {
		SocialConnector.SocialConnector.Share(text, url, textureUrl);
	}
}
