/*
 * Drives an on-screen dog sprite as a small state machine keyed by ActionType, plus one per-scene
 * routine chosen in Start from the loaded scene name. Each state has an entry routine, run once by
 * SetActionType, and a per-frame routine, both held in lists indexed by the enum's integer value.
 * Update calls the scene routine first, then the current state's per-frame routine. On the
 * stage-select scene the dog chases the icon of the current stage and switches between walking and
 * idle; in the game scenes it starts hidden.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Dog : MonoBehaviour
{
	
	// singleton
	public static Dog instance;

	/// <summary>
	/// Assigned only in Start and called by Update without a null check, so it depends on Start
	/// running before the first Update.
	/// </summary>
	private System.Action sceneUpdate;

	/*
	 * ここから犬の行動制御
	 */
	
	public UISprite sprite;
	public GameObject animationLayer;

	private ActionType actionTypeValue = ActionType.Neutral;
	/// <summary>
	/// The order of these values must match the order of both lists built in InitActionType,
	/// because the enum is cast to int to index them.
	/// </summary>
	public enum ActionType{
		None,
		Neutral,
		StageSelectNeutral,
		Walk,
		ComboAction,
	}
	public ActionType actionType{
		get{ return actionTypeValue; }
		set{ SetActionType( value ); }
	}
	private float animationTimer = 0.0f;
	private List<Action> actionRunList = new List<Action>();
	private List<Action> actionUpdateList = new List<Action>();
	
	
	/*
	 * ここからステージセレクト用情報
	 */
	private int currentStage = -1;
	private GameObject currentStageIcon;
	private Vector3 movePosition;
	public Camera stageIconCamera;
	
	
	
	
	
	
	void Awake()
	{
		instance = this;
	}
	void Start()
	{
		InitActionType();
		// Names are matched exactly; any other scene gets a no-op scene routine but still runs the
		// current state's per-frame routine.
		switch( Application.loadedLevelName )
		{
		case "StageSelect000":
			InitStageSelect();
			break;
		case "Stage":
		case "Endress":
		case "Classic":
			InitGame();
			break;
		default:
			sceneUpdate = ActionDummy;
			break;
		}
	}
	void Update()
	{
		sceneUpdate();
		actionUpdateList[ (int)actionTypeValue ]();
	}
	
	
	
	
	/*
	 * アクション用の関数
	 */
	private void InitActionType()
	{
		actionRunList = new List<Action>()
		{
			RunNone,
			RunNeutral,
			RunStageSelectNeutral,
			RunWalk,
			RunComboAction,
		};
		actionUpdateList = new List<Action>()
		{
			ActionDummy,
			UpdateNeutral,
			UpdateStageSelectNeutral,
			UpdateWalk,
			UpdateComboAction,
		};
	}
	/// <summary>
	/// Alpha and scale are reset before the entry routine so a fade or squash from the previous
	/// state never carries over. Setting the same state again reruns its entry routine.
	/// </summary>
	public void SetActionType( ActionType actionType )
	{
		actionTypeValue = actionType;
		sprite.alpha = 1.0f;
		animationLayer.transform.localScale = Vector3.one;
		actionRunList[ (int)actionTypeValue ]();
	}
	
	
	// 定義
	private void ActionDummy()
	{
	}
	
	
	// 非表示
	private void RunNone()
	{
		sprite.spriteName = "animals_1";
		// A near-zero scale hides the dog without deactivating the object; the next SetActionType
		// restores full scale.
		animationLayer.transform.localScale = Vector3.one*0.00001f;
	}
	
	// 通常
	private void RunNeutral()
	{
		animationTimer = 0.0f;
		sprite.spriteName = "animals_1";
	}
	private void UpdateNeutral()
	{
		animationTimer += Time.deltaTime;
		// |sin(6πt)| repeats every 1/6 s, so the height bounces up to 5% six times a second.
		// Unlike the other states, the timer here is never wrapped.
		animationLayer.transform.localScale = new Vector3( 1.0f, 1.0f+0.05f*Mathf.Abs(Mathf.Sin(animationTimer*Mathf.PI*2*3)), 1.0f );
	}
	
	// セレクト待機
	private void RunStageSelectNeutral()
	{
		animationTimer = 0.0f;
		sprite.spriteName = "frame_6_9";
	}
	private void UpdateStageSelectNeutral()
	{
		// The timer wraps within 0 to 1, and |sin(2πt)| gives two 5% bounces per second.
		animationTimer += Time.deltaTime*1;
		if( animationTimer > 1.0f )
		{
			animationTimer -= 1.0f;
		}
		animationLayer.transform.localScale = new Vector3( 1.0f, 1.0f+0.05f*Mathf.Abs(Mathf.Sin(animationTimer*Mathf.PI*2*1)), 1.0f );
	}
	
	// 走り中
	private void RunWalk()
	{
		animationTimer = 0.0f;
		sprite.spriteName = "animals_7";
	}
	private void UpdateWalk()
	{
		// At double speed one cycle takes 0.5 s, so the two frames alternate every 0.25 s.
		animationTimer += Time.deltaTime*2;
		if( animationTimer > 1.0f )
		{
			animationTimer -= 1.0f;
		}
		if( animationTimer > 0.5f )
		{
			sprite.spriteName = "animals_3";
		}
		else
		{
			sprite.spriteName = "animals_7";
		}
	}
	
	// コンボ中
	private void RunComboAction()
	{
		animationTimer = 0.0f;
		// Repeated combo entries step the sprite from animals_1 to 2 to 4 to 6, and only the first
		// step slides in from 200 right and 200 down. Any other name picks a random animals_1 to
		// animals_7, since Range with ints excludes the upper bound.
		switch( sprite.spriteName )
		{
		case "animals_1":
			sprite.spriteName = "animals_2";
			iTween.MoveFrom( this.gameObject, new Hashtable(){
				{ "islocal", true },
				{ "position", gameObject.transform.localPosition+new Vector3(200,-200,0) },
				{ "time", 0.7f },
				{ "easetype", iTween.EaseType.easeInOutBack },
			} );
			break;
		case "animals_2":
			sprite.spriteName = "animals_4";
			break;
		case "animals_4":
			sprite.spriteName = "animals_6";
			break;
		default:
			sprite.spriteName = "animals_"+UnityEngine.Random.Range(1,8);
			break;
		}
		iTween.ScaleFrom( this.gameObject, new Hashtable(){
			{ "islocal", true },
			{ "scale", new Vector3(1.1f,1.1f,1.0f) },
			{ "time", 0.3f },
			{ "easetype", iTween.EaseType.easeInOutBack },
		} );
	}
	private void UpdateComboAction()
	{
		animationTimer += Time.deltaTime;
		// After 2 s the alpha drops at 2 per second, so the fade takes about 0.5 s. Switching to
		// None then restores alpha but hides the dog by scale.
		if( animationTimer > 2.0f )
		{
			sprite.alpha -= Time.deltaTime*2;
		}
		if( sprite.alpha <= 0.0f )
		{
			SetActionType( ActionType.None );
		}
	}
	
	
	/*
	 * ここからセレクト中の挙動
	 */
	private void InitStageSelect()
	{
		sceneUpdate = UpdateStageSelect;
		SetActionType( ActionType.StageSelectNeutral );
		transform.position = stageIconCamera.transform.position;
		// The dog is placed at the camera's position, then its local z is flattened to 0.
		transform.localPosition = new Vector3( transform.localPosition.x, transform.localPosition.y , 0.0f );
	}
	private void UpdateStageSelect()
	{
		// アイコンを追いかける
		if( currentStage != WorldManager.GetStageNumber() )
		{
			currentStage = WorldManager.GetStageNumber();
			// The icon is looked up by the stage number padded to three digits, for example stage
			// 7 finds "007", and only when the number changes.
			currentStageIcon = GameObject.Find( currentStage.ToString("000") );
		}
		if( currentStageIcon != null )
		{
			Vector3 destination = currentStageIcon.transform.position+new Vector3(0.15f,0.15f,0);
			// Each frame moves 10% of the remaining gap, capped at 0.1 units. For example, a gap
			// of 2 units gives 0.2, which is capped to 0.1.
			movePosition = ( destination-transform.position )*0.1f;
			if( Vector3.Distance( Vector3.zero, movePosition ) > 0.1f )
			{
				movePosition = movePosition.normalized*0.1f;
			}
			transform.position += movePosition;
			movePosition *= 0.8f;
			// A threshold of 0.01 units separates walking from idling. Only one of these two
			// checks can switch in a frame, because each requires the state the other one sets.
			if( actionType == ActionType.StageSelectNeutral && Vector3.Distance( transform.position, destination ) > 0.01f )
			{
				SetActionType( ActionType.Walk );
			}
			if( actionType == ActionType.Walk && Vector3.Distance( transform.position, destination ) <= 0.01f )
			{
				SetActionType( ActionType.StageSelectNeutral );
			}
		}
	}
	
	private void InitGame()
	{
		sceneUpdate = UpdateGame;
		SetActionType( ActionType.None );
	}
	private void UpdateGame()
	{
	}
}
