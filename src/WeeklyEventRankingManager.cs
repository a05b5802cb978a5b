using UnityEngine;

/// <summary>
/// An event's ranking (minimal until the rankings come): the running event, -1 for none, and its
/// windows.
/// </summary>
public class WeeklyEventRankingManager : MonoBehaviour {
	public static int EventId = -1;

	public MessageWindow eventWindow;
	public MessageWindow rankingWindow;

	public void SetHowToLabel() {
	}

	public void SetGiftLabel() {
	}
}
