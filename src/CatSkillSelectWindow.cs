/*
 * On Start, restores the chosen animal from two PlayerPrefs ints, item number and identity,
 * through the ORM lookup, and shows it on catSkillButton. Open rebuilds a grid of CatIcon clones,
 * one per owned animal, then opens the message window. Each icon is given this window and the
 * unlock window, so the choice itself is made from the icon.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Chooses the animal whose skill helps in the stages: an icon for each animal the player has; a
/// locked skill is first unlocked for coins. The choice is kept.
/// </summary>
public class CatSkillSelectWindow : MonoBehaviour {
	const string SaveSkillCatNoKey = "SaveSkillCatNoKey";
	const string SaveSkillCatIdentityKey = "SaveSkillCatIdentityKey";
	const int Columns = 4;
	const float IconDistance = 110f;

	/// <summary>
	/// The chosen animal's row, null before one is chosen.
	/// </summary>
	public static Tbl_User_Item UseCat;

	public MessageWindow catSelectWindow;
	public CatSkillButton catSkillButton;
	public CatSkillUnlockWindow catSkillUnlockWindow;
	public CatIcon catIconBase;
	List<CatIcon> iconList = new List<CatIcon>();

	/// <summary>
	/// Returns -1 when nothing has been saved yet; it is read at Start together with
	/// SaveSkillCatIdentity.
	/// </summary>
	public int SaveSkillCatNo {
		get { return PlayerPrefs.GetInt(SaveSkillCatNoKey, -1); }
		set { PlayerPrefs.SetInt(SaveSkillCatNoKey, value); }
	}

	public int SaveSkillCatIdentity {
		get { return PlayerPrefs.GetInt(SaveSkillCatIdentityKey, -1); }
		set { PlayerPrefs.SetInt(SaveSkillCatIdentityKey, value); }
	}

	void Start() {
		catIconBase.gameObject.SetActive(false);
		// UseCat is static, so every instance shares the row loaded here.
		UseCat = SaveData.instance.oRMAccess.GetDataItemOne(ORMAccess.CategoryType.Cat, SaveSkillCatNo, SaveSkillCatIdentity);
		// When no row is found, the picture stays hidden and the label empty.
		catSkillButton.SetCat(UseCat, UseCat != null);
	}

	public void Open() {
		// Destroys the previous clones first, so reopening the window does not stack a second set
		// of icons.
		foreach(CatIcon icon in iconList) {
			Destroy(icon.gameObject);
		}
		iconList.Clear();
		foreach(Tbl_User_Item cat in SaveData.instance.tbl_user_catList) {
			// Lists the animals whose use_flag is at or above UseFlagType.Get, so which flags
			// count depends on that enum's order.
			if(cat.use_flag >= (int)ORMAccess.UseFlagType.Get) {
				AddIcon(cat);
			}
		}
		catSelectWindow.Open();
	}

	void AddIcon(Tbl_User_Item cat) {
		CatIcon icon = Instantiate(catIconBase);
		icon.transform.parent = catIconBase.transform.parent;
		icon.transform.localScale = catIconBase.transform.localScale;
		// Four columns, 110 apart: the sixth icon (Count 5) goes to column 1 and row 1, at an
		// offset of (110, -110).
		icon.transform.localPosition = catIconBase.transform.localPosition + new Vector3(iconList.Count % Columns * IconDistance, -(iconList.Count / Columns) * IconDistance, 0);
		icon.name = string.Concat("SkillIcon", cat.item_id, "_", cat.state03);
		icon.skill = true;
		icon.catSkillSelectWindow = this;
		icon.catSkillUnlockWindow = catSkillUnlockWindow;
		icon.item = cat;
		icon.mstCat = SaveData.instance.SearchCat(cat.item_id);
		icon.catManager.catNo = cat.item_id;
		icon.catManager.identityNo = cat.state03;
		// Uses the same percentage scale as CatSkillButton: 150 gives 1.5, and 0 or less gives 1.
		icon.catManager.scale = cat.state04 > 0 ? cat.state04 / 100f : 1f;
		icon.catManager.iconFlag = true;
		icon.catManager.nonWall = true;
		icon.nameLabel.text = cat.name;
		icon.lockSprite.gameObject.SetActive(false);
		icon.heartSprite.gameObject.SetActive(false);
		// The base is hidden at Start and Instantiate copies that inactive state, so each clone
		// has to be turned on.
		icon.gameObject.SetActive(true);
		iconList.Add(icon);
	}
}
