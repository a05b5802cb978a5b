/*
 * Shows one dress-up item and lets the player put it on or take it off. Each frame, Update reads
 * the item's level from SaveData. A negative level means worn, a positive one means owned but not
 * worn, and zero means not owned. From this it switches between the placeholder sprite and a
 * preview animation and fills the level label. Click flips the worn state, refuses a new item when
 * capacity is full, then refreshes the window.
 */
using UnityEngine;

public class DressUpItem : MonoBehaviour 
{
	public CageManager 			cageManager;
	public DressUpWindow 		dressUpWindow;
	public HamsterAnimation 	animalsAnimation;
	
	public DressUp.Type			category;
	public int					itemNo;
	public UISprite				itemSprite;
	public UILabel				itemNumLabel;
	public UISprite				checkSprite;

	public bool					useFlag;
	public bool					haveFlag;

	public int					unlockLevel;

	void Update()
	{
		if(SaveData.instance == null)	return;
		
		int level = SaveData.instance.GetDress(category, itemNo);

		// With a level of -3, useFlag and haveFlag are both true and the label reads "Lv:3". A
		// magnitude of 10 or more reads "Lv:MAX".
		useFlag = (level <= -1);
		haveFlag = (level >= 1 || useFlag);
		
		itemSprite.gameObject.SetActive(! haveFlag);
		animalsAnimation.gameObject.SetActive(haveFlag);
		checkSprite.gameObject.SetActive(useFlag);
		
		DressUp.Type type = DressUp.Type.Max;

		// The preview wears only this item, in the window's base category; every other category is
		// set to 0.
		for(int index = 0; index < (int)DressUp.Type.Max; index++)
		{
			type = (DressUp.Type)index;
			animalsAnimation.ChangeDressItemNo(type, type != dressUpWindow.baseCategory ? 0 : itemNo);
		}

		if(itemNumLabel != null)
		{
			if(level == 0)
			{
				itemNumLabel.text = string.Empty;
			}
			else
			{
				if(Mathf.Abs(level) < 10)
				{
					itemNumLabel.text = "Lv:" + (level < 0 ? -level : level);
				}
				else
				{
					itemNumLabel.text = "Lv:MAX";
				}
			}
		}
	}

	bool NotRemoveItem()
	{
		// This always returns false, so worn items can always be taken off.
		return false;
	}

	void Click()
	{
		if(! haveFlag)	return;
		if(NotRemoveItem() && useFlag)	return;

		if(useFlag)
		{
			SaveData.instance.SetDress(category, itemNo,SaveData.UseFlag.Have);
		}
		else
		{
			// Full capacity blocks wearing only when CheckDressUse(category) returns false.
			if(SaveData.instance.data.dressCapacity <= SaveData.instance.GetDressUseNum() &&
				!SaveData.instance.CheckDressUse(category))
			{
				if(CageManager.notOpenWindow)	return;
				dressUpWindow.dressCapacityPlusButton.OpenBuyWindow();
				return;
			}
			else
			{
				SaveData.instance.SetDress(category, itemNo, SaveData.UseFlag.Use);
			}
		}

		// The list, preview and status are rebuilt after the save data changes.
		dressUpWindow.CreateShopitemList();
		dressUpWindow.animalsAnimation.SetDress();

		// UIアップデート
		dressUpWindow.UpdateStatus();

		cageManager.EndDressTutorial(itemNo);
	}
}
