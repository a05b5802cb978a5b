/*
 * Shows the enhanced-training level, the experience gained within it and a fill meter from
 * SaveData's total experience and trainingList thresholds, hiding itself in visit mode.
 */
using UnityEngine;

public class TrainingLevelMeter : MonoBehaviour {

	public TrainingLevelManager	trainingLevelManager	= null;
	public UILabel				nowLevel				= null;
	public UILabel				empirical				= null;
	public UISprite				meterSprite				= null;

	// Use this for initialization
	void Start () {
		
		if (VisitManager.VisitMode){
			this.gameObject.SetActive(false);
			return;
		}
		
		UpdateLevel();
	}
	
	public void UpdateLevel(){
		
		// Zero-based index into trainingList for the current level.
		int	changeLevel	= TrainingLevelManager.ChangeLevelNum() - 1;
		int dividend;
		int divisor;
		
		if (changeLevel > 0)
		{
			// Example: total 150, previous threshold 100, current 300 gives 50 of 200, so the
			// meter fills to 0.25.
			dividend	= SaveData.instance.data.trainingExp - SaveData.instance.trainingList[changeLevel-1].exp;
			divisor		= SaveData.instance.trainingList[changeLevel].exp - SaveData.instance.trainingList[changeLevel-1].exp;
		}
		else
		{
			dividend	= SaveData.instance.data.trainingExp;
			divisor		= SaveData.instance.trainingList[changeLevel].exp;
		}
		
		//	強化練習Lv表示を更新
		nowLevel.text	= (changeLevel+1).ToString();
		
		// A divisor of zero or less shows MAX and a full meter without dividing.
		if (divisor > 0)
		{
			empirical.text	= dividend.ToString();
		}
		else
		{
			empirical.text	= "MAX";
		}

		meterSprite.fillAmount	= divisor > 0 ? (float)dividend/(float)divisor : 1f;
	}
}
