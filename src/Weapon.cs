/*
 * Row type for a weapon keyed by WeaponID, carrying damage, cost, weight and type fields.
 */
using SimpleSQL;

public class Weapon {
	[PrimaryKey]
	public int WeaponID { get; set; }
	public string WeaponName { get; set; }
	public float Damage { get; set; }
	public float Cost { get; set; }
	public float Weight { get; set; }
	public int WeaponTypeID { get; set; }
	public string WeaponTypeDescription { get; set; }
}
