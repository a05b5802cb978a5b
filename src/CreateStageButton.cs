/*
 * Menu button for the stage creator. It unlocks once the saved player level reaches 5 and shows a
 * pointing finger until the first click is stored under the FirstCreateKey PlayerPrefs entry. Open
 * and Close track two panels through the two flags. They call Change only when the first panel
 * opens or the last one closes. Change swaps the vertical positions of life and life_2 with a
 * 0.3-second linear iTween move.
 */
using UnityEngine;

public class CreateStageButton : MonoBehaviour
{
    public BoxCollider colider;
    public UISprite sprite;
    public GameObject lockObj;
    public GameObject finger;
    public GameObject life;
    public GameObject life_2;

    public bool userStageOpenFlag;
    public bool selectStageOpenFlag;

    public bool fingerOpen = true;


    void Start()
    {
        // The finger shows only while the key is still 0 or has never been saved.
        fingerOpen = PlayerPrefs.GetInt("FirstCreateKey", 0) == 0 ? true : false;
    }

    void Update()
    {
        // The level is checked every frame, so the lock lifts as soon as the level changes. Below
        // level 5 the finger's active state is left as it was.
        if (SaveData.instance.data.level >= 5)
        {
            colider.enabled = true;
            lockObj.SetActive(false);
            finger.SetActive(fingerOpen);
        }
        else
        {
            colider.enabled = false;
            lockObj.SetActive(true);
        }

    }

    public void Click()
    {
        PlayerPrefs.SetInt("FirstCreateKey", 1);
        fingerOpen = false;
        Open("userStage");
    }

    /// <summary>
    /// Opening a type that is already open does nothing, and so does any type other than userStage
    /// or selectStage.
    /// </summary>
    public void Open(string type)
    {
        if (type == "userStage")
        {
            if (userStageOpenFlag == false)
            {
                userStageOpenFlag = true;
                if (selectStageOpenFlag == false)
                {
                    Change();
                }

            }
        }
        else if (type == "selectStage")
        {
            if (selectStageOpenFlag == false)
            {
                selectStageOpenFlag = true;
                if (userStageOpenFlag == false)
                {
                    Change();
                }
            }
        }
    }

    void Close(string type)
    {
        if (type == "userStage")
        {
            if (userStageOpenFlag == true)
            {
                userStageOpenFlag = false;
                if (selectStageOpenFlag == false)
                {
                    Change();
                }
            }
        }
        else if (type == "selectStage")
        {
            if (selectStageOpenFlag == true)
            {
                selectStageOpenFlag = false;
                if (userStageOpenFlag == false)
                {
                    Change();
                }
            }
        }
    }


    
    public void Change()
    {
        // Each object moves to the other's current y, and both values are read before either tween
        // finishes. A second call therefore swaps them back.
        iTween.MoveTo(life_2, iTween.Hash("y", life.transform.localPosition.y, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(life, iTween.Hash("y", life_2.transform.localPosition.y, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.linear));
    }
}
