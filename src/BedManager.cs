using UnityEngine;

/// <summary>
/// The bed: its cover is drawn over an animal sleeping in it.
/// </summary>
public class BedManager : FurnitureManager {
	public GameObject cover;

	void Update() {
		cover.SetActive(stationaryMove.cageManager.CheckBedSleepCat());
	}
}
