/*
 * Prepares a stage when the component is enabled or started: it initializes the block manager,
 * hides the result window and logo, labels the stage, hooks up the release bonus and opens an
 * information dialog. Each block release adds score scaled by the combo, plays the combo effect
 * and passes the new score to BreakDoor for score-type doors. Escape toggles the menu window,
 * which pauses blocks and the time gauge while it is open.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {
	
	public BlockManager blockManager;
	
	public ResultWindow resultWindow;
	public UISprite resultLogo;
	public UILabel stageNoLabel;
	
	public MessageWindow menuWindow;
	
	bool timeStopTemp;
	
	public TimeGauge timeGauge;
	public UILabel timeInfLabel;		//タイムの∞用ライン
	
	public Score score;			//スコア値用ライン
	
	public float timeBonus = 0.175f;	//1ブロック開放時の加算時間
	
	public Effect effect;
	
	[HideInInspector]
	public bool resultFlag;
	
	void OnEnable () {
		Init();
	}
	
	// Use this for initialization
	void Start () {
		Init();
	}
	
	protected void Init () {
		InitBlockManager();
		InitWindow();
		InitBlockReleaseBonus();
		
		MainManager.instance.OpenInformationDialog( 1 );
	}
	
	// Update is called once per frame
	protected void Update () {
		UpdateMenuWindow();
	}
	
	private void InitBlockManager () {
		blockManager.Init();
	}

	private void InitWindow () {
		resultWindow.InitOpenAnimation();
		resultLogo.gameObject.SetActive( true );
		resultLogo.alpha = 0f;
		
		if ( StageData.EndlessEventFlag == true ) {	//イベントなら
			stageNoLabel.text = "Event";
		} else {
			stageNoLabel.text = "stage" + WorldManager.GetStageNumber();			//ステージの番号を入れていく
		}
	}
	
	protected void Stop () {
		blockManager.stopFlag = true;		//ブロックの動きを止める
		// The gauge's earlier stop state is saved so StopFinish restores it rather than forcing
		// the gauge to run; a gauge still stopped from InitBlockReleaseBonus stays stopped.
		timeStopTemp = timeGauge.stop;
		timeGauge.stop = true;
	}
	
	protected void StopFinish () {
		blockManager.stopFlag = false;		//ブロックの動きを再開する
		timeGauge.stop = timeStopTemp;
	}
	
	/**
	 * ブロックの解放ボーナス
	 * 
	 */
	void InitBlockReleaseBonus () {
		// Init can run twice (OnEnable and then Start), so the bonus is removed before it is added
		// to keep a single subscription.
		blockManager.blockReleaseFuncs.Remove( BlockReleaseBonus );
		blockManager.blockReleaseFuncs.Add( BlockReleaseBonus );
		
		score.currentValue = 0;
		
		timeGauge.stop = true;
		
	}
	
	void BlockReleaseBonus () {
		// With releaseScore 10 and comboCount 3, one release adds 30.
		score.currentValue += blockManager.releaseScore * blockManager.comboCount;
		effect.TweenEffect( blockManager.comboCount );
		
		blockManager.BreakDoor( null, score.currentValue, LockDoor.LockType.Score );
	}
	
	void UpdateMenuWindow () {
		if ( Input.GetKeyDown(KeyCode.Escape) ) {	// Escapeキーが押されたら
			if ( resultWindow.gameObject.activeSelf == false && resultFlag == false ) {
				if ( menuWindow.openFlag == true ) {
					menuWindow.Close();
					StopFinish();
				} else {
					// The menu opens only if blocks are not already stopped, so Stop never
					// overwrites the saved gauge state with a pause of its own.
					if ( blockManager.stopFlag == false ) {
						menuWindow.Open();
						Stop();
					}
				}
			}
		}
	}
}
