using UnityEngine;

/// <summary>
/// A piece of furniture in the cage, shown where its database row puts it.
/// </summary>
public class FurnitureManager : MonoBehaviour {
	public Tbl_User_Item useItem;

	/// <summary>
	/// Shown only while placed (a row is set), at the row's position (state01, state02).
	/// </summary>
	public void UpdatePositionFromDatabase() {
		gameObject.SetActive(useItem != null);
		if(useItem != null) {
			transform.localPosition = new Vector3(useItem.state01, useItem.state02, transform.localPosition.z);
		}
	}
}
