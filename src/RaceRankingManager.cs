using UnityEngine;

/// <summary>
/// The race event: its id (below 0 when none runs), its windows and the player's best score in it.
/// </summary>
public class RaceRankingManager : MonoBehaviour {
	public static int EventId = -1;
	public MessageWindow eventWindow;
	public MessageWindow rankingWindow;
	public UILabel howToLabel;

	public void SetHowToLabel() {
		howToLabel.text = MainManager.Japanese(false) ? "レースでハイスコアを\nめざそう！" : "Aim for a high score\nin the race!";
	}

	// The race has no reward list to show.
	public void SetGiftLabel() {
	}

	/// <summary>
	/// Keeps the score when it beats the best of the running event.
	/// </summary>
	public static void SaveUserEventData(int score) {
		string key = "RaceEventScore" + EventId;
		if(EventId >= 0 && score > PlayerPrefs.GetInt(key, 0)) {
			PlayerPrefs.SetInt(key, score);
		}
	}
}
