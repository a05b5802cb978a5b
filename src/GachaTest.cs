/*
 * Runs the collection and dress-up gacha screens. A static roulette table, built in and replaced
 * by the server reply to LoadCollectionRoulette, is turned by CreateTarget into weighted prize
 * groups for one gacha id. TouchStart draws a group by its percentage and then a row inside it by
 * p_weight. It passes the result to GetItem, sets the ball and item visuals, and restarts the
 * animator. Update and TouchSkipObject end the animation through FinishGachaAnimation, which
 * either reopens the price window or reloads the scene and sets the static GachaWindowOpenFlag so
 * the next instance reopens it. prizeNo, pieceListNo and gachaId are the state these methods
 * share.
 */
using System.Collections.Generic;
using System;
using ObveZa.MonoBehaviour.WWW.Json;
using UnityEngine;

public class GachaTest : MonoBehaviour {
	/// <summary>
	/// TouchSkipObject also ignores skip taps until the animator's normalized time reaches this
	/// value.
	/// </summary>
	private const float GachaNextTime = 0.55f; // ガチャのアニメーションでItemが出てくる時間
	private const float GachaItemTime = 0.30f; // ガチャのアニメーションでItemが消えないている時間
	/// <summary>
	/// Sprite name used for rarity 1 and for any rarity that SetBallSprite does not map.
	/// </summary>
	private const string BallSpriteName = "gacha_4";
	private const int BallSpriteNum = 3;
	/// <summary>
	/// Fallback collection gacha price. It is used in the built-in price row and as the start value
	/// of RoulettePrice until UpdateGachaPrice finds a price row.
	/// </summary>
	private const int DefaultRoulettePrice = 300;
	/// <summary>
	/// Fallback dress-up gacha price, used in the same two places for DressRoulettePrice.
	/// </summary>
	private const int DefaultDressRoulettePrice = 15;

	[SerializeField]
	private Animator gachaAnimator;
	[SerializeField]
	private UISprite gachaItemSprite;
	[SerializeField]
	private UILabel gachaItemNum;
	[SerializeField]
	private GameObject collectionItem;
	[SerializeField]
	private UISprite collectionItemSprite;
	[SerializeField]
	private GameObject dressUpItem;
	[SerializeField]
	private MessageWindow messageWindow;
	[SerializeField]
	private UILabel collectionLabel;
	[SerializeField]
	private UILabel dressUpLabel;
	[SerializeField]
	private GameObject newLabelCollrction;
	[SerializeField]
	private GameObject newLabelDressUp;
	[SerializeField]
	private GameObject dressUpObj;
	[SerializeField]
	private GameObject collectionObj;
	public float randomPercentage = 0;	//ルーレットのパーセント
	/// <summary>
	/// Index into categoryList of the group drawn by TouchStart. Update, GetItem and
	/// FinishGachaAnimation read the same index, so it must stay valid for categoryList until the
	/// next CreateTarget.
	/// </summary>
	public int prizeNo = 0;
	/// <summary>
	/// Index into the drawn group's parallel lists (p_weight, category, itemId, itemNum, rare),
	/// chosen by TouchStart's second weighted draw.
	/// </summary>
	public int pieceListNo = 0;
	public UILabel priceLabel;
	public UILabel priceLabelDress;
	public BuyDiamondButton collectionRouletteButton;
	public BuyDiamondButton dressUpButton;
	public UILabel coinNum;
	public HamsterAnimation animalsAnimation;
	
	/// <summary>
	/// Gacha id last passed to CreateTarget. GetItem treats 1 as the collection gacha and 2 as the
	/// dress-up gacha, and FinishGachaAnimation also checks for 2.
	/// </summary>
	public int gachaId = 0;
	
	/// <summary>
	/// Rebuilt by CreateTarget for one gacha id and sorted by p_id. Each entry is one weighted
	/// prize group.
	/// </summary>
	public List<GachaTest.Category> categoryList = new List<GachaTest.Category>();
	/// <summary>
	/// Slot i shows rarity i + 1 when that rarity exists in the current gacha, and otherwise a
	/// random rarity that does.
	/// </summary>
	public List<UISprite> ballSpriteList = new List<UISprite>();
	/// <summary>
	/// Recolored with the rarity of the drawn row.
	/// </summary>
	public UISprite ballSprite;

	[Serializable]
	public class RouletteList{
		public int id			= 0;
		public int gacca_id		= 0;
		public int piece_id	= 0;
		public int piece_weight	= 0;
		public string name		= "";
		public int weight		= 0;
		public int e_cat		= 0;
		public int e_id			= 0;
		public int e_vol		= 0;
		public int rare			= 0;		//レア度
	}

	[Serializable]
	public class LoadRouletteList{
		public List<RouletteList> gacca_list = new List<RouletteList>();
	}

	[Serializable]
	public class Category{
		/// <summary>
		/// Row id of the group's first row. GetItem reports id + pieceListNo as the drawn row's id.
		/// </summary>
		public int id		= 1;
		public int r_id		= 1;
		/// <summary>
		/// piece_id of the group. It is positive once built by CreateTarget and is the key the list
		/// is sorted by.
		/// </summary>
		public int p_id = -1;
		/// <summary>
		/// When every row has piece_weight -1, the group's sum is not positive, and GetItem then
		/// uses only the group chance.
		/// </summary>
		public List<int> p_weight = new List<int>();	//ピースが出るウエイト
		public List<BuyDiamondWindow.Category> category = new List<BuyDiamondWindow.Category>();
		public List<int> itemId = new List<int>();
		public List<int> itemNum = new List<int>();
		public List<int> rare = new List<int>();	//アイテムのレア度
		/// <summary>
		/// Taken from the first row's weight only. Later rows with the same piece_id do not change
		/// it.
		/// </summary>
		public float percentage = 0;						//レアリティの確率
	}
	
