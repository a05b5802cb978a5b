/*
 * Shows one category tab in the shop window, or an item-name header when shopWindow.nonTab is set.
 * Start shows the NEW mark from BuyDiamondWindow's stored state, and Update redraws the tab every
 * frame. A click switches ShopWindow.baseCategory, rebuilds the list, moves the scroll panel and
 * clears the NEW mark.
 */
using UnityEngine;

public class TabItem : MonoBehaviour {

	public ShopWindow shopWindow;
	public BuyDiamondWindow.Category category;
	public UISprite tabSprite;
	public UILabel tabLabel;
	public UISprite newSprite;
	public UILabel itemNameLabel;

	public bool newFlag;

	public CageManager cageManager;

	// Use this for initialization
	void Awake () {
	}

	void Start () {
		gameObject.name = category.ToString ();
		newFlag = BuyDiamondWindow.GetTabIsNew (category);
		newSprite.gameObject.SetActive (newFlag);
	}
	
	// Update is called once per frame
	void Update () {
		// タブ
		if (!shopWindow.nonTab) {
			BuyDiamondWindow.SetTabSprite (tabSprite, category);
			BuyDiamondWindow.SetTabLabel (tabLabel, category);
		} 
		// アイテム名を命名
		else {
			if(itemNameLabel != null){
				itemNameLabel.text = BuyDiamondWindow.GetItemName (category);
			}
		}
	}
	
	private void OnClick () {
		// すでに選択済みのタブならバイバイ
		if (shopWindow.baseCategory != category) {
			// Only a change of category rebuilds the list and resets the scroll.
			shopWindow.baseCategory = category;
			shopWindow.CreateShopitemList ();

			Vector2 newClipOffset = shopWindow.draggablePanel.clipOffset;
			Vector3 newPos = shopWindow.draggablePanel.transform.localPosition;
			// Clip offset and local position are set as a pair, so the draggable panel returns to
			// a fixed scroll position for the new list.
			newClipOffset.y = 9f;
			newPos.y = -75f;
			shopWindow.draggablePanel.clipOffset = newClipOffset;
			shopWindow.draggablePanel.transform.localPosition = newPos;

			// NEWスプライトが表示されていたら消す
			if (newFlag) {
				newFlag = false;
				newSprite.gameObject.SetActive (newFlag);
				// Records through BuyDiamondWindow that this tab was opened, so Start will not
				// show the NEW mark again.
				BuyDiamondWindow.UpdateTabKeyValue (category);
			}
		}
		
		// タブでは無い「ミルクで回復we」なら開いて
		if (shopWindow.nonTab && shopWindow.messageWindow != null) {
			shopWindow.messageWindow.openFlag = true;
		}

		// The cage is told about every click, including one on the tab that is already selected.
		if (cageManager) {
			cageManager.ClickShopBowlTab (category);
		}
	}
}
