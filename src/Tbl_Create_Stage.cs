/// <summary>
/// A plain record of a player-made stage: number, data string, author, star count, and two int and
/// two string state fields.
/// </summary>
public class Tbl_Create_Stage {
	public int Stage_No { get; set; }
	public string Stage_Data { get; set; }
	public string User_Name { get; set; }
	public int Star_Num { get; set; }
	public int state_num_01 { get; set; }
	public int state_num_02 { get; set; }
	public string state_str_01 { get; set; }
	public string state_str_02 { get; set; }
}
