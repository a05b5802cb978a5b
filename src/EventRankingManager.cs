using UnityEngine;

/// <summary>
/// The running event (EventId -1 when none), its rewards, and its event and ranking windows.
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
	public UILabel howToLabel;
	public UILabel giftLabel;

	public void SetHowToLabel() {
		howToLabel.text = MainManager.Japanese(false) ? "イベントステージをクリアして\nプレゼントをもらおう！" : "Clear the event stages\nto get presents!";
	}

	/// <summary>
	/// One line a reward: the stage that gives it and how many.
	/// </summary>
	public void SetGiftLabel() {
		string text = "";
		if(eventReward != null && eventReward.EventRewardBeanList != null) {
			foreach(EventRewardBean bean in eventReward.EventRewardBeanList) {
				if(bean != null) {
					text += (MainManager.Japanese(false) ? "ステージ" + bean.ptNeededEnd + " : ×" : "Stage " + bean.ptNeededEnd + " : x") + bean.presentVolume + "\n";
				}
			}
		}
		giftLabel.text = text;
	}
}