	/// <summary>
	/// Built-in table used until a server reply replaces it, and what LoadCollectionRouletteFailure
	/// passes on. The gacca_id 1 rows group into piece_id 1, 2 and 3 with group weights 50, 40 and
	/// 10. Each gacca_id 2 row has its own piece_id, so each is a one-row group. The gacca_id 101
	/// to 103 rows are drawn here only if CreateTarget receives those ids.
	/// </summary>
	public static List<GachaTest.RouletteList> roulette_list = new List<GachaTest.RouletteList>{
			new GachaTest.RouletteList{id =	1	, gacca_id = 1, weight =		DefaultRoulettePrice, piece_weight =	-1	, name = "ガチャ価格", e_cat =	1, e_id =	-1	, e_vol =		-1	, rare =	-1},
			new GachaTest.RouletteList{id =	2	, gacca_id = 1, weight =		50, piece_id =	1	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =	1	, rare =	1},
			new GachaTest.RouletteList{id =	3	, gacca_id = 1, weight =		50, piece_id =	1	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =	2	, rare =	1},
			new GachaTest.RouletteList{id =	4	, gacca_id = 1, weight =		50, piece_id =	1	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =	3	, rare =	1},
			new GachaTest.RouletteList{id =	5	, gacca_id = 1, weight =		50, piece_id =	1	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =	4	, rare =	1},
			new GachaTest.RouletteList{id =	6	, gacca_id = 1, weight =		50, piece_id =	1	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =	5	, rare =	1},
			new GachaTest.RouletteList{id =	7	, gacca_id = 1, weight =		50, piece_id =	1	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =	6	, rare =	1},
			new GachaTest.RouletteList{id =	8	, gacca_id = 1, weight =		50, piece_id =	1	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =	7	, rare =	1},
			new GachaTest.RouletteList{id =	9	, gacca_id = 1, weight =		50, piece_id =	1	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =	8	, rare =	1},
			new GachaTest.RouletteList{id =	10	, gacca_id = 1, weight =		50, piece_id =	1	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =	9	, rare =	1},
			new GachaTest.RouletteList{id =	11	, gacca_id = 1, weight =		50, piece_id =	1	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =10		, rare =	1},
			new GachaTest.RouletteList{id =	12	, gacca_id = 1, weight =		50, piece_id =	1	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =11		, rare =	1},
			new GachaTest.RouletteList{id =	13	, gacca_id = 1, weight =		50, piece_id =	1	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =12		, rare =	1},
			new GachaTest.RouletteList{id =	14	, gacca_id = 1, weight =		50, piece_id =	1	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =13		, rare =	1},
			new GachaTest.RouletteList{id =	15	, gacca_id = 1, weight =		50, piece_id =	1	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =14		, rare =	1},
			new GachaTest.RouletteList{id =	16	, gacca_id = 1, weight =		50, piece_id =	1	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =15		, rare =	1},
			new GachaTest.RouletteList{id =	17	, gacca_id = 1, weight =		50, piece_id =	1	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =16		, rare =	1},
			new GachaTest.RouletteList{id =	18	, gacca_id = 1, weight =		50, piece_id =	1	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =17		, rare =	1},
			new GachaTest.RouletteList{id =	19	, gacca_id = 1, weight =		50, piece_id =	1	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =18		, rare =	1},
			new GachaTest.RouletteList{id =	20	, gacca_id = 1, weight =		50, piece_id =	1	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =19		, rare =	1},
			new GachaTest.RouletteList{id =	21	, gacca_id = 1, weight =		50, piece_id =	1	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =20		, rare =	1},
			new GachaTest.RouletteList{id =	22	, gacca_id = 1, weight =		40, piece_id =	2	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =21		, rare =	1},
			new GachaTest.RouletteList{id =	23	, gacca_id = 1, weight =		40, piece_id =	2	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =22		, rare =	1},
			new GachaTest.RouletteList{id =	24	, gacca_id = 1, weight =		40, piece_id =	2	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =23		, rare =	1},
			new GachaTest.RouletteList{id =	25	, gacca_id = 1, weight =		40, piece_id =	2	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =24		, rare =	1},
			new GachaTest.RouletteList{id =	26	, gacca_id = 1, weight =		40, piece_id =	2	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =25		, rare =	1},
			new GachaTest.RouletteList{id =	27	, gacca_id = 1, weight =		40, piece_id =	2	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =26		, rare =	1},
			new GachaTest.RouletteList{id =	28	, gacca_id = 1, weight =		40, piece_id =	2	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =27		, rare =	1},
			new GachaTest.RouletteList{id =	29	, gacca_id = 1, weight =		40, piece_id =	2	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =28		, rare =	1},
			new GachaTest.RouletteList{id =	30	, gacca_id = 1, weight =		40, piece_id =	2	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =29		, rare =	1},
			new GachaTest.RouletteList{id =	31	, gacca_id = 1, weight =		40, piece_id =	2	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =30		, rare =	1},
			new GachaTest.RouletteList{id =	32	, gacca_id = 1, weight =		40, piece_id =	2	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =31		, rare =	1},
			new GachaTest.RouletteList{id =	33	, gacca_id = 1, weight =		40, piece_id =	2	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =32		, rare =	1},
			new GachaTest.RouletteList{id =	34	, gacca_id = 1, weight =		40, piece_id =	2	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =33		, rare =	1},
			new GachaTest.RouletteList{id =	35	, gacca_id = 1, weight =		40, piece_id =	2	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =34		, rare =	1},
			new GachaTest.RouletteList{id =	36	, gacca_id = 1, weight =		40, piece_id =	2	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =35		, rare =	1},
			new GachaTest.RouletteList{id =	37	, gacca_id = 1, weight =		40, piece_id =	2	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =36		, rare =	1},
			new GachaTest.RouletteList{id =	38	, gacca_id = 1, weight =		40, piece_id =	2	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =37		, rare =	1},
			new GachaTest.RouletteList{id =	39	, gacca_id = 1, weight =		40, piece_id =	2	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =38		, rare =	1},
			new GachaTest.RouletteList{id =	40	, gacca_id = 1, weight =		40, piece_id =	2	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =39		, rare =	1},
			new GachaTest.RouletteList{id =	41	, gacca_id = 1, weight =		40, piece_id =	2	, piece_weight =	5	, name = "コレクション", e_cat =	73, e_id =40		, rare =	1},
			new GachaTest.RouletteList{id =	42	, gacca_id = 1, weight =		10, piece_id =	3	, piece_weight =	20	, name = "コレクション", e_cat =	73, e_id =41		, rare =	1},
			new GachaTest.RouletteList{id =	43	, gacca_id = 1, weight =		10, piece_id =	3	, piece_weight =	20	, name = "コレクション", e_cat =	73, e_id =42		, rare =	1},
			new GachaTest.RouletteList{id =	44	, gacca_id = 1, weight =		10, piece_id =	3	, piece_weight =	10	, name = "コレクション", e_cat =	73, e_id =43		, rare =	1},
			new GachaTest.RouletteList{id =	45	, gacca_id = 1, weight =		10, piece_id =	3	, piece_weight =	10	, name = "コレクション", e_cat =	73, e_id =44		, rare =	1},
			new GachaTest.RouletteList{id =	46	, gacca_id = 1, weight =		10, piece_id =	3	, piece_weight =	10	, name = "コレクション", e_cat =	73, e_id =45		, rare =	1},
			new GachaTest.RouletteList{id =	47	, gacca_id = 1, weight =		10, piece_id =	3	, piece_weight =	10	, name = "コレクション", e_cat =	73, e_id =46		, rare =	1},
			new GachaTest.RouletteList{id =	48	, gacca_id = 1, weight =		10, piece_id =	3	, piece_weight =	10	, name = "コレクション", e_cat =	73, e_id =47		, rare =	1},
			new GachaTest.RouletteList{id =	49	, gacca_id = 1, weight =		10, piece_id =	3	, piece_weight =	10	, name = "コレクション", e_cat =	73, e_id =48		, rare =	1},
			new GachaTest.RouletteList{id =	50	, gacca_id = 2, weight =		DefaultDressRoulettePrice, piece_weight =	-1	, name = "着せ替えガチャ値段", e_cat =	21, e_id =	-1	, e_vol =		-1	, rare =	-1},
			new GachaTest.RouletteList{id =	51	, gacca_id = 2, weight =		60, piece_id =	1	, piece_weight =	-1	, name = "頭", e_cat =	75, e_vol =		1	, rare =	3},
			new GachaTest.RouletteList{id =	52	, gacca_id = 2, weight =		60, piece_id =	2	, piece_weight =	-1	, name = "頭", e_cat =	75, e_vol =		2	, rare =	3},
			new GachaTest.RouletteList{id =	53	, gacca_id = 2, weight =		60, piece_id =	3	, piece_weight =	-1	, name = "頭", e_cat =	75, e_vol =		3	, rare =	3},
			new GachaTest.RouletteList{id =	54	, gacca_id = 2, weight =		10, piece_id =	4	, piece_weight =	-1	, name = "頭", e_cat =	75, e_vol =		4	, rare =	3},
			new GachaTest.RouletteList{id =	55	, gacca_id = 2, weight =		60, piece_id =	5	, piece_weight =	-1	, name = "頭", e_cat =	75, e_vol =		5	, rare =	3},
			new GachaTest.RouletteList{id =	56	, gacca_id = 2, weight =		30, piece_id =	6	, piece_weight =	-1	, name = "頭", e_cat =	75, e_vol =		6	, rare =	3},
			new GachaTest.RouletteList{id =	57	, gacca_id = 2, weight =		60, piece_id =	7	, piece_weight =	-1	, name = "頭", e_cat =	75, e_vol =		7	, rare =	3},
			new GachaTest.RouletteList{id =	58	, gacca_id = 2, weight =		60, piece_id =	8	, piece_weight =	-1	, name = "頭", e_cat =	75, e_vol =		8	, rare =	3},
			new GachaTest.RouletteList{id =	59	, gacca_id = 2, weight =		30, piece_id =	9	, piece_weight =	-1	, name = "頭", e_cat =	75, e_vol =		9	, rare =	3},
			new GachaTest.RouletteList{id =	60	, gacca_id = 2, weight =		30, piece_id =	10	, piece_weight =	-1	, name = "頭", e_cat =	75, e_vol =		10	, rare =	3},
			new GachaTest.RouletteList{id =	61	, gacca_id = 2, weight =		60, piece_id =	11	, piece_weight =	-1	, name = "服", e_cat =	75, e_id =	1		, e_vol =		1	, rare =	4},
			new GachaTest.RouletteList{id =	62	, gacca_id = 2, weight =		60, piece_id =	12	, piece_weight =	-1	, name = "服", e_cat =	75, e_id =	1		, e_vol =		2	, rare =	4},
			new GachaTest.RouletteList{id =	63	, gacca_id = 2, weight =		60, piece_id =	13	, piece_weight =	-1	, name = "服", e_cat =	75, e_id =	1		, e_vol =		3	, rare =	4},
			new GachaTest.RouletteList{id =	64	, gacca_id = 2, weight =		60, piece_id =	14	, piece_weight =	-1	, name = "服", e_cat =	75, e_id =	1		, e_vol =		4	, rare =	4},
			new GachaTest.RouletteList{id =	65	, gacca_id = 2, weight =		60, piece_id =	15	, piece_weight =	-1	, name = "服", e_cat =	75, e_id =	1		, e_vol =		5	, rare =	4},
			new GachaTest.RouletteList{id =	66	, gacca_id = 2, weight =		30, piece_id =	16	, piece_weight =	-1	, name = "服", e_cat =	75, e_id =	1		, e_vol =		6	, rare =	4},
			new GachaTest.RouletteList{id =	67	, gacca_id = 2, weight =		60, piece_id =	17	, piece_weight =	-1	, name = "服", e_cat =	75, e_id =	1		, e_vol =		7	, rare =	4},
			new GachaTest.RouletteList{id =	68	, gacca_id = 2, weight =		10, piece_id =	18	, piece_weight =	-1	, name = "服", e_cat =	75, e_id =	1		, e_vol =		8	, rare =	4},
			new GachaTest.RouletteList{id =	69	, gacca_id = 2, weight =		30, piece_id =	19	, piece_weight =	-1	, name = "服", e_cat =	75, e_id =	1		, e_vol =		9	, rare =	4},
			new GachaTest.RouletteList{id =	70	, gacca_id = 2, weight =		30, piece_id =	20	, piece_weight =	-1	, name = "服", e_cat =	75, e_id =	1		, e_vol =		10	, rare =	4},
			new GachaTest.RouletteList{id =	71	, gacca_id = 2, weight =		60, piece_id =	21	, piece_weight =	-1	, name = "顔", e_cat =	75, e_id =	2		, e_vol =		1	, rare =	2},
			new GachaTest.RouletteList{id =	72	, gacca_id = 2, weight =		60, piece_id =	22	, piece_weight =	-1	, name = "顔", e_cat =	75, e_id =	2		, e_vol =		2	, rare =	2},
			new GachaTest.RouletteList{id =	73	, gacca_id = 2, weight =		60, piece_id =	23	, piece_weight =	-1	, name = "顔", e_cat =	75, e_id =	2		, e_vol =		3	, rare =	2},
			new GachaTest.RouletteList{id =	74	, gacca_id = 2, weight =		60, piece_id =	24	, piece_weight =	-1	, name = "顔", e_cat =	75, e_id =	2		, e_vol =		4	, rare =	2},
			new GachaTest.RouletteList{id =	75	, gacca_id = 2, weight =		60, piece_id =	25	, piece_weight =	-1	, name = "顔", e_cat =	75, e_id =	2		, e_vol =		5	, rare =	2},
			new GachaTest.RouletteList{id =	76	, gacca_id = 2, weight =		30, piece_id =	26	, piece_weight =	-1	, name = "顔", e_cat =	75, e_id =	2		, e_vol =		6	, rare =	2},
			new GachaTest.RouletteList{id =	77	, gacca_id = 2, weight =		10, piece_id =	27	, piece_weight =	-1	, name = "顔", e_cat =	75, e_id =	2		, e_vol =		7	, rare =	2},
			new GachaTest.RouletteList{id =	78	, gacca_id = 2, weight =		60, piece_id =	28	, piece_weight =	-1	, name = "顔", e_cat =	75, e_id =	2		, e_vol =		8	, rare =	2},
			new GachaTest.RouletteList{id =	79	, gacca_id = 2, weight =		30, piece_id =	29	, piece_weight =	-1	, name = "顔", e_cat =	75, e_id =	2		, e_vol =		9	, rare =	2},
			new GachaTest.RouletteList{id =	80	, gacca_id = 2, weight =		30, piece_id =	30	, piece_weight =	-1	, name = "顔", e_cat =	75, e_id =	2		, e_vol =		10	, rare =	2},
			new GachaTest.RouletteList{id =	101	, gacca_id = 101, weight =		100	, name = "初級Wheel値段", e_cat =	1},
			new GachaTest.RouletteList{id =	102	, gacca_id = 102, weight =		300	, name = "中級Wheel値段", e_cat =	1},
			new GachaTest.RouletteList{id =	103	, gacca_id = 103, weight =		500	, name = "上級Wheel値段", e_cat =	1},
			new GachaTest.RouletteList{id =	104	, gacca_id = 101, weight =		10, piece_id =	1	, piece_weight =	-1	, name = "コイン", e_cat =	1, e_id =	-1	, e_vol =		300	, rare =	-1},
			new GachaTest.RouletteList{id =	105	, gacca_id = 101, weight =		10, piece_id =	1	, piece_weight =	-1	, name = "どんぐり", e_cat =	21, e_id =	-1	, e_vol =		3	, rare =	-1},
			new GachaTest.RouletteList{id =	106	, gacca_id = 102, weight =		10, piece_id =	1	, piece_weight =	-1	, name = "コイン", e_cat =	1, e_id =	-1	, e_vol =		500	, rare =	-1},
			new GachaTest.RouletteList{id =	107	, gacca_id = 102, weight =		10, piece_id =	1	, piece_weight =	-1	, name = "どんぐり", e_cat =	21, e_id =	-1	, e_vol =		4	, rare =	-1},
			new GachaTest.RouletteList{id =	108	, gacca_id = 103, weight =		10, piece_id =	1	, piece_weight =	-1	, name = "コイン", e_cat =	1, e_id =	-1	, e_vol =		700	, rare =	-1},
			new GachaTest.RouletteList{id =	109	, gacca_id = 103, weight =		10, piece_id =	1	, piece_weight =	-1	, name = "どんぐり", e_cat =	21, e_id =	-1	, e_vol =		5	, rare =	-1}
	};
	/// <summary>
	/// Set before a scene reload so the next instance opens the price window. Start moves it into
	/// the instance field and clears it.
	/// </summary>
	public static bool GachaWindowOpenFlag = false;
	/// <summary>
	/// Checked by Update every frame. OpenCollectionRouletteWindow clears it, so the window opens
	/// only once.
	/// </summary>
	private bool gachaWindowOpenFlag = false;
	
