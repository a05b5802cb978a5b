/// <summary>
/// One value read back under the alias id.
/// </summary>
public class Tbl_Utility {
	public int id { get; set; }
}
