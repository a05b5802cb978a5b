/// <summary>
/// Rows of SaveData.skillList, list index = id - 1.
/// </summary>
public class Mst_Skill {
	public int id { get; set; }
	public string description { get; set; }
	public string description_en { get; set; }
}
