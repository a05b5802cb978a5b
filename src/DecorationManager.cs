/*
 * Builds the room's decoration objects when the scene starts by cloning a template
 * FurnitureManager. In visit mode, each non-null entry of VisitManager.userOuchiInfo.decoration
 * becomes one visible clone placed at its stored x and y. Otherwise 32 clones are made, numbered 1
 * to 32, and the user's decoration items from the local database are attached by item_id; only
 * items flagged Cage1 are shown and given a sprite. The dress-up scene skips all of this, and the
 * template is hidden at the end.
 */
using System.Collections.Generic;

public class DecorationManager : UnityEngine.MonoBehaviour
{
	public FurnitureManager decorationBase;
	public List<FurnitureManager> decorationList = new List<FurnitureManager> ();

	void Start ()
	{
		if (CageManager.DressUpScene) {
			return;
		}

		// Clearing first drops any entries assigned in the inspector before clones are added.
		decorationList.Clear ();
		if (VisitManager.VisitMode) {
			if (VisitManager.userOuchiInfo == null || VisitManager.userOuchiInfo.decoration == null) {
				return;
			}
			for (int i = 0; i < VisitManager.userOuchiInfo.decoration.Length; i++) {
				if (VisitManager.userOuchiInfo.decoration [i] == null) {
					continue;
				}
				FurnitureManager decoration = Instantiate (decorationBase);
				// Clones share the template's parent, so their local positions are in the
				// template's space; scale is reset to one after reparenting.
				decoration.transform.parent = decorationBase.transform.parent;
				decoration.transform.localScale = UnityEngine.Vector3.one;
				decoration.name = string.Concat ("Decoration", VisitManager.userOuchiInfo.decoration [i].id);
				UnityEngine.Vector3 vPos = decorationBase.transform.localPosition;
				vPos.x = VisitManager.userOuchiInfo.decoration [i].x;
				vPos.y = VisitManager.userOuchiInfo.decoration [i].y;
				decoration.transform.localPosition = vPos;
				decoration.gameObject.SetActive (true);
				decoration.itemNo = VisitManager.userOuchiInfo.decoration [i].id;
				decorationList.Add (decoration);
			}
		} else {
			List<Tbl_User_Item> decorationItemList = SaveData.instance.oRMAccess.GetDataItemList (ORMAccess.CategoryType.Decoration);
		
			const int decorationDbCount = 32;
			for (int i = 0; i < decorationDbCount; i++) {
				FurnitureManager decoration = Instantiate (decorationBase);
				decoration.transform.parent = decorationBase.transform.parent;
				decoration.transform.localScale = UnityEngine.Vector3.one;
				decoration.transform.localPosition = decorationBase.transform.localPosition;
				decoration.name = string.Concat ("Decoration", i + 1);
				decorationList.Add (decoration);
				decorationList [i].itemNo = i + 1;
			}
			for (int i = 0; i < decorationItemList.Count; i++) {
				if (decorationItemList [i] == null) {
					continue;
				}
				// Item ids map to list slots as item_id minus 1, so id 5 goes to slot 4; ids above
				// 32 are skipped.
				if (decorationList.Count <= decorationItemList [i].item_id - 1) {
					continue;
				}
				decorationList [decorationItemList [i].item_id - 1].useItem = decorationItemList [i];
				if (decorationItemList [i].use_flag == (int)ORMAccess.UseFlagType.Cage1) {
					decorationList [decorationItemList [i].item_id - 1].gameObject.SetActive (true);
					decorationList [decorationItemList [i].item_id - 1].ChangeSprite (decorationItemList [i].item_id);
				}
			}
		}
		// This line is reached only past both early returns, so in those cases the template stays
		// as it was.
		decorationBase.gameObject.SetActive (false);
	}
}
