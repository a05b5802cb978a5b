/*
 * Builds and manages the stage editor grid. StartCreate sets the StageModeManager flags and zeroes
 * the CreateBlock counters. For each interior row it then clones blockBase into a cell, positions
 * the cell and sets its mode from the stage's block string. Digits map straight to modes 0 to 8,
 * and other characters go through SetOtherBlock. CheckClearBlock tests whether a mode-23 block has
 * a path downward, and Clear resets every interior cell. Rows 0 and numY-1 are never created, so
 * they stay null in blocks.
 */
using UnityEngine;

public class CreateBlockManager : MonoBehaviour
{

    /// <summary>
    /// Indexed as [row, column]: the first index runs to numY and the second to numX.
    /// </summary>
    public CreateBlock[,] blocks;

    public CreateBlock blockBase;

    public int numX;
    public int numY;

    protected float bubbleOffsetY = 52;
    protected float bubbleOffsetX = 52;


    public void StartCreate()
    {
        StageModeManager.CreateFlag = false;
        StageModeManager.SelectFlag = false;
        StageModeManager.TryFlag = true;

        Application.targetFrameRate = 60;

        blocks = new CreateBlock[numY, numX];

        CreateBlock.clearPanelNum = 0;
        CreateBlock.clearBlockNum = 0;
        CreateBlock.clearFlowerNum = 0;

        for (int i = 1; i < numY - 1; i++)
        {
            for (int j = 0; j < numX; j++)
            {
                // The stage number is 1-based, hence the minus one. Characters are read row by
                // row, numX per row, so with numX 9 the cell at (2,3) reads character 21. The
                // string must hold at least (numY-1)*numX characters.
                char stringChara = StageData.Get(WorldManager.GetStageNumber() - 1, StageData.DataOffset.Blocks)[i * numX + j];
                BlocksInstantiate(i, j);
                if (stringChara >= '0' && stringChara <= '8')
                {
                    int type = stringChara - '0';

                    blocks[i, j].ChangeBubbleColor(type);
                }
                else
                {
                    // A character not listed in SetOtherBlock makes no ChangeBubbleColor call, so
                    // the cell keeps the mode it was cloned with.
                    SetOtherBlock(stringChara, i, j);
                }
            }
        }




        // The template is hidden only after all clones are made from it.
        blockBase.gameObject.SetActive(false);
    }


    void SetOtherBlock(char data, int i, int j)
    {

        // Each character maps to its position in CreateBlock.ModeString, so 'd' at index 9 becomes
        // mode 9.
        switch (data)
        {
            case 'd':
                blocks[i, j].ChangeBubbleColor(9);
                break;
            case 'e':
                blocks[i, j].ChangeBubbleColor(10);
                break;
            case 'f':
                blocks[i, j].ChangeBubbleColor(11);
                break;
            case 'g':
                blocks[i, j].ChangeBubbleColor(12);
                break;
            case 'h':
                blocks[i, j].ChangeBubbleColor(13);
                break;
            case 'x':
                blocks[i, j].ChangeBubbleColor(14);
                break;
            case 'y':
                blocks[i, j].ChangeBubbleColor(15);
                break;
            case 'z':
                blocks[i, j].ChangeBubbleColor(16);
                break;
            case '&':
                blocks[i, j].ChangeBubbleColor(17);
                break;
            case '%':
                blocks[i, j].ChangeBubbleColor(18);
                break;
            case '種':
                blocks[i, j].ChangeBubbleColor(19);
                break;
            case '!':
                blocks[i, j].ChangeBubbleColor(20);
                break;
            case '#':
                blocks[i, j].ChangeBubbleColor(21);
                break;
            case '$':
                blocks[i, j].ChangeBubbleColor(22);
                break;
            case 'a':
                blocks[i, j].ChangeBubbleColor(23);
                break;
        }

    }

    /// <summary>
    /// Returns true when some mode-23 cell has nothing but mode-12 cells below it, down to the last
    /// created row. For example, with numY 10, a block at row 5 with mode 12 in rows 6, 7 and 8
    /// returns true, and a block at row 8 returns true at once because row 9 is null.
    /// </summary>
    public bool CheckClearBlock()
    {
        for (int i = 1; i < numY - 1; i++)
        {
            for (int j = 0; j < numX; j++)
            {
                if (blocks[i, j].blockmode != 23)
                {
                    continue;
                }

                int index = i + 1;

                while (i < numY - 1)
                {
                    if (blocks[index, j] == null)
                    {
                        return true;
                    }
                    else if (blocks[index, j].blockmode != 12)
                    {
                        // Any other mode below stops the scan of this column and moves on to the
                        // next cell.
                        break;
                    }
                    else
                    {
                        if (index + 1 >= numY - 1)
                        {
                            return true;
                        }

                        index++;
                    }
                }
            }
        }
        return false;

    }


    void BlocksInstantiate(int i, int j)
    {
        if (blocks[i, j] == null)
        {
            // An existing cell is reused, so calling StartCreate again repositions cells instead
            // of duplicating them. New clones share blockBase's parent.
            blocks[i, j] = Instantiate(blockBase.gameObject).GetComponent<CreateBlock>();
            blocks[i, j].transform.parent = blockBase.transform.parent;
        }
        Vector3 blockPos = blocks[i, j].transform.localPosition;
        Vector3 blockBasePos = blockBase.transform.localPosition;

        // Cells are spaced 52 units apart, and row 1 sits level with the template. Cell (3,2)
        // lands at template x + 104, y - 104.
        blockPos.x = blockBasePos.x + bubbleOffsetX * j;
        blockPos.y = blockBase.transform.localPosition.y - bubbleOffsetY * (i - 1);

        blocks[i, j].transform.localPosition = blockPos;
        blocks[i, j].transform.localScale = blockBase.transform.localScale;
        blocks[i, j].sprite.transform.localEulerAngles = Vector3.zero;
        blocks[i, j].indexX = j;
        blocks[i, j].indexY = i;
        blocks[i, j].name = "Block" + i + "_" + j;
    }

    public void Clear()
    {
        for (int i = 1; i < numY - 1; i++)
        {
            for (int j = 0; j < numX; j++)
            {
                blocks[i, j].ChangeBubbleColor(0);
            }
        }

        // The counters are zeroed after the loop because ChangeBubbleColor(0) itself adjusts them
        // while plates and blocks are removed.
        CreateBlock.clearPanelNum = 0;
        CreateBlock.clearBlockNum = 0;
        CreateBlock.clearFlowerNum = 0;
    }


}
