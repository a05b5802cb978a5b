/// <summary>
/// A plain record pairing an int Id with an int Data value.
/// </summary>
public class Tbl_Data_Int {
	public int Id { get; set; }
	public int Data { get; set; }
}
