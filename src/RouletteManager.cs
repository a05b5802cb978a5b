using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The roulette sent with the day's login bonus.
/// </summary>
public class RouletteManager : MonoBehaviour {
	[Serializable]
	public class RouletteList {
		public int id;
		public int gacca_id;
		public int piece_id;
		public int piece_weight;
		public string name = "";
		public int weight;
		public int e_cat;
		public int e_id;
		public int e_vol;
		public int rare;
	}

	public static bool RouletteBonusFlag;
	public static List<RouletteList> roulette_list = new List<RouletteList>();
	// The wheel shows every prize with the same percentage.
	public static bool DispPercentageEqualFlag;
}