	/// <summary>
	/// Overwritten by UpdateGachaPrice from the gacca_id 1 price row.
	/// </summary>
	public static int RoulettePrice = DefaultRoulettePrice;
	/// <summary>
	/// Pay category from that row's e_cat. OpenCollectionRouletteWindow charges any value other
	/// than Coin as Diamond.
	/// </summary>
	public static int PayItem = (int)BuyDiamondWindow.Category.Coin;
	
	/// <summary>
	/// Overwritten by UpdateGachaPrice from the gacca_id 2 price row, together with DressPayItem.
	/// </summary>
	public static int DressRoulettePrice = DefaultDressRoulettePrice;
	public static int DressPayItem = (int)BuyDiamondWindow.Category.Diamond;

	public UISprite payItemSprite;
	public UISprite payItemSpriteDress;
	public UISprite gachaFree;

	[SerializeField]
	private CageManager cageManager;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		// Requests the table on every Start, so each scene load refreshes roulette_list
		// asynchronously. A draw made before the reply arrives uses whichever table is current.
		LoadCollectionRoulette();
		// Only one of the two gacha panels is shown, chosen by CageManager.DressUpScene.
		if(CageManager.DressUpScene){
			dressUpObj.SetActive(true);
			collectionObj.SetActive(false);
		} else {
			dressUpObj.SetActive(false);
			collectionObj.SetActive(true);
		}
		// Hidden until TouchStart plays it. FinishGachaAnimation only acts while it is active.
		gachaAnimator.gameObject.SetActive(false);
		// Consumes the static flag set before a reload, so the window opens in the first Update
		// and the flag does not carry into later scenes.
		gachaWindowOpenFlag = GachaWindowOpenFlag;
		GachaWindowOpenFlag = false;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
		if(coinNum != null){
			// Coin count is refreshed every frame, so spending or winning coins shows at once.
			coinNum.text = SaveData.instance.data.coinNum.ToString();
		}
		// normalizedTime reaches 1 once the current state has played through. FinishGachaAnimation
		// hides the animator, so this fires once per draw.
		if(gachaAnimator.GetCurrentAnimatorStateInfo (0).normalizedTime >= 1f){
			FinishGachaAnimation();
		}
		
