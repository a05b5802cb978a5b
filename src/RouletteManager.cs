using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The roulette sent with the day's login bonus.
/// </summary>
public class RouletteManager : MonoBehaviour {
	// The rows of the gacha list.
	public class RouletteList : GachaTest.RouletteList {
	}

	public static bool RouletteBonusFlag;
	public static List<RouletteList> roulette_list = new List<RouletteList>();
	// The wheel shows every prize with the same percentage.
	public static bool DispPercentageEqualFlag;
}
