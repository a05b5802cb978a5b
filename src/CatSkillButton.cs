/*
 * Shows one animal's picture and its skill text. SetCat shows or hides the picture and clears the
 * label; for a non-null row it scales and reskins the CatManager, then looks the skill up by
 * skill_id.
 */
using UnityEngine;

/// <summary>
/// Shows the animal chosen for its skill, with the skill's description.
/// </summary>
public class CatSkillButton : MonoBehaviour {
	public CatManager catManager;
	public UILabel skillLabel;

	public void SetCat(Tbl_User_Item cat, bool show) {
		catManager.gameObject.SetActive(show);
		skillLabel.text = string.Empty;
		if(cat == null) {
			return;
		}
		// state04 is a percentage: 150 gives scale 1.5, and 0 or less gives 1.
		catManager.scale = cat.state04 > 0 ? cat.state04 / 100f : 1f;
		catManager.ChangeAtlas(cat.item_id, cat.state03);
		Mst_Cat mstCat = SaveData.instance.SearchCat(cat.item_id);
		// skill_id is a 1-based index into skillList; ids out of range leave the label empty.
		if(mstCat != null && mstCat.skill_id > 0 && mstCat.skill_id <= SaveData.instance.skillList.Count) {
			Mst_Skill skill = SaveData.instance.skillList[mstCat.skill_id - 1];
			skillLabel.text = MainManager.Japanese(false) ? skill.description : skill.description_en;
		}
	}
}
