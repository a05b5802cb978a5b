using UnityEngine;

/// <summary>
/// The animals' atlases, as the animals load them.
/// </summary>
public class CatAtlasList : MonoBehaviour {
	public UIAtlas GetAtlas(int catNo) {
		return Resources.Load("Cat" + catNo, typeof(UIAtlas)) as UIAtlas;
	}
}
