using UnityEngine;

/// <summary>
/// A row of the ranking list: the ranking manager writes each entry into its labels.
/// </summary>
public class RankingIndex : MonoBehaviour {
	public UILabel playerName;
	public UILabel rank;
	public UILabel date;
	public UILabel point;
	public UILabel stage;
	public UILabel country;
	public UISprite countrySprite;
}
