using UnityEngine;

/// <summary>
/// The dress-up room's animal: an animal of the cage with a dress slot (DressUp) a type.
/// </summary>
public class HamsterAnimation : CatManager {
	public void ChangeDressItemNo(DressUp.Type type, int itemNo) {
		foreach(DressUp dress in GetComponentsInChildren<DressUp>(true)) {
			if(dress.type == type) {
				dress.ItemNo = itemNo;
			}
		}
	}

	/// <summary>
	/// Wears what the player wears.
	/// </summary>
	public void SetDress() {
		for(int type = 0; type < (int)DressUp.Type.Max; type++) {
			ChangeDressItemNo((DressUp.Type)type, SaveData.instance.GetUseDress((DressUp.Type)type));
		}
	}
}
