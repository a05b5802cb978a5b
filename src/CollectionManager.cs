/*
 * Tracks which collection entries the player owns through SaveData.instance.collectionNumList and
 * hands out animal rewards once enough entries are owned. SetNumType checks an entry's master
 * condition before marking it owned. Marking an entry owned can queue a "got item" message, and
 * Update opens that message only when no MessageWindow in the scene is active. GetItemCheckAll
 * finds the first reward that is due, stores its index in giveItemId and swaps the help button for
 * the animals button. OpenHamsterGetWindow then grants that reward and shows it, and
 * GetHamsterCloseButton reloads the current scene.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class CollectionManager : MonoBehaviour
{
    private enum GiveItemType
    {
        None = -1,

        Cheese = 0,
        Coint,
        animals,

        Max,
    }

    /// <summary>
    /// One milestone reward: the kind of item, the cat id used for both the atlas lookup and the
    /// ownership check, how many owned entries unlock it, and the sprite shown in the reward
    /// window.
    /// </summary>
    private struct ItemGetInfo
    {
        public GiveItemType getItem;
        public int id;
        public int collectionNum;
        public string spriteName;
    }
    public MessageWindow messageWindow;
    public UILabel collectionGetLabel;
    public UISprite messageSprite;

    public MessageWindow itemGetWindow;
    public UISprite itemGetSprite;
    public GameObject animalsButton;
    public GameObject helpButton;

    MessageWindow[] messageWindowList;
    /// <summary>
    /// Index into itemGetInfoList of the reward waiting to be granted, or -1 when nothing is
    /// pending.
    /// </summary>
    public int giveItemId = -1;

    private bool waitMessWindow = false;
    private bool waitItemGetWindow = false;

    /// <summary>
    /// Order matters because giveItemId stores a list index and GetItemCheckAll picks the first due
    /// entry: the 5-entry reward is offered before the 10- and 20-entry ones.
    /// </summary>
    List<ItemGetInfo> itemGetInfoList = new List<ItemGetInfo>
    {
        new ItemGetInfo { getItem = GiveItemType.animals, id = 11, collectionNum = 5, spriteName = "chara_11_1" },
        new ItemGetInfo { getItem = GiveItemType.animals, id = 18, collectionNum = 10, spriteName = "chara_18_1" },
        new ItemGetInfo { getItem = GiveItemType.animals, id = 19, collectionNum = 20, spriteName = "chara_19_1" },
    };


    public static int Collection_Type_Num = 48;

    public enum Condition
    {
        None = -1,

        Strok = 0,
        Eat,
        Gacha,

        Max,
    }

    public enum CollectionType
    {
        Cookie1 = 0,
        Cookie2,
        Cookie3,
        Cookie4,

        Donut1,
        Donut2,
        Donut3,
        Donut4,

        Cupcake1,
        Cupcake2,
        Cupcake3,
        Cupcake4,

        Tiramisu1,
        Tiramisu2,
        Tiramisu3,
        Tiramisu4,

        Cake1,
        Cake2,
        Cake3,
        Cake4,

        RollCake1,
        RollCake2,
        RollCake3,
        RollCake4,

        Jelly1,
        Jelly2,
        Jelly3,
        Jelly4,

        Tart1,
        Tart2,
        Tart3,
        Tart4,

        Max,
    }

    /// <summary>
    /// Conditions are evaluated here without message windows. Only saves that changed something are
    /// written.
    /// </summary>
    void Start ()
    {
        SetNumConditionAll();
        messageWindowList = Resources.FindObjectsOfTypeAll(typeof(MessageWindow)) as MessageWindow[];
        animalsButton.SetActive(false);
        helpButton.SetActive(true);
    }

    void Update()
    {
        // Any open MessageWindow postpones the queued message, so it never opens on top of another
        // window. Null entries are skipped rather than blocking it.
        if( messageWindowList != null )
        {
            for(int i = 0,max = messageWindowList.Length; i < max; ++i )
            {
                // 見つからなければ無視
                if( messageWindowList[i] == null)
                    continue;

                if( messageWindowList[i].GetWindowActiveInHierarchy())
                    return;
            }
        }
        if( waitMessWindow)
        {
            messageWindow.openFlag = true;
            waitMessWindow = false;
            collectionGetLabel.text = (MainManager.Japanese() == false) ? "Get item!" : "ゲットしたよ！";
        }
    }

    private bool GetCollectionNum( CollectionType type, Condition condition )
    {
        // Owned means a value above zero. An empty list counts as nothing owned.
        if( SaveData.instance.collectionNumList.Count <= 0 || SaveData.instance.collectionNumList [(int)type] <= 0 )
        {
            return false;
        }
        return true;
    }

    public bool SetNumType( CollectionType type,bool window = true)
    {
        // 条件の全てが-1だったら無視し、入手済みであれば無視する
        if( SaveData.instance.mst_collectionList [(int)type] == null 
            || SaveData.instance.collectionNumList [(int)type] != 0 
            || SaveData.instance.mst_collectionList [(int)type].condition == -1
            || SaveData.instance.mst_collectionList [(int)type].condition_value == -1)
        {
            return false;
        }
        Boolean rtn = false;

        switch( (Condition)SaveData.instance.mst_collectionList [(int)type].condition )
        {
            case Condition.Strok:
                break;
            case Condition.Eat:
                break;
            case Condition.Gacha:
                break;
        }

        // On success the entry is stored as 1, which HaveCollectionNum counts. The caller is
        // responsible for saving.
        if( rtn == true)
        {
            SaveData.instance.collectionNumList [(int)type] = 1;
            if( window == true)
            {
                SetMessageWindow( type);
            }
        }
        return rtn;
    }


    private void SetNumConditionAll()
    {
        bool isSave = false;
        for(int i = 0, max = SaveData.instance.mst_collectionList.Count; i < max ; ++i)
        {
            if( SaveData.instance.mst_collectionList[i] == null 
                || SaveData.instance.mst_collectionList[i].condition_value == -1 )
            {
                continue;
            }
            // window is false here, so entries marked at startup queue no message.
            if( SetNumType((CollectionType)i, false ) == true)
            {
                isSave = true;
            }
        }
        if( isSave == true)
        {
            SaveData.instance.Save();
        }
    }

    public void SetNumConditionTypeAll( CollectionManager.Condition cond)
    {
        bool isSave = false;

        for(int i = 0, max = SaveData.instance.mst_collectionList.Count; i < max ; ++i)
        {
            // Only entries whose master condition equals cond are evaluated, and each success may
            // queue a message window.
            if( SaveData.instance.mst_collectionList[i] == null || SaveData.instance.mst_collectionList[i].condition != (int)cond || SaveData.instance.mst_collectionList[i].condition_value == -1 )
            {
                continue;
            }
            if( SetNumType((CollectionType)i ) == true)
            {
                isSave = true;
            }
        }
        if( isSave == true)
        {
            SaveData.instance.Save();
        }

    }

    public void SetMessageWindow( CollectionType type)
    {
        // If the window is already open, the new message is dropped rather than queued.
        if( messageWindow == null || messageWindow.openFlag == true)
            return;
        
        // The sprite name is built from groups of four. For Donut2 (5), 5/4+1 = 2 and 5%4+1 = 2,
        // giving ImageName + "2_2".
        messageSprite.spriteName = CollectionItem.ImageName + ((int)type /4 +1) + "_" + ((int)type %4+1);
        // Only a flag is set here. Update opens the window on a later frame once no other window
        // is active.
        waitMessWindow = true;
    }

    public void SetItemGetWindow(int id)
    {
        itemGetSprite.atlas = (MainManager.instance.catAtlasList).GetAtlas(itemGetInfoList[id].id);
        itemGetSprite.spriteName = itemGetInfoList[id].spriteName;       
        itemGetWindow.openFlag = true;

        waitItemGetWindow = true;
        // The title shows the reward's threshold, for example "10 types collected reward!" for
        // index 1.
        itemGetWindow.titleLabel.text = (MainManager.Japanese() == false) ? itemGetInfoList[id].collectionNum + " types collected reward!" : itemGetInfoList[id].collectionNum + "種類集めた報酬だよ！";
    }

    /// <summary>
    /// id is an index into itemGetInfoList. Returns true only when the owned count reaches the
    /// threshold and the user has no cat with that item_id.
    /// </summary>
    public bool GetItemCheck(int id)
    {
        if( HaveCollectionNum() >= itemGetInfoList[id].collectionNum )
        {
             switch(itemGetInfoList[id].getItem)
             {
                case GiveItemType.animals:
                    for(int i = 0, max = SaveData.instance.tbl_user_catList.Count; i < max ; ++i)
                    {
                        if( SaveData.instance.tbl_user_catList[i] == null)
                        {
                            continue;
                        }
                        if( SaveData.instance.tbl_user_catList[i].item_id == itemGetInfoList[id].id )
                        {
                            return false;
                        }
                    }
                    animalsButton.SetActive(true);
                    helpButton.SetActive(false);

                    // A reward that is already pending is not replaced, so the first due reward is
                    // the one granted.
                    if( giveItemId == -1)
                        giveItemId = id;
                    
                    return true;
             }
        }
        return false;
    }

    // 全部のアイテムが手に入っているのかを確認する
    public void GetItemCheckAll()
    {
        for(int i = 0, max = itemGetInfoList.Count; i < max;++i )
        {
            // Stopping at the first due reward leaves the animals button showing. The buttons are
            // reset only when no reward is due.
            if( GetItemCheck(i) == true)
                return;
        }
        animalsButton.SetActive(false);
        helpButton.SetActive(true);
    }

    // 揃えたコレクションの数を数える
    private int HaveCollectionNum()
    {
        int cnt = 0;
        for(int i = 0, max = SaveData.instance.collectionNumList.Count; i < max; i++)
        {
            if( SaveData.instance.collectionNumList [i] == -1 )
                continue;
            // For example, values [1, 0, -1, 1] count as 2.
            if( SaveData.instance.collectionNumList [i] > 0)
                cnt++;
        }
        return cnt;
    }

    public void GetHamsterCloseButton()
    {
        // Reloading the active scene rebuilds the screen, which runs Start again with the new cat
        // in the save data.
        SceneManager2.instance.Load(Application.loadedLevelName);
    }

    public void OpenHamsterGetWindow()
    {
        if( giveItemId != -1)
        {
            // The reward is granted before the window is shown. Clearing giveItemId afterwards
            // stops a second press from granting it again.
            BuyDiamondWindow.GetItem(BuyDiamondWindow.Category.Cat, itemGetInfoList[giveItemId].id, 1, 0, false);
            SetItemGetWindow(giveItemId);
            giveItemId = -1;
        }
    }
}
