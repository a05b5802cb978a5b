using UnityEngine;

/// <summary>
/// An event's ranking (minimal until the rankings come): the running event, -1 for none, and its
/// windows.
/// </summary>
public class EventRankingManager : MonoBehaviour {
	public class EventRewardBean {
		public int ptNeededEnd;
		public int presentCatId;
		public int presentId;
		public int presentVolume;
	}

	public class EventReward {
		public EventRewardBean[] EventRewardBeanList;
	}

	public static EventReward eventReward;

	public static int EventId = -1;

	public MessageWindow eventWindow;
	public MessageWindow rankingWindow;

	public void SetHowToLabel() {
	}

	public void SetGiftLabel() {
	}
}
