using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The parent of the map's icons; stageIconList holds them by stage, stage N at N - 1.
/// </summary>
public class StageIconManager : MonoBehaviour {
	public List<StageIcon> stageIconList = new List<StageIcon>();
}
