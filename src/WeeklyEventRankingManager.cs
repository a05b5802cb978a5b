using UnityEngine;

/// <summary>
/// The running weekly event (EventId -1 when none) and its event and ranking windows.
/// </summary>
public class WeeklyEventRankingManager : MonoBehaviour {
	public static int EventId = -1;

	public MessageWindow eventWindow;
	public MessageWindow rankingWindow;
	public UILabel howToLabel;

	public void SetHowToLabel() {
		howToLabel.text = MainManager.Japanese(false) ? "今週のイベントステージで\n★を集めよう！" : "Collect stars in\nthis week's event stages!";
	}

	// The weekly event has no reward list to show.
	public void SetGiftLabel() {
	}
}
