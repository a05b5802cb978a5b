/// <summary>
/// Stars of one stage: Game_Mode is WorldManager.Mode (100 for player-made stages).
/// </summary>
public class Tbl_Stage {
	public int Game_Mode { get; set; }
	public int Stage_Id { get; set; }
	public int Stage_Data { get; set; }
}
