/*
 * Shows a preview of a user-created stage. Init strips newlines, plus signs and double quotes from
 * data and splits it on commas into stagedata, read by DataOffset position. It then sets the
 * producer label and clear badge and builds the block grid by cloning blockBase, which is hidden
 * afterwards. Play hands this preview to the ready window.
 */
using UnityEngine;

public class UserStage : MonoBehaviour
{
	/// <summary>
	/// Field positions in the comma-split stagedata; Total equals the field count.
	/// </summary>
	public enum DataOffset
	{
		BlockColorTotal,
		TouchTotal,
		ScoreTotal,
		Star1,
		Star2,
		TimeTotal,
		ClearBlockExistTotal,
		ClearBlockA,
		ClearBlockB,
		ClearBlockC,
		ReleaseColor1,
		ReleaseColor2,
		ReleaseColor3,
		ReleaseColor4,
		ReleaseColor5,
		ReleaseColor6,
		Blocks,
		Total,
	}
    public UILabel producerNameLabel;
    public CreateBlock blockBase;
    public string[] stagedata;
    public string data;
    public string userName;
    public int id;
    public StageSelectManager stageSelectManager;

    public UILabel rank_num;
    public GameObject rank;

	public GameObject clearBadge;

    /// <summary>
    /// Local-space spacing between cloned blocks, per column and per row.
    /// </summary>
    float blockOffsetX = 17f;
    float blockOffsetY = 17f;

    public void Init()
    {
        // Stripping happens before the split, so these characters never reach any field.
        string setdata = data.Replace("\n", string.Empty);
        setdata = setdata.Replace("+", string.Empty);
        setdata = setdata.Replace("\"", string.Empty);
        stagedata = setdata.Split(',');

        producerNameLabel.text = userName;
		clearBadge.SetActive(SaveData.instance.oRMAccess.GetStageCreatePlay(id));

        blockArrangement();
    }

    public void blockArrangement()
    {
        int XIndexMax = 9;
        // Only rows 1 to 9 are built, with 9 columns each, so the Blocks string needs at least 90
        // characters.
        for (int i = 1; i < 10; i++)
        {
            for (int j = 0; j < XIndexMax; j++)
            {
                // Row i, column j reads character i*9+j, so the first nine characters are never
                // read.
                char data = Get(DataOffset.Blocks)[i * XIndexMax + j];

                CreateBlock clone = BlocksInstantiate(i, j);

                // Digits 0 to 8 set the color directly; any other character goes through
                // SetOtherBlock.
                if (data >= '0' && data <= '8')
                {
                    int index = data - '0';
                    clone.ChangeBubbleColor(index);
                }
                else SetOtherBlock(data, clone);

                // A block still named "block_1_1" gets a random color from 1 to 5, since the
                // integer Random.Range excludes its upper bound.
                if (clone.sprite.spriteName == "block_1_1") clone.sprite.spriteName = "block_" + Random.Range(1, 6) + "_1";
            }
        }

        blockBase.gameObject.SetActive(false);
    }

    private void SetOtherBlock(char data, CreateBlock clone)
    {
        // Letters and symbols map to ids 9 to 23; 'b', 'c' and unlisted characters leave the clone
        // as cloned.
        switch (data)
        {
            case 'a': clone.ChangeBubbleColor(23); break;
            case 'b':
            case 'c': break;
            case 'd': clone.ChangeBubbleColor(9); break;
            case 'e': clone.ChangeBubbleColor(10); break;
            case 'f': clone.ChangeBubbleColor(11); break;
            case 'g': clone.ChangeBubbleColor(12); break;
            case 'h': clone.ChangeBubbleColor(13); break;

            case 'x': clone.ChangeBubbleColor(14); break;
            case 'y': clone.ChangeBubbleColor(15); break;
            case 'z': clone.ChangeBubbleColor(16); break;
            case '&': clone.ChangeBubbleColor(17); break;
            case '%': clone.ChangeBubbleColor(18); break;
            case '種': clone.ChangeBubbleColor(19); break;
            case '!': clone.ChangeBubbleColor(20); break;
            case '#': clone.ChangeBubbleColor(21); break;
            case '$': clone.ChangeBubbleColor(22); break;

        }
    }

    public void Play()
    {
        stageSelectManager.OpenReadyWindow(null, this, null);
    }

    public string Get(DataOffset offset)
    {
        // A data string with fewer fields than the offset throws IndexOutOfRangeException.
        return stagedata[(int)offset];
    }

    private CreateBlock BlocksInstantiate(int i, int j)
    {
        Vector3 pos;
        var clone = Instantiate(blockBase.gameObject).GetComponent<CreateBlock>();
        clone.transform.parent = blockBase.transform.parent;

        pos = clone.transform.localPosition;
        pos.x = blockBase.transform.localPosition.x + blockOffsetX * j;
        // Row 1 sits at blockBase's y and each later row 17 lower; column j shifts 17*j to the
        // right.
        pos.y = blockBase.transform.localPosition.y - blockOffsetY * (i - 1);
        clone.transform.localPosition = pos;

        clone.transform.localScale = blockBase.transform.localScale;
        clone.indexX = j;
        clone.indexY = i;
        return clone;
    }
}