		// While the dress preview is shown, its slots are reapplied every frame from the drawn
		// row.
		if(animalsAnimation != null && animalsAnimation.gameObject.activeInHierarchy){
			for(int i = 0; i < (int)DressUp.Type.Max; i++){
				DressUp.Type type = (DressUp.Type)i;
				// The row's itemId selects the DressUp.Type slot. For example, a row with e_id 1
				// and e_vol 3 sets slot 1 to item 3 and every other slot to 0.
				if((int)type != categoryList[prizeNo].itemId[pieceListNo]){
					animalsAnimation.ChangeDressItemNo(type, 0);
				} else {
					animalsAnimation.ChangeDressItemNo(type, categoryList[prizeNo].itemNum[pieceListNo]);
				}
			}
		}
		
		// Set when Start consumed GachaWindowOpenFlag after a reload.
		if(gachaWindowOpenFlag){
			OpenCollectionRouletteWindow();
		}
	}
	
	/// <summary>
	/// gachaNo must be an integer string, because int.Parse throws otherwise.
	/// </summary>
	private void TouchStart(string gachaNo){
		CreateTarget(int.Parse(gachaNo));
		
		//ルーレットのパーセントの合計を求める
		int total = 0;
		// Percentages are truncated to int when summed, so the draw below works in whole units.
		for(int i = 0; i < categoryList.Count; i++){
			if(categoryList[i] == null){
				continue;
			}
			
			total += (int)categoryList[i].percentage;
		}
		
		//出る値段を求める
		prizeNo = 0;
		// Draws by shrinking the range. With percentages 50, 40 and 10, the first group wins when
		// Random.Range(0, 100) is below 50. Otherwise total becomes 50 and the second group wins
		// with 40 of 50. The last group always wins, because its weight equals the remaining
		// total. If every percentage is 0, no group wins and prizeNo stays 0.
		for(int i = 0; i < categoryList.Count; i++){
			if(categoryList[i] == null){
				continue;
			}
			
			//乱数を求める
			if(categoryList[i].percentage > UnityEngine.Random.Range(0, total)) {
				prizeNo = i;
				break;
			}
			
			total -= (int)categoryList[i].percentage;
		}

		int pieceTotal = 0;
		if(categoryList == null || categoryList.Count <= prizeNo){
			return;
		}
		// The same scheme runs inside the drawn group, using p_weight.
		for(int i = 0; i <categoryList[prizeNo].p_weight.Count; i++){
			pieceTotal += categoryList[prizeNo].p_weight[i];
		}
		
		//出る値段を求める
		pieceListNo = 0;
		// In a one-row group the only index is 0, so pieceListNo is 0 whatever the draw gives.
		// Group piece_id 3 of the built-in table has weights 20, 20 and six 10s, summing to 100,
		// so its first row is picked 20% of the time.
		for(int i = 0; i <categoryList[prizeNo].p_weight.Count; i++){
			//乱数を求める
			if(categoryList[prizeNo].p_weight[i] > UnityEngine.Random.Range(0, pieceTotal)){
				pieceListNo = i;
				break;
			}
			
			pieceTotal -= categoryList[prizeNo].p_weight[i];
		}

		//暫定的にガチャを引いた場合だけレアリティの種類数だけ表示。
		List<bool> rareFlagList = new List<bool>();
		// One flag per rarity 1 to 4. Rarities outside that range are ignored below.
		for(int i = 0; i < 4; i++){
			rareFlagList.Add(false);
		}
		
		for(int i = 0; i < categoryList.Count; i++){
			if(categoryList[i] == null){
				continue;
			}
			// Groups from another gacha id are left out. After CreateTarget, every group matches.
			if(gachaId != categoryList[i].r_id){
				continue;
			}
			for(int r = 0; r < categoryList[i].rare.Count; r++){
				if(categoryList[i].rare[r] <= 0 || categoryList[i].rare[r] > rareFlagList.Count){
					continue;
				}
				rareFlagList [categoryList[i].rare [r] - 1] = true;
			}
		}
		// Rarities present in this gacha, for example 2, 3 and 4 for the built-in dress-up table.
		List<int> showNumList = new List<int> ();
		for (int i = 0; i < rareFlagList.Count; i++) {
			if(rareFlagList[i]){
				showNumList.Add(i + 1);
			}
		}

		//レアリティが無い物は除く
		for(int i = 0; i < ballSpriteList.Count; i++){
			if(ballSpriteList[i] == null){
				continue;
			}
			// Slot i shows its own rarity i + 1 if present. Otherwise, and for slots past the
			// fourth, it shows a random present rarity, so only rarities that can be drawn appear.
			if(rareFlagList.Count > i){
				if(rareFlagList[i]){
					ballSpriteList[i].spriteName = SetBallSprite(i + 1);
				} else {
					ballSpriteList[i].spriteName = SetBallSprite(showNumList[UnityEngine.Random.Range(0, showNumList.Count)]);
				}
			} else {
				ballSpriteList[i].spriteName = SetBallSprite(showNumList[UnityEngine.Random.Range(0, showNumList.Count)]);
			}
		}

		// GetItem runs here, before the animation plays, so its calls happen even if the animation
		// is skipped.
		GetItem();

		if(gachaItemSprite != null){
			// The item sprite stays invisible at the start of each draw.
			gachaItemSprite.alpha = 0;
		}

		// DressUpGacha prizes are previewed on animalsAnimation, reparented under dressUpItem with
		// unit scale and zero offset. Update then sets its dress slots each frame.
		if(categoryList[prizeNo].category[pieceListNo] == BuyDiamondWindow.Category.DressUpGacha){
			animalsAnimation.transform.parent = dressUpItem.transform;
			animalsAnimation.transform.localScale = Vector3.one;
			animalsAnimation.transform.localPosition = Vector3.zero;
			dressUpItem.SetActive(true);
			collectionItem.SetActive(false);
			animalsAnimation.gameObject.SetActive(true);
		
			animalsAnimation.ChangeMotion(CatManager.MotionType.None);
		} else {
			dressUpItem.SetActive(false);
			collectionItem.SetActive(true);
		}
		if(ballSprite != null){
			// The ball color comes from the drawn row's rarity.
			ballSprite.spriteName = SetBallSprite(categoryList[prizeNo].rare[pieceListNo]);
		}
		if(collectionItemSprite){
			BuyDiamondWindow.SetSpriteName(collectionItemSprite, categoryList[prizeNo].category[pieceListNo], categoryList[prizeNo].itemId[pieceListNo], false);
		} if(gachaItemNum){
			gachaItemNum.text = "x" + categoryList[prizeNo].itemNum[pieceListNo];
			// The count label is shown only for a positive itemNum and for prizes that are not
			// DressUpGacha.
			gachaItemNum.gameObject.SetActive(categoryList[prizeNo].itemNum[pieceListNo] > 0 && categoryList[prizeNo].category[pieceListNo] != BuyDiamondWindow.Category.DressUpGacha);
		}
		if(gachaAnimator){
			gachaAnimator.gameObject.SetActive(true);

			//アニメーションを進める
			AnimatorStateInfo animeState = gachaAnimator.GetCurrentAnimatorStateInfo ( 0 );
			// Replays the animator's current state from normalized time 0, the value Update and
			// TouchSkipObject measure.
			gachaAnimator.Play ( animeState.fullPathHash, 0, 0 );
		}
	}

	/// <summary>
	/// レアリティ別ガチャの色
	/// </summary>
	/// <returns>The ball sprite.</returns>
	/// <param name="rare">Rare.</param>
	private string SetBallSprite(int rare){
		// Maps rarities 1 to 4 to sprite names. Any other value, such as -1, falls back to
		// BallSpriteName.
		switch(rare){
		case 1 :
			return BallSpriteName;
		case 2 :
			return "gacha_4_3";
		case 3 :
			return "gacha_4_2";
		case 4 :
			return "gacha_4_1";
		}
		return BallSpriteName;
	}

	/// <summary>
	/// Loads the collection roulette.
	/// </summary>
	public static void LoadCollectionRoulette(){
		// The query holds the device_id key followed by its value.
		var query = new List<string>();
		query.Add("device_id");
		query.Add(Global.deviceId);
		// Reset before each request. Both callbacks below then pass the resulting table to
		// WheelGame.
		WheelGame.PriceFlag = false;
		JsonOperation jsonOperation = JsonManager.Create("https://lb1.gameserver.example/ForestLife_2Web/rest/user/loadGaccaList", LoadCollectionRouletteSuccess, LoadCollectionRouletteFailure, null, query.ToArray());
		// The request is asynchronous, and one of the two callbacks runs later.
		jsonOperation.Start();
	}
	
	private static void LoadCollectionRouletteSuccess(JsonOperation jo){
		LoadRouletteList loadInfo = jo.GetJson<LoadRouletteList>();
		// A missing body or list is handled like a network failure, so WheelGame still receives
		// the current table.
		if(loadInfo == null || loadInfo.gacca_list == null){
			LoadCollectionRouletteFailure(jo);
			return;
		}
	
		// An empty list leaves the built-in or previous table in place and does not call
		// WheelGame.
		if(loadInfo != null && loadInfo.gacca_list.Count > 0){
			if(roulette_list != null || roulette_list.Count > 0){
				roulette_list.Clear();
			}
			// The parsed list replaces the static table for every instance. Later CreateTarget and
			// UpdateGachaPrice calls read it.
			roulette_list = loadInfo.gacca_list;

			WheelGame.LoadGameInformarionPrizeAndPrize(roulette_list);
		}
	}

	private static void LoadCollectionRouletteFailure(JsonOperation jo){
		// Passes on whatever roulette_list already holds, which is the built-in rows on the first
		// load.
		WheelGame.LoadGameInformarionPrizeAndPrize(roulette_list);
	}

	/// <summary>
	/// Gameの設定
	/// </summary>
	private void OpenCollectionRouletteWindow(){
		//通常ガチャ
		GachaWindowOpenFlag = false;
		// Both flags are cleared first so Update does not reopen the window on the next frame.
		gachaWindowOpenFlag = false;

		// Prices are refreshed from roulette_list before being copied to the buttons.
		// UpdateGachaPrice also writes the price labels, which the ticket branches below
		// overwrite.
		UpdateGachaPrice();

		int itemNo = (int)BuyDiamondButton.ItemType.CollectionGacha;
		// Buttons are updated only when the item entry and the pay sprite both exist.
		if(BuyDiamondButton.itemList[itemNo] != null && payItemSprite != null){
			BuyDiamondButton.itemList[itemNo].itemPrice = RoulettePrice;
			BuyDiamondButton.itemList[itemNo].currency = PayItem != (int)BuyDiamondWindow.Category.Coin ? BuyDiamondButton.CurrencyType.Diamond : BuyDiamondButton.CurrencyType.Coin;
			// With tickets, the button shows the ticket sprite and count instead of the price. The
			// sprite name depends on MainManager.Japanese().
			if(SaveData.instance.data.collectionGachaTicket > 0){
				payItemSprite.spriteName = MainManager.Japanese() ? "gacha_cl_jp" : "gacha_cl";
				if(priceLabel){
					priceLabel.text = "x" + SaveData.instance.data.collectionGachaTicket;
				}
			} else {
				payItemSprite.spriteName = BuyDiamondWindow.SetSpriteName(payItemSprite, (BuyDiamondWindow.Category)PayItem, -1);
			}

			if(collectionLabel != null){
				collectionLabel.text = BuyDiamondButton.GetDescriptionText(BuyDiamondButton.ItemType.CollectionGacha);
			}
		}

		itemNo = (int)BuyDiamondButton.ItemType.DressUpGacha;
		if(BuyDiamondButton.itemList[itemNo] != null && payItemSpriteDress != null){
			// A gachaFree value of 0 marks the free draw. The price becomes 0 and the free badge
			// is shown.
			bool free = (SaveData.instance.data.gachaFree == 0);
			if(free){
				BuyDiamondButton.itemList[itemNo].itemPrice = 0;
				BuyDiamondButton.itemList[itemNo].currency = DressPayItem != (int)BuyDiamondWindow.Category.Coin ? BuyDiamondButton.CurrencyType.Diamond : BuyDiamondButton.CurrencyType.Coin;
			} else {
				BuyDiamondButton.itemList[itemNo].itemPrice = DressRoulettePrice;
				BuyDiamondButton.itemList[itemNo].currency = DressPayItem != (int)BuyDiamondWindow.Category.Coin ? BuyDiamondButton.CurrencyType.Diamond : BuyDiamondButton.CurrencyType.Coin;
			}
			if(gachaFree != null){
				gachaFree.gameObject.SetActive(free);
			}

			if(SaveData.instance.data.dressUpGachaTicket > 0){
				payItemSpriteDress.spriteName = MainManager.Japanese() ? "gacha_du_jp" : "gacha_du";
				if(priceLabelDress){
					priceLabelDress.text = "x" + SaveData.instance.data.dressUpGachaTicket;
				}
			} else {
				if(priceLabelDress != null){
					// Without tickets, the price label is hidden while the draw is free.
					priceLabelDress.gameObject.SetActive(!free);
				}
				payItemSpriteDress.spriteName = BuyDiamondWindow.SetSpriteName(payItemSpriteDress, (BuyDiamondWindow.Category)DressPayItem, -1);
			}

			if(dressUpLabel != null){
				dressUpLabel.text = BuyDiamondButton.GetDescriptionText(BuyDiamondButton.ItemType.DressUpGacha);
			}
		}

		messageWindow.Open();
	}

	private void UpdateGachaPrice(){
		bool collectionSet = false;
		bool dressSet = false;
		// Scans the price rows (piece_id 0) for gacca_id 1 and 2. If several rows exist for one
		// id, the last wins. With none, the static prices keep their defaults or earlier values.
		for(int i = 0; i < roulette_list.Count; i++){
			if(roulette_list[i] == null){
				continue;
			}
			if(roulette_list[i].piece_id == 0){
				if(roulette_list[i].gacca_id == 1){
					RoulettePrice = roulette_list[i].weight;
					PayItem = roulette_list[i].e_cat;
					if(priceLabel){
						priceLabel.text = "x" + RoulettePrice;
					}

					collectionSet = true;
				} else if(roulette_list[i].gacca_id == 2){
					DressRoulettePrice = roulette_list[i].weight;
					DressPayItem = roulette_list[i].e_cat;
					if(priceLabelDress){
						priceLabelDress.text = "x" + DressRoulettePrice;
					}

					dressSet = true;
				}
			}
		}
	}

	private void GetItem(){
		// new_flg comes from BuyDiamondWindow.GetItem. A value below 1 shows the NEW label below,
		// and the value is also passed to SendUserItemsData.
		int new_flg = BuyDiamondWindow.GetItem(categoryList[prizeNo].category[pieceListNo], categoryList[prizeNo].itemId[pieceListNo], categoryList[prizeNo].itemNum[pieceListNo]);

		//ガチャ引いた時の確立計算
		float total = 0, pieceTotal = 0;
		// Sum over all groups, the same total TouchStart's draw used.
		for (int i = 0; i < categoryList.Count; i++) {
			total += (int)categoryList [i].percentage;
		}
		for(int i = 0; i <categoryList[prizeNo].p_weight.Count; i++){
			pieceTotal += categoryList[prizeNo].p_weight[i];
		}
		// pro is the drawn row's chance in thousandths. The first row of built-in group piece_id 3
		// gives 10 / 100 * (20 / 100) * 1000 = 20.
		float pro = 0;
		// A sum that is not positive, as in one-row groups with piece_weight -1, means only the
		// group chance counts. For example, weight 60 out of a total of 1200 gives 50.
		if(pieceTotal <= 0){
			pro = categoryList [prizeNo].percentage / total * 1000;
		} else {
			// pieceTotal is a float, so p_weight / pieceTotal is a real fraction rather than an
			// integer division that would give 0.
			pro = categoryList [prizeNo].percentage / total * (categoryList[prizeNo].p_weight[pieceListNo] / pieceTotal) * 1000;
		}
		
		if(gachaId == 1){
			//コレクションガチャ
			newLabelCollrction.SetActive(new_flg < 1);
			int itemNo = (int)BuyDiamondButton.ItemType.CollectionGacha;
			// Sends the drawn row's category, id, count, new flag and pay currency. It also sends
			// the row id as group id + pieceListNo (43 for the second row of a group starting at
			// 42), then pro and the current button price.
			BuyDiamondWindow.SendUserItemsData((int)categoryList[prizeNo].category[pieceListNo], 5, categoryList[prizeNo].itemId[pieceListNo], categoryList[prizeNo].itemNum[pieceListNo], new_flg, BuyDiamondButton.itemList[itemNo].currency != BuyDiamondButton.CurrencyType.Coin ? (int)BuyDiamondWindow.Category.Diamond : (int)BuyDiamondWindow.Category.Coin, categoryList[prizeNo].id + pieceListNo, (int)pro, BuyDiamondButton.itemList[itemNo].itemPrice);
		} else if(gachaId == 2){
			//着せ替えガチャ
			newLabelDressUp.SetActive(new_flg < 1);
			int itemNo = (int)BuyDiamondButton.ItemType.DressUpGacha;
			// Same report for the dress-up gacha, with its own button's currency and price.
			BuyDiamondWindow.SendUserItemsData((int)categoryList[prizeNo].category[pieceListNo], 6, categoryList[prizeNo].itemId[pieceListNo], categoryList[prizeNo].itemNum[pieceListNo], new_flg, BuyDiamondButton.itemList[itemNo].currency != BuyDiamondButton.CurrencyType.Coin ? (int)BuyDiamondWindow.Category.Diamond : (int)BuyDiamondWindow.Category.Coin, categoryList[prizeNo].id + pieceListNo, (int)pro, BuyDiamondButton.itemList[itemNo].itemPrice);
		}
	}

	/// <summary>
	/// 当たりとランダムで外れを選んでCategoryListに格納
	/// </summary>
	/// <param name="rouletteNum">Roulette number.</param>
	public void CreateTarget(int rouletteNum){
		gachaId = rouletteNum;
		
		//当たりを格納
		if(roulette_list != null && roulette_list.Count > 0){
			
			// Groups are rebuilt from scratch for each draw, so rows filtered out below follow the
			// current save data.
			categoryList.Clear();

			Category sampleCategory = null;
			int addNo= -1;

			// Collection rows are filtered only when save data and its collection list exist.
			bool isCollectionWindow = (SaveData.instance != null && SaveData.instance.collectionNumList != null);

			for(int i = 0; i < roulette_list.Count; i++){
				if(roulette_list[i] == null){
					continue;
				}
				if(rouletteNum != roulette_list[i].gacca_id){
					//ルーレットと違う時は無視
					continue;
				}
				if(roulette_list [i].piece_id == 0) {
					//価格
					continue;
				} else if(roulette_list [i].piece_id > 0) {
					//当たり
					if (isCollectionWindow) {
						if (roulette_list [i].e_cat == (int)BuyDiamondWindow.Category.Collection) {
							// Collection rows whose e_id exceeds the number of entries in
							// collectionNumList are skipped. With 20 entries, rows with e_id 21
							// and up are left out.
							if (SaveData.instance.collectionNumList.Count < roulette_list [i].e_id) {
								//持っていないコレクションは無視
								continue;
							}
						}
					}
					// Cat rows are skipped when the user already has a tbl_user_catList row with
					// the same item_id.
					if(roulette_list [i].e_cat == (int)BuyDiamondWindow.Category.Cat){
						bool exist = false;
						for (int j = 0; j < SaveData.instance.tbl_user_catList.Count; j++) {
							if(SaveData.instance.tbl_user_catList[j] == null){
								continue;
							}
							if(SaveData.instance.tbl_user_catList[j].item_id == roulette_list [i].e_id){
								exist = true;
								break;
							}
						}
						if(exist){
							//持っている着せ替えアイテムは無視
							continue;
						}
					}
					sampleCategory = new Category ();
					addNo= -1;
					// Looks for an existing group with the same piece_id, so rows of one group
					// need not be next to each other in the table.
					for (int j = 0; j < categoryList.Count; j++) {
						if(categoryList[j] == null){
							continue;
						}
						if(roulette_list [i].piece_id == categoryList [j].p_id){
							addNo = j;
							break;
						}
					}

					// The first row of a piece_id sets the group's id, r_id, p_id and percentage.
					// Later rows only append to the parallel lists.
					if(addNo == -1){
						sampleCategory.id = roulette_list [i].id;
						sampleCategory.r_id = roulette_list [i].gacca_id;
						sampleCategory.p_id = roulette_list [i].piece_id;
						sampleCategory.p_weight.Add (roulette_list [i].piece_weight);
						sampleCategory.category.Add ((BuyDiamondWindow.Category)(roulette_list [i].e_cat));
						sampleCategory.itemId.Add (roulette_list [i].e_id);
						sampleCategory.itemNum.Add (roulette_list [i].e_vol);
						sampleCategory.percentage = roulette_list [i].weight;
						sampleCategory.rare.Add (roulette_list [i].rare);

						categoryList.Add (sampleCategory);
					} else {
						categoryList[addNo].p_weight.Add(roulette_list [i].piece_weight);
						categoryList[addNo].category.Add((BuyDiamondWindow.Category)(roulette_list [i].e_cat));
						categoryList[addNo].itemId.Add (roulette_list [i].e_id);
						categoryList[addNo].itemNum.Add (roulette_list [i].e_vol);
						categoryList[addNo].rare.Add (roulette_list [i].rare);
					}
				} 
			}
		}

		//外れを格納
		for(int i = 0; i < roulette_list.Count; i++){
			if(roulette_list[i] == null){
				continue;
			}
			if(rouletteNum != roulette_list[i].gacca_id){
				//ルーレットと違う時は無視
				continue;
			}
			// A negative piece_id row becomes its own group with p_id = -piece_id. It is skipped
			// when a group with that positive id already exists, so a prize group with the same
			// number takes precedence and repeats keep only the first row.
			if(roulette_list [i].piece_id < 0) {
					bool exist = false;
					for (int j = 0; j < categoryList.Count; j++) {
						if(categoryList[j] == null){
							continue;
						}
						if(-categoryList [j].p_id == roulette_list [i].piece_id) {
						exist = true;
						break;
					}
				}
				if(!exist){
				Category sampleCategory = new Category ();
				sampleCategory.id = roulette_list [i].id;
				sampleCategory.r_id = roulette_list [i].gacca_id;
					sampleCategory.p_id = roulette_list [i].piece_id * (-1);
				sampleCategory.p_weight.Add (roulette_list [i].piece_weight);
				sampleCategory.category.Add ((BuyDiamondWindow.Category)(roulette_list [i].e_cat));
				sampleCategory.itemId.Add (roulette_list [i].e_id);
				sampleCategory.itemNum.Add (roulette_list [i].e_vol);
				sampleCategory.percentage = roulette_list [i].weight;
				sampleCategory.rare.Add (roulette_list [i].rare);

				categoryList.Add (sampleCategory);
				}
			}  
		}
		// Sorted ascending by p_id, so prizeNo follows piece ids rather than table order. The
		// built-in collection groups piece_id 1, 2 and 3 end at indexes 0, 1 and 2.
		categoryList.Sort((cat1, cat2) => cat1.p_id - cat2.p_id);
	}
	
	private void TouchSkipObject(){
		// There is nothing to finish before a draw has built categoryList.
		if((categoryList == null || categoryList.Count <= prizeNo)){
			return;
		}
		
		if(gachaAnimator != null && gachaAnimator.gameObject.activeSelf){
			// Taps before GachaNextTime are ignored so the item shows before the skip.
			if(gachaAnimator.GetCurrentAnimatorStateInfo (0).normalizedTime < GachaNextTime){
				return;
			}
			FinishGachaAnimation();
		}
	}
	
	private void FinishGachaAnimation(){
		// The activeSelf guard makes this run once per draw, though both Update and
		// TouchSkipObject can call it.
		if(gachaAnimator != null && gachaAnimator.gameObject.activeSelf){
			gachaAnimator.gameObject.SetActive(false);
			// Category values 31 to 69 inclusive reload the current scene. GachaWindowOpenFlag
			// then makes the new instance reopen the window, while other prizes reopen it here.
			bool reload = ((int)categoryList[prizeNo].category[pieceListNo] >= 31 && (int)categoryList[prizeNo].category[pieceListNo] <= 69);
			if(reload){
				SceneManager2.instance.Load(Application.loadedLevelName);
				GachaWindowOpenFlag = true;
			} else {
				OpenCollectionRouletteWindow();
			}
			
			if(gachaItemSprite != null){
				// Resets the item sprite so the next draw starts hidden.
				gachaItemSprite.alpha = 0f;
			}
			if(gachaId == 2){
				cageManager.SetDressFinger(9, false);
			}
		}
	}

	private void TouchCage(){
		SceneManager2.instance.Load("Cage");
	}
}
