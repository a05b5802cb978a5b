/// <summary>
/// Race bonus of one dress item at one level (category_id 15 Head, 16 Clothes, 17 Face).
/// </summary>
public class Mst_Accessory {
	public int id { get; set; }
	public int category_id { get; set; }
	public int item_id { get; set; }
	public int level { get; set; }
	public int stamina { get; set; }
	public int gluttonous { get; set; }
	public int guts { get; set; }
	public int speed { get; set; }
}
