/*
 * Each frame sets the label to the English item-pack text unless the country is JP.
 */
using UnityEngine;
public class SetStarterLabel : MonoBehaviour {
	public UILabel label;
	void Update() {
		label.text = Global.country != "JP" ? DiamondShop.ItemPackDesEn : DiamondShop.ItemPackDesJp;
	}
}
