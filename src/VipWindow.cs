/*
 * Refreshes three labels every frame from the saved VIP level and purchase count, adding Japanese
 * suffixes when MainManager.Japanese returns true.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class VipWindow : MonoBehaviour {
	public UILabel vipLevelLabel;

	public UILabel nextvipLabel;

	public UILabel lastNutuLevelLabel;

	public void Update() {
		string nextVipText = string.Empty;
		string remainingText = string.Empty;
		this.vipLevelLabel.text = SaveData.instance.vipLevel.ToString();
		// Level 3 is treated as the top: the next level shows as VIP3 with zero remaining.
		if (SaveData.instance.vipLevel == 3) {
			nextVipText = ((!MainManager.Japanese(false)) ? "VIP3" : "VIP3まで");
			remainingText = ((!MainManager.Japanese(false)) ? "0" : "0個");
		} else {
			nextVipText = ((!MainManager.Japanese(false)) ? ("VIP" + (SaveData.instance.vipLevel + 1)) : ("VIP" + (SaveData.instance.vipLevel + 1) + "まで"));
			// Remaining is the level's threshold minus buyNutsNum: 30 at level 0, 100 at level 1
			// and 200 at level 2, so level 1 with 40 bought shows 60; any other level leaves 0.
			int remaining = 0;
			if (SaveData.instance.vipLevel != 0) {
				if (SaveData.instance.vipLevel != 1) {
					if (SaveData.instance.vipLevel == 2) {
						remaining = 200 - SaveData.instance.data.buyNutsNum;
					}
				} else {
					remaining = 100 - SaveData.instance.data.buyNutsNum;
				}
			} else {
				remaining = 30 - SaveData.instance.data.buyNutsNum;
			}
			remainingText = ((!MainManager.Japanese(false)) ? remaining.ToString() : (remaining + "個"));
		}
		this.nextvipLabel.text = nextVipText;
		this.lastNutuLevelLabel.text = remainingText;
	}
}
