/*
 * Shows one collection entry. Init sets the sprite from the type index and turns the sprite black
 * when getNum is zero or less. Opening an entry with none owned shows its localized description in
 * the message window.
 */
using UnityEngine;
using System.Xml.Schema;

public class CollectionItem : MonoBehaviour {
	public static string ImageName = "c_";
	public MessageWindow itemMessageWindow;
	public UISprite sprite;
	public UILabel numLabel;

	public int type;
	public int getNum;
	public void OpenItemMessageWindow(){
		if(getNum <= 0)
		{
			itemMessageWindow.openFlag = true;
			itemMessageWindow.titleLabel.text = MainManager.Japanese() ? SaveData.instance.mst_collectionList[type].description : SaveData.instance.mst_collectionList[type].description_en;
		}
	}

	public void Init(int type, int getNum)
	{
		this.type = type;
		this.getNum = getNum;
		if(!sprite){ return; }
			
		// Sprite names group four types per row, so type 5 gives c_2_2.
		sprite.spriteName = ImageName + (type/4+1) + "_" + (type%4+1);
		
		if(!numLabel){ return; }
		numLabel.text = ""+getNum;
		if(getNum <= 0)
		{
			sprite.color = Color.black;
		}
		else
		{
			sprite.color = Color.white;
		}
	}
}
