using UnityEngine;

// Only what StageShareButton reads, until issue 6 brings WorldManager.cs into the build; the lead drops this file
// then.
public class WorldManager : MonoBehaviour
{
	public enum Mode
	{
		Normal = 0,
	}

	public static int getStageStarsNum(Mode mode)
	{
		int returnValue = 0;
		for (int i = 0; i < SaveData.instance.data.stageStars.Count; i++)
		{
			returnValue += SaveData.instance.data.stageStars[i];
		}
		return returnValue;
	}
}
