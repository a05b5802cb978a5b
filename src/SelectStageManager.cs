/*
 * Loads the created-stage list from the save data's database access on Start and, when a list
 * comes back, lays out one cloned icon per entry in a three-column grid that starts at a template
 * object. Each clone takes the entry's user name, stage number, star count and stage data, and is
 * locked when the entry before it has no stars. The template is shown only while the clones are
 * made.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelectStageManager : MonoBehaviour
{
    public GameObject selectStageBase;
    public float OffsetX;
    public float OffsetY;

    private List<Tbl_Create_Stage> selectStageList = new List<Tbl_Create_Stage>();
    private List<CreateStageIcon> stageIconList = new List<CreateStageIcon>();

	// Use this for initialization
	void Start ()
    {
        selectStageList = SaveData.instance.oRMAccess.LoadStageCreate();
        if (null != selectStageList)
        {
            CreateStageList();
        }
        
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    private void CreateStageList()
    {
        // The template is made active first because Instantiate copies its active state, so the
        // clones start visible. The template is hidden again after the loop.
        selectStageBase.gameObject.SetActive(true);
        var lockNext = false;
        
        for (int cnt = 0; cnt < selectStageList.Count; cnt++)
        {
            //--操作をするオブジェクトをクローンした物を表示---
            GameObject select = Instantiate(selectStageBase.gameObject);
            //--リストの位置を判定して表示位置を変更した物を表示--
            CreateStageIcon icon = select.GetComponent<CreateStageIcon>();
            Vector3 pos;

            pos = selectStageBase.transform.localPosition;
            // The column is cnt % 3 and the row is cnt / 3. For example, cnt 4 gives column 1 (x +
            // OffsetX) and row 1 (y - OffsetY).
            if ((cnt % 3) == 0)
            {
                //横方向
                pos.x = selectStageBase.transform.localPosition.x;
            }
            else if (((cnt % 3) == 1))
            {
                pos.x = selectStageBase.transform.localPosition.x + OffsetX;
            }
            else if (((cnt % 3) == 2))
            {
                pos.x = selectStageBase.transform.localPosition.x + (OffsetX * 2);

            }
            //--縦方向
            pos.y = selectStageBase.transform.localPosition.y - (OffsetY * (cnt / 3));
            select.transform.parent = selectStageBase.transform.parent;
            select.transform.localPosition = pos;

            icon.userName = selectStageList[cnt].User_Name;
            icon.stageNo = selectStageList[cnt].Stage_No;
            icon.starNo = selectStageList[cnt].Star_Num;
            icon.stageData = selectStageList[cnt].Stage_Data;
            // lockNext carries the previous entry's star count forward. The first icon is never
            // locked, and icon n is locked when icon n-1 has starNo <= 0.
            icon.lockflag = lockNext;
            lockNext = icon.starNo <= 0;

            icon.Init();
            stageIconList.Add(icon);
        }
        selectStageBase.gameObject.SetActive(false);
    }
}
