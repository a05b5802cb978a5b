/*
 * One editable cell of a stage editor grid. blockmode indexes three parallel tables, and
 * ChangeBubbleColor(int) stores a new mode, keeps the shared static counters of plates, mode-23
 * blocks and mode-19 flowers in step, then redraws the cell. Clicking a cell applies
 * Palette.SelectMode, or resets the cell to mode 0. The counters are static and shared by every
 * cell. They stay right only if each mode change goes through ChangeBubbleColor(int) and they are
 * reset whenever a grid is rebuilt.
 */
using UnityEngine;

public class CreateBlock : MonoBehaviour
{
    public UISprite sprite;
    public UISprite backGround;
    public UISprite flontSprite;

    public UISprite plateSprite;
    public int plateLife;

    public int indexX;
    public int indexY;

    public int blockmode;
    public static int clearPanelNum = 0;
    public static int clearBlockNum = 0;
    public static int clearFlowerNum = 0;

    /// <summary>
    /// All three tables are indexed by the same mode value, 0 to 23, so an entry added to one must
    /// be added to all. An empty string means that layer is hidden for the mode.
    /// </summary>
    public static readonly string[] ModeString = new string[] {"0","1","2","3","4","5","6","7","8","d","e","f","g","h","x","y","z","&","%","種","!","#","$","a"};
    public static readonly string[] SpriteName = new string[] { "block_1_1", "block_1_1", "block_1_1", "block_11_1", "block_11_1", "block_11_1", "block_1_1", "block_1_1", "block_1_1", "block_20_1", "block_20_1", "block_20_1", string.Empty, "block_19_1", "block_1_1", "block_1_1", "block_23_1", "block_30_1", "block_31_1", "block_35_1", "block_29_1", "block_29_1", "block_29_1", "block_8_1" };
    public static readonly string[] FrontSpriteName = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "block_12_1", "block_12_1", "block_12_1", string.Empty, string.Empty, string.Empty, string.Empty, "block_22_1", "block_27_1", "block_27_1", string.Empty, string.Empty, string.Empty, string.Empty, "num_3", "num_5", "num_7",string.Empty };

    void Start()
    {
        if (blockmode == 0)
        {
        }
    }

    /// <summary>
    /// The counters compare the old and new mode before the assignment. A change from 23 to 5
    /// decrements clearBlockNum, 5 to 23 increments it, and 23 to 23 leaves it unchanged.
    /// </summary>
    public void ChangeBubbleColor(int type)
    {
        if (blockmode == 23 && type != 23)
        {
            clearBlockNum--;
        }
        if (blockmode != 23 && type == 23)
        {
            clearBlockNum++;
        }

        if (blockmode == 19 && type != 19)
        {
            clearFlowerNum--;
        }
        if (blockmode != 19 && type == 19)
        {
            clearFlowerNum++;
        }

        blockmode = type;
        ChangeBubbleColor();
    }

    public void ChangeBubbleColor()
    {
        // Precedence applies indexY % 2 first, which gives a checkerboard. For example, indexX 1
        // and indexY 2 gives (1 + 0) % 2 = 1, so the cell gets bg_block_2.
        if ((indexX + indexY % 2) % 2 != 0)
        {
            backGround.spriteName = "bg_block_2";
        }
        else
        {
            backGround.spriteName = "bg_block";
        }

        if (SpriteName[blockmode] != string.Empty)
        {
            sprite.gameObject.SetActive(true);
            sprite.spriteName = SpriteName[blockmode];
        }
        else
        {
            sprite.gameObject.SetActive(false);
        }

        if (FrontSpriteName[blockmode] != string.Empty)
        {
            flontSprite.gameObject.SetActive(true);
            flontSprite.spriteName = FrontSpriteName[blockmode];
            // Only mode 15 turns the front sprite 90 degrees about z. Every other mode resets the
            // rotation, so a reused cell keeps no leftover turn.
            if (blockmode == 15) { flontSprite.transform.eulerAngles = Vector3.forward * 90f; }
            else { flontSprite.transform.eulerAngles = Vector3.zero; }
        }
        else
        {
            flontSprite.gameObject.SetActive(false);
        }

        // Modes 1, 4, 7 and 10 carry a one-hit plate, and 2, 5, 8 and 11 carry a two-hit plate.
        // clearPanelNum rises only when a cell gains a plate and falls only when it loses one, so
        // switching from mode 1 to mode 2 leaves the count unchanged.
        if (blockmode == 1 || blockmode == 4 || blockmode == 7 || blockmode == 10)
        {
            if (plateLife <= 0)
            {
                clearPanelNum++;
            }
            plateLife = 1;
            plateSprite.spriteName = "block_6_1";
            plateSprite.gameObject.SetActive(true);
        }
        else if (blockmode == 2 || blockmode == 5 || blockmode == 8 || blockmode == 11)
        {
            if (plateLife <= 0)
            {
                clearPanelNum++;
            }
            plateLife = 2;
            plateSprite.spriteName = "block_6_2";
            plateSprite.gameObject.SetActive(true);
        }
        else
        {
            if (plateLife >= 1)
            {
                clearPanelNum--;
            }
            plateLife = 0;
            plateSprite.gameObject.SetActive(false);
        }
    }


    void OnClick()
    {
        // Clicking a cell that already has the selected nonzero mode clears it to 0. Otherwise the
        // cell takes the selected mode, or 0 when SelectMode is zero or negative.
        if (blockmode == Palette.SelectMode)
        {
            if (Palette.SelectMode != 0)
            {
                ChangeBubbleColor(0);
            }
        }
        else
        {
            if (Palette.SelectMode > 0)
            {
                ChangeBubbleColor(Palette.SelectMode);
            }
            else
            {
               ChangeBubbleColor(0);
            }
        }


    }
}
