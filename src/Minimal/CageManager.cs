// Minimal CageManager until ../CageManager.cs joins the build with the cage: only what the header reads.
using UnityEngine;

public class CageManager : MonoBehaviour {
	public static int catNum;
	public static bool DressUpScene;

	static public bool CatTutorialFlag {
		get { return PlayerPrefs.GetInt("CatTutorialFlagKey", 0) == 1; }
		set {
			if(value) { PlayerPrefs.SetInt("CatTutorialFlagKey", 1); }
		}
	}
}
