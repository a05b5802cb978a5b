/*
 * Shows a food bowl and how full it is; food is a counter from 0 to 3. Tapping adds 2 and eating
 * removes 1. Each change redraws the food sprite through ChangeFoodSprite. In visit mode the food
 * comes from the friend's loaded house, otherwise from the player's saved items.
 */
using UnityEngine;

public class BowlManager : FurnitureManager {
	
	public CageManager cageManager;
	
	public UISprite foodSprite;
	
	public GameObject bowlObject;
	
	private int foodCount = 0;

	private int foodNo = 1;
	
	void Start () {
		Init();
		
		if( VisitManager.VisitMode ) {
			VisitManager.Item item = VisitManager.GetItemInfo(ORMAccess.CategoryType.Food);
			
			// A missing item gives -1, which ChangeSprite also uses to hide the bowl.
			foodNo = ( item == null ) ? -1 : item.id;
		} else {
			Tbl_User_Item item = SaveData.instance.oRMAccess.GetDataItemOne(ORMAccess.CategoryType.Food, ORMAccess.UseFlagType.Cage1);
			
			foodNo = ( item == null ) ? -1 : item.item_id;
		}
		
		ChangeSprite( itemNo );
	}
	
	public void ChangeSprite( int itemNo ) {
		this.itemNo = itemNo;
		bowlObject.SetActive( itemNo != -1 );
		itemSprite.spriteName = "bowl_" + itemNo;
		ChangeFoodSprite( foodNo );
		
		UpdatePositionDatabase();
	}
	
	/// <summary>
	/// Counts above 3 drop to 3 and redraw. Negative counts rise to 0 and hide the food. The sprite
	/// suffix is 4 minus the count, so 3 gives "_1" and 1 gives "_3".
	/// </summary>
	public void ChangeFoodSprite( int foodNo ) {
		this.foodNo = foodNo;
		
		if (foodCount <= 0) {
			foodCount = 0;
			foodSprite.alpha = 0f;
		} else if (foodCount >= 1 && foodCount <= 3) {
			foodSprite.alpha = 1f;
			foodSprite.spriteName = "food_" + foodNo + "_" + (4 - foodCount );
		} else if( foodCount >= 4 ) {
			foodCount = 3;
			ChangeFoodSprite( foodNo );
		}
	}
	
	void TouchEventDown() {
		if( cageManager.CheckWindowOpen() ) {
			return;
		}
		
		// The sound is checked before adding, so tapping a full bowl stays silent.
		if (foodCount < 3) {
			MainManager.instance.PlaySound(MainManager.SoundType.SetFood);
		}
		foodCount += 2;
		ChangeFoodSprite( foodNo );
		
		cageManager.ClickBowl();
	}
	
	public void EatFood() {
		foodCount--;
		ChangeFoodSprite( foodNo );
	}
	
	public bool CanEat() {
		return foodCount > 0;
	}
}
