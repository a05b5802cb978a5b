/*
 * Fills one stage entry's UI from its public fields and hands itself to StageSelectManager when
 * played, so Init must run after the fields are set. Labels, the icon and the stars are skipped
 * when unassigned. lockObject, playCollider, playBack and playLabel must be assigned.
 */
using UnityEngine;

public class CreateStageIcon : MonoBehaviour
{

    public StageSelectManager stageSelectManager;

    public UILabel stageNoLabel;
    public UILabel userNameLabel;

    public UISprite icon;

    public UISprite star1;
    public UISprite star2;
    public UISprite star3;

    public GameObject lockObject;

    public BoxCollider playCollider;
    public UISprite playBack;
    public UISprite playLabel;

    public string userName;
    public int stageNo;
    public int starNo;

    public string stageData;

    public bool lockflag;


    public void Init()
    {
        if (stageNoLabel)
        {
            stageNoLabel.text = stageNo.ToString();
        }

        if (userNameLabel)
        {
            userNameLabel.text = userName.ToString();
        }

        if (icon)
        {
            // One icon covers each block of ten stages: stages 1 to 10 use chara_1_1 and stages 11
            // to 20 use chara_2_1.
            icon.spriteName = "chara_" + (((stageNo - 1) / 10) + 1).ToString() + "_1";
        }

        if (star1)
        {
            // Stars up to starNo are white and the rest are black, so a starNo of 2 lights two
            // stars.
            star1.color = starNo < 1 ? Color.black : Color.white;
        }

        if (star2)
        {
            star2.color = starNo < 2 ? Color.black : Color.white;
        }

        if (star3)
        {
            star3.color = starNo < 3 ? Color.black : Color.white;
        }
        
        lockObject.SetActive(lockflag);

        // A locked entry cannot be clicked, and its play button is greyed.
        playCollider.enabled = !lockflag;
        playBack.color       = !lockflag ? Color.white : Color.gray;
        playLabel.color      = !lockflag ? Color.white : Color.gray;
    }

    public void Play()
    {
        stageSelectManager.OpenReadyWindow(null, null, this);
    }
}
