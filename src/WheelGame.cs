using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The roulette game, its wheels the gacha list's rows of gacca_id over 100: a price (piece_id 0)
/// and the prizes of each.
/// </summary>
public class WheelGame : MonoBehaviour {
	// The wheels' prices and prizes are loaded.
	public static bool PriceFlag;
	static List<GachaTest.RouletteList> wheelList = new List<GachaTest.RouletteList>();

	public static void LoadGameInformarionPrizeAndPrize(List<GachaTest.RouletteList> list) {
		wheelList = list.FindAll(row => row != null && row.gacca_id > 100);
		PriceFlag = true;
	}
}
