/// <summary>
/// A plain record of one score with its player name, country, and insert time as a string.
/// </summary>
public class Tbl_Score {
	public int Score { get; set; }
	public string User_Name { get; set; }
	public string Country { get; set; }
	public string Insert_Time { get; set; }
}
