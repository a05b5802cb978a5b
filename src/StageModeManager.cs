using UnityEngine;

/// <summary>
/// How the next stage is played: a player stage (created, tried or picked), an event, and the treasure
/// its first clear gives.
/// </summary>
public class StageModeManager : MonoBehaviour {
	public class StageTreasureItem {
		public BuyDiamondWindow.Category category;
		public int id;
		public int num;

		public StageTreasureItem(BuyDiamondWindow.Category category, int id, int num) {
			this.category = category;
			this.id = id;
			this.num = num;
		}
	}

	public static bool CreateFlag;
	public static bool TryFlag;
	public static bool SelectFlag;
	public static bool WeeklyEvent;
	public static bool AccumulationEventFlag;
	public static string ProducerName;
	public static string Psid;
	public static StageTreasureItem stageTreasureItem;
}
