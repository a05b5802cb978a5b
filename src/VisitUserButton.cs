using UnityEngine;

/// <summary>
/// A house in the visit list: a touch visits that user's cage.
/// </summary>
public class VisitUserButton : MonoBehaviour {
	public VisitManager visitManager;
	public UILabel userName;
	public int userId;
	public int catId = 1;
	public int bedId = 1;

	void OnClick() {
		VisitManager.FriendName = userName.text;
		visitManager.SetVisitCage(userId);
	}
}
