/// <summary>
/// Rows of SaveData.mst_collectionList, list index = id - 1.
/// </summary>
public class Mst_Collection {
	public int id { get; set; }
	public int condition { get; set; }
	public int condition_value { get; set; }
	public string description { get; set; }
	public string description_en { get; set; }
}
