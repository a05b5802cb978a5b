using UnityEngine;
using SimpleSQL;

/// <summary>
/// Reads the master tables of the database.
/// </summary>
public class ORMAccessMst : MonoBehaviour {
	public SimpleSQLManager dbManager;

	/// <summary>
	/// The race bonus of the three worn dress items (head, face, clothes) at their levels, 1 to 10;
	/// an empty slot (id 0) adds nothing.
	/// </summary>
	public Mst_Accessory GetRaceMst_ParamaterAll(int headId, int headLevel, int faceId, int faceLevel, int clothesId, int clothesLevel) {
		var total = new Mst_Accessory();
		int[,] slots = {
			{ (int)ORMAccess.CategoryType.Head, headId, headLevel },
			{ (int)ORMAccess.CategoryType.Face, faceId, faceLevel },
			{ (int)ORMAccess.CategoryType.Clothes, clothesId, clothesLevel }
		};
		for(int i = 0; i < 3; i++) {
			if(dbManager == null || slots[i, 1] <= 0) {
				continue;
			}
			bool found;
			Mst_Accessory row = dbManager.QueryFirstRecord<Mst_Accessory>(out found,
				"SELECT * FROM Mst_Accessory WHERE category_id = ? AND item_id = ? AND level = ?",
				slots[i, 0], slots[i, 1], Mathf.Clamp(slots[i, 2], 1, 10));
			if(found) {
				total.stamina += row.stamina;
				total.gluttonous += row.gluttonous;
				total.guts += row.guts;
				total.speed += row.speed;
			}
		}
		return total;
	}
}
