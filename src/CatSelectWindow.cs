using UnityEngine;

/// <summary>
/// The animal list window of the cage.
/// </summary>
public class CatSelectWindow : MonoBehaviour {
	/// <summary>
	/// Set before the cage scene loads again: the window opens there.
	/// </summary>
	public static bool CatSelectOpenFlag;
}
