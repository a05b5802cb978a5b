using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The animals' atlases, one an animal by number - 1. The art is not part of the scripts: an
/// animal without one gets none.
/// </summary>
public class CatAtlasList : MonoBehaviour {
	public List<UIAtlas> atlasList = new List<UIAtlas>();

	public UIAtlas GetAtlas(int catNo) {
		return catNo > 0 && catNo <= atlasList.Count ? atlasList[catNo - 1] : null;
	}
}
