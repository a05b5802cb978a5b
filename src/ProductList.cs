/// <summary>
/// Store product identifiers paired with integer costs. Each COST_ constant belongs to the
/// identifier with the same suffix, so COST_DIAMOND_5 goes with DIAMOND_5, and each diamond
/// identifier ends in the same count as its constant name. No unit for the costs is defined here,
/// and CONTINUE_TICKET's cost is declared last.
/// </summary>
public class ProductList {
	public const string UNLOCK = "com.obveza.ios.animalslife.unlock";

	public const string CONTINUE_TICKET = "com.obveza.ios.animalslife.continueticket";

	public const string DIAMOND_5 = "com.obveza.ios.animalslife.catfood5";

	public const string DIAMOND_30 = "com.obveza.ios.animalslife.catfood30";

	public const string DIAMOND_60 = "com.obveza.ios.animalslife.catfood60";

	public const string DIAMOND_150 = "com.obveza.ios.animalslife.catfood150";

	public const string DIAMOND_300 = "com.obveza.ios.animalslife.catfood300";

	public const string DIAMOND_420 = "com.obveza.ios.animalslife.catfood420";

	public const string ITEM_PACK = "com.obveza.ios.animalslife.itempack";

	public const int COST_UNLOCK = 100;

	public const int COST_DIAMOND_5 = 200;

	public const int COST_DIAMOND_30 = 600;

	public const int COST_DIAMOND_60 = 900;

	public const int COST_DIAMOND_150 = 2100;

	public const int COST_DIAMOND_300 = 3900;

	public const int COST_DIAMOND_420 = 5400;

	public const int COST_ITEM_PACK = 100;

	public const int COST_CONTINUE_TICKET = 100;
}
