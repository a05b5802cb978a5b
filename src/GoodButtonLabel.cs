/*
 * Shows, every frame, how many of three daily uses remain; with one used, the English text reads
 * "2 more times today".
 */
using UnityEngine;

public class GoodButtonLabel : MonoBehaviour
{
	public UILabel label;

	// Update is called once per frame
	void Update ()
	{
		if (MainManager.Japanese (false)) {
			label.text = "本日あと" + (3 - SaveData.instance.data.cageGoodNumDaily) + "回";
	
		} else {			
			label.text = (3 - SaveData.instance.data.cageGoodNumDaily) + " more times today";

		}
	}
	
}
