using UnityEngine;

/// <summary>
/// A user who visited this cage, with the good they left (goodobj shows when there is one); a touch
/// visits them back.
/// </summary>
public class VisitorUserButton : VisitUserButton {
	public int goodId;
	public GameObject goodobj;
}
