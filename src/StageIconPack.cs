using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The icons of one map page; Init numbers them from startStageNo + 1 and lists them in the map's
/// StageIconManager.
/// </summary>
public class StageIconPack : MonoBehaviour {
	public List<StageIcon> stageIconList = new List<StageIcon>();
	public int startStageNo;
	public StageMapManager stageMapManager;

	public void Init() {
		List<StageIcon> list = stageMapManager.stageIconManager.stageIconList;
		for(int i = 0; i < stageIconList.Count; i++) {
			StageIcon icon = stageIconList[i];
			icon.stageIndex = startStageNo + i + 1;
			icon.name = icon.stageIndex.ToString("000");
			icon.stageMapManager = stageMapManager;
			icon.stageSelectManager = StageMapManager.stageSelectManager;
			icon.Init();
			while(list.Count < icon.stageIndex) {
				list.Add(null);
			}
			list[icon.stageIndex - 1] = icon;
		}
	}
}
