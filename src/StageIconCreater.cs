using UnityEngine;

/// <summary>
/// Makes a map page's icons once the map scrolls near it; backFlag marks a page made while scrolling
/// down.
/// </summary>
public class StageIconCreater : MonoBehaviour {
	public StageIconPack stageIconPack;
	public StageMapManager stageMapManager;
	public bool backFlag;

	void Start() {
		StageIconPack pack = Instantiate(stageIconPack);
		pack.transform.parent = transform;
		pack.transform.localPosition = Vector3.zero;
		pack.transform.localScale = Vector3.one;
		pack.stageMapManager = stageMapManager;
		pack.Init();
	}
}
