/*
 * Plays the title ad once, as soon as the saved stars cover at least AdDispStage - 1 stages and an
 * ad is loaded.
 */
using UnityEngine;
using Cross.Android.Ad;
public class TitleAdOpner : MonoBehaviour {
	public AdController adController;
	public bool play;
	void Update() {
		if(adController == null) { return; }
		if(SaveData.instance.data.stageStars.Count >= DiamondShop.AdDispStage - 1 && AdManager.IsLoaded && !play) {
			// play is set before the call so later frames skip it.
			play = true;
			adController.Play();
		}
	}
}
