/// <summary>
/// Rows of SaveData.trainingList, list index = id - 1.
/// </summary>
public class Mst_Training {
	public int id { get; set; }
	public int exp { get; set; }
}
