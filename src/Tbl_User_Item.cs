/// <summary>
/// An owned item. For cats: state01/02 position, state03 identity, state04 scale in percent,
/// state05 ORMAccess.State05Type, state06 skill rest time, state07 skill unlocked.
/// </summary>
public class Tbl_User_Item {
	public int category_id { get; set; }
	public int item_id { get; set; }
	public int use_flag { get; set; }
	public string name { get; set; }
	public int state01 { get; set; }
	public int state02 { get; set; }
	public int state03 { get; set; }
	public int state04 { get; set; }
	public int state05 { get; set; }
	public int state06 { get; set; }
	public int state07 { get; set; }
	public int state08 { get; set; }
	public int state09 { get; set; }
	public int state10 { get; set; }
}
