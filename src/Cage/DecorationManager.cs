using System.Collections.Generic;

/// <summary>
/// Minimal stand-in for src/DecorationManager.cs (the cage, issue 9) until that file comes into
/// the build: only the member ShopItem calls. Delete it then.
/// </summary>
public class DecorationManager : UnityEngine.MonoBehaviour {
	public List<FurnitureManager> decorationList = new List<FurnitureManager>();
}
