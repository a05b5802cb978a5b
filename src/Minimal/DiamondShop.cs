// Minimal DiamondShop until ../DiamondShop.cs joins the build with the shops: only the settings the
// stage select and the header read, with that file's defaults.
using System.Collections.Generic;

public class DiamondShop : UnityEngine.MonoBehaviour {
	public class TapjoyAndCAReward {
		public bool show;
	}

	public static List<TapjoyAndCAReward> TapjoyAndCARewardList = new List<TapjoyAndCAReward>() {
		new TapjoyAndCAReward(), new TapjoyAndCAReward(), new TapjoyAndCAReward(),
		new TapjoyAndCAReward(), new TapjoyAndCAReward(), new TapjoyAndCAReward()
	};

	public static bool EventButtonActive;
	public static bool WeeklyEventButtonActive;
	public static bool DifficultStageButtonActive;
	public static bool DifficultStageFree;
	public static bool VisitButtonActive;
	public static bool RaceButtonActive;
	public static bool SaleFlag;
	public static bool CoinSaleFlag;
	public static bool GachaButtonFlag = true;
	public static bool FacebookFlag;
	public static bool HeartSale;
	public static bool Heart_2Sale;
	public static bool StageSelectionButton;
	public static bool StageUnlockDiamond = true;
	public static bool StageUnlockSale;
	public static int StageUnlockDiamondNum = 10;
	public static int Heart_2Max = 5;
	public static int Heart_2Recover = 30;
	public static int FirstSaleStage = 10;
	public static int FirstSaleTimer = 86400;
	public static int ClerConditionis24hour = 25;
	public static int ClerBonus24hour = 10;

	public static void LoadProductInfo() {
	}
}
