/*
 * Runs a dialog that unlocks a cat's skill for coins. OpenUnlockWindow copies the tapped icon's
 * look into a preview icon, reads the price from the cat's master skill_value and keeps the tapped
 * icon. Unlock then spends the coins or opens the coin shop, so it needs OpenUnlockWindow to have
 * run first. Update saves a one-time flag once the cat in use has a state07 above zero, and it
 * hides the hint balloon from then on.
 */
using UnityEngine;

public class CatSkillUnlockWindow : MonoBehaviour
{
	private const string SaveSkillCatTapKey = "SaveSkillCatTapKey";

	public MessageWindow unlockWindow;
	public MessageWindow coinShopWindow;
	public CatIcon unlockCatIcon;
	public UILabel coinValueLabel;

	private int unlockValue;
	private CatIcon selectCatIcon;

	public GameObject baloon;

	/// <summary>
	/// The setter only ever writes 1, so assigning false changes nothing and the flag stays set
	/// once it is stored.
	/// </summary>
	public bool SaveSkillCatTap
	{
		get
		{
			return PlayerPrefs.GetInt(SaveSkillCatTapKey, 0) == 1;
		}
		set
		{
			if(value)
			{
				PlayerPrefs.SetInt(SaveSkillCatTapKey, 1);
			}
		}
	}

	private void Update()
	{
		if(CatSkillSelectWindow.UseCat != null)
		{
			if(CatSkillSelectWindow.UseCat.state07 > 0)
			{
				if(!  SaveSkillCatTap)
				{
					SaveSkillCatTap = true;
				}
			}
		}

		if(baloon != null)
		{
			baloon.SetActive(!  SaveSkillCatTap);
		}
	}

	public void OpenUnlockWindow(CatIcon catIcon)
	{
		unlockCatIcon.mstCat = catIcon.mstCat;
		unlockCatIcon.item = catIcon.item;
		unlockCatIcon.catManager.catNo = catIcon.catManager.catNo;
		unlockCatIcon.catManager.identityNo = catIcon.catManager.identityNo;
		unlockCatIcon.catManager.scale = catIcon.catManager.scale;
		unlockCatIcon.catManager.nonWall = true;
		unlockCatIcon.catManager.iconFlag = true;
		// ChangeAtlas runs after catNo and identityNo are copied, because it takes those values.
		unlockCatIcon.catManager.ChangeAtlas(unlockCatIcon.catManager.catNo, unlockCatIcon.catManager.identityNo);
		unlockCatIcon.nameLabel.text = catIcon.nameLabel.text;
		unlockCatIcon.babySprite.gameObject.SetActive(catIcon.babySprite.gameObject.activeSelf);
		unlockCatIcon.loveSprite.gameObject.SetActive(catIcon.loveSprite.gameObject.activeSelf);

		unlockWindow.text = MainManager.Japanese(false) ? "アンロックしますか？" : "Unlock skill?";
		unlockWindow.openFlag = true;

		// The price is reset on each open, so a cat with no master data costs 0; a skill_value of
		// 30 shows "x30".
		unlockValue = 0;

		if(catIcon.mstCat != null)
		{
			unlockValue += catIcon.mstCat.skill_value;
		}

		coinValueLabel.text = "x" + unlockValue;

		selectCatIcon = catIcon;
	}

	public void Unlock()
	{
		// When the coins are short, the shop opens and nothing is spent or saved.
		if(SaveData.instance.data.coinNum < unlockValue)
		{
			coinShopWindow.openFlag = true;
			return;
		}
		SaveData.instance.data.coinNum = SaveData.instance.data.coinNum - unlockValue;
		
		SaveData.instance.oRMAccess.UnlockSkill(ORMAccess.CategoryType.Cat, unlockCatIcon.item.item_id, unlockCatIcon.item.state03);
		// The source icon's item is marked with state07 = 1 before Save, so the change is stored
		// with the coin deduction.
		selectCatIcon.item.state07 = 1;
		SaveData.instance.Save();

		int catid = 0;
		int skillid = 0;
		int skillscoreid = 0;

		if(selectCatIcon != null)
		{
			if(selectCatIcon.mstCat != null)
			{
				catid		= selectCatIcon.mstCat.id;
				skillid		= selectCatIcon.mstCat.skill_id;
				skillscoreid	= selectCatIcon.mstCat.skill_score_id;
			}
		}
		
		// The balance before is the new balance plus the price: with 100 coins and a price of 30,
		// it sends 100 and 70.
		BuyDiamondWindow.SendUserItemsData(
			38, 
			0, 
			0, 
			catid, 
			skillid,
			skillscoreid, 
			unlockValue, 
			SaveData.instance.data.coinNum + unlockValue, 
			SaveData.instance.data.coinNum);

		unlockWindow.openFlag = false;
	}
}
