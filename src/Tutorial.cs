using UnityEngine;
using System.Collections.Generic;
using System;
using ObveZa.MonoBehaviour.WWW.Json;

public class Tutorial : MonoBehaviour 
{
	public StageModeManager stageModeManager;
	public BlockManager blockManager;
	public MessageWindow messageWindow;
	public GameObject messageObject;
	public GameObject fillter;
	public GameObject menuFillter;
	private Vector3 vecTemp = new Vector3();
	/// <summary>
	/// Finger sprites that share one path; the finger at index i trails the first by 0.2 seconds of
	/// the loop.
	/// </summary>
	public List<UISprite> fingerList = new List<UISprite>();
	/// <summary>
	/// Number of finished combos reported through the ComboFinish* callbacks on this stage; the
	/// phase thresholds 1, 2 and 3 compare against it, and nothing here lowers it.
	/// </summary>
	private int count = 0;
	/// <summary>
	/// One-shot request: the tutorial setup sets it, and the next matching Update* clears it after
	/// raising the relevant blocks once.
	/// </summary>
	private bool flag = false;
	private JsonOperation operation = new JsonOperation();
	/// <summary>
	/// When true, UpdateFinger sweeps the fingers along the path; when false they stay where
	/// SetFinger placed them.
	/// </summary>
	private bool fingerMoveFlag = false;
	/// <summary>
	/// Seconds into the current one-second finger loop; SetFinger resets it to 0, and so does
	/// passing 1.
	/// </summary>
	private float fingerMoveLoopTimer = 0.0f;
	/// <summary>
	/// Parent of the finger sprites; its active state switches the finger hint on and off.
	/// </summary>
	public GameObject fingers;
	private Vector3 fingerStartPosition;
	private Vector3 fingerGoalPosition;
	
	//--------------
	private Action updateFunc = null;
	
	/// <summary>
	/// The swap-success entry registered most recently, kept so that SwapSuccessTutorial can remove
	/// exactly that entry from the list.
	/// </summary>
	private CallMethod swapSuccessCallMethod = null;
	/// <summary>
	/// Set by SwapSuccessTutorial and never cleared here; once true, the Update* phases stop
	/// re-applying their hint highlights.
	/// </summary>
	private bool swapSuccess = false;
	
	/// <summary>
	/// Snapshot of SaveData's hammerPoint taken in TutorialHammer; any later difference counts as
	/// the hammer having been used.
	/// </summary>
	private int hammerPoint = 0;
	/// <summary>
	/// hammerObject's local position before TutorialHammer pushes it back, restored once the hammer
	/// is picked.
	/// </summary>
	private Vector3 hammerPos;
	
	//ギミックチュートリアル
	[SerializeField]
	private GameObject gimmickTutorial = null;
	/// <summary>
	/// Receives the resource name chosen by InitTutorialGimmick through Set; when left unassigned
	/// it is skipped.
	/// </summary>
	[SerializeField]
	private ResourcesBytesLoader gimmickTutorialResources = null;
	
	/// <summary>
	/// Points updateFunc at the empty UpdateDummy before the first frame, because Update invokes
	/// the delegate with no null check and the field starts out null.
	/// </summary>
	void Start()
	{
		updateFunc = UpdateDummy;
	}
	
	/// <summary>
	/// Arms the tutorial for the current stage. It first falls back to UpdateDummy and closes the
	/// message window, so nothing from an earlier setup stays active. Each tutorial setup returns
	/// at once unless StageData.stageNumber equals its own stage and stageStars has fewer entries
	/// than that number.
	/// </summary>
	public void Init()
	{
		updateFunc = UpdateDummy;
		
		messageWindow.openFlag = false;
		
		if(WorldManager.worldMode == WorldManager.Mode.Normal)
		{
			// Endless-event stages get no tutorial, even on low stage numbers.
			if(StageData.EndlessEventFlag == true)
			{
				return;
			}
			
			// On stage numbers 1 to 7 the footer item object stays hidden for the whole stage.
			if(StageData.stageNumber < 8)
			{
				stageModeManager.footerItem.SetActive(false);
			}
			
			// The stage numbers tested by these calls (1, 2, 7, 3, 5, 4, 6, 8, 10, 15, 37, and
			// 336, 378, 401 in the gimmick switch) are all different, so at most one of them sets
			// updateFunc.
			InitTutorial001();
			InitTutorial002();
			InitTutorial003();
			
			TutorialSame4();
			TutorialSame5();
			TutorialBomb();
			TutorialSpecial();
			TutorialHammer();
			
			InitTutorial010();
			InitTutorial015();
			InitTutorial037();
			
			InitTutorialGimmick();
		}
		else if(WorldManager.worldMode == WorldManager.Mode.Difficult)
		{
			if(StageData.EndlessEventFlag == true)
			{
				return;
			}
			
			// Difficult mode has only this tutorial, keyed on DifficultStageData and the difficult
			// star list instead of StageData.
			InitTutorialDifficult001();
		}
	}
	
	void Update()
	{
		// The active phase runs first, then the finger sprites are advanced for this frame.
		updateFunc();
		UpdateFinger();
		
		//ハンマーチュートリアルをクリアしていなければ出さない
		if(SaveData.instance.data.stageStars.Count < 8)
		{
			stageModeManager.shuffleObject.SetActive(false);
			stageModeManager.skillCatObject.SetActive(false);
			stageModeManager.footerBackground.SetDimensions(88, stageModeManager.footerBackground.height);
		}
	}
	
	/// <summary>
	/// Idle phase; assigning it to updateFunc is how a tutorial ends.
	/// </summary>
	void UpdateDummy()
	{}
	
	//----------------------------
	void UpdateFinger()
	{
		// Nothing moves while the fingers object is missing or inactive; this is how
		// UpdateTutorialHammer stops the animation.
		if(fingers == null || !fingers.activeSelf)
		{
			return ;
		}
		
		if(fingerMoveFlag)
		{
			// Moves each finger from fingerStartPosition toward fingerGoalPosition on a one-second
			// loop, each finger 0.2 behind the one before. For example, with the timer at 0.5,
			// finger 0 is half way, finger 2 is at 0.5 - 0.4 = 0.1 of the way, and finger 3 is at
			// -0.1, clamped to 0, so it waits at the start.
			fingerMoveLoopTimer += Time.deltaTime;
			
			// Past one second the timer wraps to 0, which restarts the sweep from the start point.
			if(fingerMoveLoopTimer > 1.0f)
			{
				fingerMoveLoopTimer = 0.0f;
			}
			
			for(int i=0; i<fingerList.Count; ++i)
			{
				float value = fingerMoveLoopTimer - 0.2f * i;
				
				if(value > 1.0f)
				{
					--value;
				}
				
				// A finger whose delay has not yet elapsed in this loop is held at the start
				// rather than placed behind it.
				if(value < 0.0f)
				{
					value = 0.0f;
				}
				
				fingerList[i].transform.localPosition = fingerStartPosition + value * (fingerGoalPosition - fingerStartPosition);
			}
		}
	}
	void SetFinger(Vector3 startPos, Vector3 goalPos, Vector3 rot, bool moveFlag)
	{
		// Shows the finger group, snaps every finger to startPos with rotation rot, and stores the
		// path for UpdateFinger. With moveFlag false the fingers stay at startPos; passing the
		// same point as start and goal also keeps them still.
		if(fingers == null)
		{
			return ;
		}
		
		fingers.SetActive(true);
		
		for(int i=0; i<fingerList.Count; ++i)
		{
			fingerList[i].transform.localPosition = startPos;
			fingerList[i].transform.localEulerAngles = rot;
		}
		
		fingerStartPosition = startPos;
		fingerGoalPosition = goalPos;
		fingerMoveFlag = moveFlag;
		
		// Restarting the timer makes all fingers begin the new sweep together.
		fingerMoveLoopTimer = 0.0f;
	}
	
	//------------------------------
	//-----------------------一回目以降は出さない
	void InitTutorial001()
	{
		// Stage 1 tutorial, which needs stageStars to be empty. It hides the footer, shows the
		// "line up 3" message, sets a 0.1 second hint delay, starts a downward finger swipe and
		// registers judge-timing, combo-finish, clear and swap-success callbacks by method name.
		if(StageData.stageNumber != 1 || SaveData.instance.data.stageStars.Count >= 1)
		{
			return;
		}
		
		stageModeManager.footerItem.SetActive(false);
		
		updateFunc = UpdateTutorial001;
		
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese()?"色を3つそろえよう！":"Line up 3 marks.";
		
		//--------ヒント演出
		blockManager.hintTime = 0.1f;
		
		// Sends a Tapjoy tracking event for this tutorial.
		TapjoyUnity.Tapjoy.TrackEvent("Tutorial 13", 0);
		
		//----------------
		SetFinger(new Vector3(84,43,0), new Vector3(84,-13.5f,0), Vector3.forward*60, true);
		
		// Only the swap-success entry is later removed, by SwapSuccessTutorial; these entries stay
		// in their lists.
		blockManager.judgeTimingCallMethodList.Add(new CallMethod(this.gameObject, "JudgeTimingTutorial001", ""));
		blockManager.comboFinishCallMethodList.Add(new CallMethod(this.gameObject, "ComboFinishTutorial001", ""));
		stageModeManager.clearCallMethodList.Add(new CallMethod(this.gameObject, "FinishTutorial001", ""));
		
		//----------------
		blockManager.swapSuccessCallMethodList.Add(
			swapSuccessCallMethod = new CallMethod(this.gameObject, "SwapSuccessTutorial", ""));
	}
	void UpdateTutorial001()
	{
		// Phase 1 of stage 1, run every frame. It does nothing once resultFlag is set and hands
		// over to phase 2 after the first finished combo. Until the player's first swap, it keeps
		// pinning the hint to blocks[4,5] and blocks[5,5].
		if(stageModeManager.resultFlag)
		{
			return;
		}
		
		// count is raised by ComboFinishTutorial001, so this branch runs on the first frame after
		// a combo ends.
		if(count >= 1)
		{
			//-------演出戻す
			blockManager.hintTime = 5.0f;
			
			InitUpdateTutorial001_02();
			updateFunc = UpdateTutorial001_02;
			return;
		}
		
		//--------------
		if(swapSuccess == true)
		{
			return ;
		}
		
		//--------ヒント演出
		blockManager.hintBlockA = blockManager.blocks[4,5];
		blockManager.hintBlockB = blockManager.blocks[5,5];
		
		// Depth 20 lifts the pair, blocks[5,3] and blocks[5,4] above the rest of the board, with
		// the hint mark at 22 on top. The loop then sets catchForgive true for the hint pair only
		// and false for every other block.
		if(blockManager.hintBlockA != null)
		{
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockB.sprite.depth = 20;
			
			blockManager.blocks[5,3].sprite.depth = 20;
			blockManager.blocks[5,4].sprite.depth = 20;
			
			blockManager.hintMark.depth = 22;
			
			// The outer loop walks columns up to blockTotalX and the inner one rows up to
			// blockTotalY, so blocks is indexed [row, column].
			for(int i=0; i<blockManager.blockTotalX; ++i)
			{
				for(int j=0; j<blockManager.blockTotalY; ++j)
				{
					if(blockManager.blocks[j,i] != blockManager.hintBlockA && 
						blockManager.blocks[j,i] != blockManager.hintBlockB)
					{
						blockManager.blocks[j,i].catchForgive = false;
					}
					else
					{
						blockManager.blocks[j,i].catchForgive = true;
					}
				}
			}
		}
		
		// The message reopens only while the board is idle: no released blocks and no combo in
		// progress.
		if(blockManager.releaseTotal == 0 && blockManager.comboCount == 0)
		{
			messageWindow.openFlag = true;
		}
	}
	void InitUpdateTutorial001_02()
	{
		// Sets up stage 1 phase 2: a score message moved 225 units up and a still finger at (4,
		// 333) with no rotation. It does nothing once resultFlag is set.
		if(stageModeManager.resultFlag)
		{
			return;
		}
		
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese()?"スコアを稼ごう！":"Let's increase the score.";
		
		//---------
		messageObject.transform.localPosition = Vector3.up*225;
		
		SetFinger(new Vector3(4, 333, 0), Vector3.zero, Vector3.zero, false);
		
		flag = true;
	}
	void UpdateTutorial001_02()
	{
		// Waits for a click while the message is open. The click closes the message and drops each
		// block with plateLife above 0 back to depth 0.
		if(messageWindow.openFlag == true && Input.GetMouseButtonDown(0))
		{
			messageWindow.openFlag = false;
			
			for(int i=0; i<blockManager.blockTotalY; ++i)
			{
				for(int j=0; j<blockManager.blockTotalX; ++j)
				{
					if(blockManager.blocks[i,j].plateLife > 0)
					{
						blockManager.blocks[i,j].sprite.depth = 0;
					}
				}
			}
		}
	}
	
	void JudgeTimingTutorial001()
	{
		// Judge-timing callback for stage 1. It lowers every block to depth 0, makes every block
		// catchable again (undoing the lock left by SwapSuccessTutorial) and closes the message.
		for(int i=0; i<blockManager.blockTotalY; ++i)
		{
			for(int j=0; j<blockManager.blockTotalX; ++j)
			{
				blockManager.blocks[i,j].sprite.depth = 0;
				
				blockManager.blocks[i,j].catchForgive = true;
			}
		}
		
		messageWindow.openFlag = false;
	}
	void ComboFinishTutorial001()
	{
		// The combo count raised here is what moves UpdateTutorial001 on to phase 2.
		++count;
	}
	
	void FinishTutorial001()
	{}
	
	//------------------------------
	void InitTutorial002()
	{
		// Stage 2 tutorial, armed only while stageStars has fewer than 2 entries. The message
		// opens at once, and UpdateTutorial002 raises the plate blocks on its first frame.
		if(StageData.stageNumber != 2 || SaveData.instance.data.stageStars.Count >= 2)
		{
			return;
		}
		
		TapjoyUnity.Tapjoy.TrackEvent("Tutorial 14", 0);
		
		InitUpdateTutorial002();
		updateFunc = UpdateTutorial002;
		
		stageModeManager.clearCallMethodList.Add(new CallMethod(this.gameObject, "FinishTutorial002", ""));
	}
	void InitUpdateTutorial002()
	{
		// Opens the "break the background panel" message and sets flag, so the next
		// UpdateTutorial002 frame raises the plate blocks once. Nothing happens when resultFlag is
		// already set.
		if(stageModeManager.resultFlag)
		{
			return;
		}
		
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese()?"後ろのパネルを壊そう！":"Break the background panel.";
		flag = true;
	}
	void UpdateTutorial002()
	{
		// Runs once: blocks with plateLife above 0 get sprite depth 21 over their plate sprite at
		// 20, so both show above the board.
		if(flag)
		{
			for(int i=0; i<blockManager.blockTotalY; ++i)
			{
				for(int j=0; j<blockManager.blockTotalX; ++j)
				{
					if(blockManager.blocks[i,j].plateLife > 0)
					{
						blockManager.blocks[i,j].sprite.depth = 21;
						blockManager.blocks[i,j].plateSprite.depth = 20;
					}
				}
			}
			
			flag = false;
		}
		
		// A click while the message is open closes it and returns those blocks to 0 and their
		// plates to -1.
		if(messageWindow.openFlag == true && Input.GetMouseButtonDown(0))
		{
			messageWindow.openFlag = false;
			
			for(int i=0; i<blockManager.blockTotalY; ++i)
			{
				for(int j=0; j<blockManager.blockTotalX; ++j)
				{
					if(blockManager.blocks[i,j].plateLife > 0)
					{
						blockManager.blocks[i,j].sprite.depth = 0;
						blockManager.blocks[i,j].plateSprite.depth = -1;
					}
				}
			}
		}
	}
	void FinishTutorial002()
	{}
	
	//------------------------
	void InitTutorial003()
	{
		// Stage 7 tutorial: shows the "drop the pad" message, sets flag for a one-time highlight
		// and registers an empty clear callback.
		if(StageData.stageNumber != 7 || SaveData.instance.data.stageStars.Count >= 7)
		{
			return;
		}
		
		updateFunc = UpdateTutorial003;
		
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese()?"にくきゅうを一番下に落とそう！":"Drop the Pad to the bottom.";
		flag = true;
		
		TapjoyUnity.Tapjoy.TrackEvent("Tutorial 16", 0);
		
		stageModeManager.clearCallMethodList.Add(new CallMethod(this.gameObject, "FinishTutorial003", ""));
	}
	void UpdateTutorial003()
	{
		// On the first frame, raises every block whose attribute entry has clearBlockFlag set; the
		// entry is looked up in blockAttributeList by block type.
		if(flag)
		{
			for(int i=0; i<blockManager.blockTotalY; ++i)
			{
				for(int j=0; j<blockManager.blockTotalX; ++j)
				{
					if(blockManager.blockAttributeList[blockManager.blocks[i,j].type].clearBlockFlag == true)
					{
						blockManager.blocks[i,j].sprite.depth = 21;
					}
				}
			}
			
			flag = false;
		}
		
		// The click that closes the message resets every block to depth 0, not just the raised
		// ones.
		if(messageWindow.openFlag == true && Input.GetMouseButtonDown(0))
		{
			messageWindow.openFlag = false;
			
			for(int i=0; i<blockManager.blockTotalY; ++i)
			{
				for(int j=0; j<blockManager.blockTotalX; ++j)
				{
					blockManager.blocks[i,j].sprite.depth = 0;
				}
			}
		}
	}
	void FinishTutorial003()
	{}
	
	//---------------------未使用
	void InitTutorial004()
	{
		if(StageData.stageNumber != 10 || SaveData.instance.data.stageStars.Count >= 10)
		{
			return;
		}
		
		updateFunc = UpdateTutorial004;
		
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese()?"敵の隣のブロックを壊そう！":"Let's break the block next to the enemy.";
		flag = true;
	}
	void UpdateTutorial004()
	{
		// Each enemy block and its up, down, left and right neighbours go to depth 21. The index
		// checks keep neighbours inside the grid, so an enemy in row 0 skips the row above it.
		if(flag)
		{
			for(int i=0; i<blockManager.blockTotalY; ++i)
			{
				for(int j=0; j<blockManager.blockTotalX; ++j)
				{
					if(blockManager.blockAttributeList[blockManager.blocks[i,j].type].enemyFlag == true)
					{
						blockManager.blocks[i,j].sprite.depth = 21;
						
						if(i > 0)
						{
							blockManager.blocks[i-1,j].sprite.depth = 21;
						}
						
						if(i < blockManager.blockTotalY - 1)
						{
							blockManager.blocks[i+1,j].sprite.depth = 21;
						}
						
						if(j > 0)
						{
							blockManager.blocks[i,j-1].sprite.depth = 21;
						}
						
						if(j < blockManager.blockTotalX - 1)
						{
							blockManager.blocks[i,j+1].sprite.depth = 21;
						}
					}
				}
			}
			
			flag = false;
		}
		
		if(messageWindow.openFlag == true && Input.GetMouseButtonDown(0))
		{
			messageWindow.openFlag = false;
			
			for(int i=0; i<blockManager.blockTotalY; ++i)
			{
				for(int j=0; j<blockManager.blockTotalX; ++j)
				{
					blockManager.blocks[i,j].sprite.depth = 0;
				}
			}
		}
	}
	
	//--------------------------
	void TutorialSame4()
	{
		// Stage 3 tutorial, the first of four phases chained by count: a horizontal four makes a
		// vertical-cutting block, the player uses it, a vertical four makes a horizontal-cutting
		// block, and the player uses that. Phases 2 to 4 repeat this stage and star guard before
		// switching.
		if(StageData.stageNumber != 3 || SaveData.instance.data.stageStars.Count >= 3)
		{
			return;
		}
		
		TapjoyUnity.Tapjoy.TrackEvent("Tutorial 15", 0);
		
		updateFunc = UpdateTutorialSame4;
		
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese()?"同じ色を横に4つ揃えると縦消しブロックに変わるよ！":"If 4 same color blocks are arranged horizontally, vertical-cutting block will appear!";
		
		//----------------
		SetFinger(new Vector3(188,-10,0), new Vector3(188,-62,0), Vector3.forward*60, true);
		
		blockManager.judgeTimingCallMethodList.Add(new CallMethod(this.gameObject, "JudgeTimingTutorialSame4", ""));
		blockManager.comboFinishCallMethodList.Add(new CallMethod(this.gameObject, "ComboFinishTutorialSame4", ""));
		
		//----------------
		blockManager.swapSuccessCallMethodList.Add(
			swapSuccessCallMethod = new CallMethod(this.gameObject, "SwapSuccessTutorial", ""));
	}
	void UpdateTutorialSame4()
	{
		// Phase 1 advances once count reaches 1. Until the first swap it pins the hint to
		// blocks[5,7] and blocks[6,7] and raises the row cells [6,5], [6,6] and [6,8] with them.
		if(stageModeManager.resultFlag)
		{
			return;
		}
		
		// TutorialSame4_02 replaces updateFunc, so this branch runs only once.
		if(count >= 1)
		{
			TutorialSame4_02();
			return;
		}
		
		//--------------
		if(swapSuccess == true)
		{
			return ;
		}
		
		if(blockManager.releaseTotal == 0 && blockManager.comboCount == 0)
		{
			messageWindow.openFlag = true;
		}
		
		//--------ヒント演出
		blockManager.hintBlockA = blockManager.blocks[5,7];
		blockManager.hintBlockB = blockManager.blocks[6,7];
		
		if(blockManager.hintBlockA != null)
		{
			blockManager.hintTime = 0.1f;
			
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.hintMark.depth = 22;
			
			blockManager.blocks[6,5].sprite.depth = 20;
			blockManager.blocks[6,6].sprite.depth = 20;
			// hideSprite of [6,7] goes to 21, so it also shows above the depth-20 highlights.
			blockManager.blocks[6,7].hideSprite.depth = 21;
			blockManager.blocks[6,8].sprite.depth = 20;
			
			for(int i=0; i<blockManager.blockTotalX; ++i)
			{
				for(int j=0; j<blockManager.blockTotalY; ++j)
				{
					if(blockManager.blocks[j,i] != blockManager.hintBlockA && 
						blockManager.blocks[j,i] != blockManager.hintBlockB)
					{
						blockManager.blocks[j,i].catchForgive = false;
					}
					else
					{
						blockManager.blocks[j,i].catchForgive = true;
					}
				}
			}
		}
	}
	void JudgeTimingTutorialSame4()
	{
		// Judge-timing callback for stage 3. It lowers every block to depth 0 and closes the
		// message but leaves catchForgive alone; each following phase sets catchForgive again for
		// its own hint pair.
		for(int i=0; i<blockManager.blockTotalY; ++i)
		{
			for(int j=0; j<blockManager.blockTotalX; ++j)
			{
				blockManager.blocks[i,j].sprite.depth = 0;
			}
		}
		
		messageWindow.openFlag = false;
	}
	void ComboFinishTutorialSame4()
	{
		++count;
	}
	
	//------------------
	void TutorialSame4_02()
	{
		// Phase 2 asks the player to use the new block. It registers a fresh swap-success callback
		// (the earlier entry removed itself), swipes the finger right along row 7 and pins the
		// hint to blocks[7,7] and blocks[7,8].
		if(StageData.stageNumber != 3 || SaveData.instance.data.stageStars.Count >= 3)
		{
			return;
		}
		
		updateFunc = UpdateTutorialSame4_02;
		
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese()?"さっそく使ってみよう！":"Let's use right away!";
		
		blockManager.swapSuccessCallMethodList.Add(
			swapSuccessCallMethod = new CallMethod(this.gameObject, "SwapSuccessTutorial", ""));
		
		//----------------
		SetFinger(new Vector3(183,-113,0), new Vector3(235,-113,0), Vector3.forward*60, true);
		
		//--------ヒント演出
		blockManager.hintBlockA = blockManager.blocks[7,7];
		blockManager.hintBlockB = blockManager.blocks[7,8];
		
		if(blockManager.hintBlockA != null)
		{
			blockManager.hintTime = 0.1f;
			
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockA.hideSprite.depth = 21;
			
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.hintBlockB.hideSprite.depth = 21;
			
			blockManager.blocks[6,7].sprite.depth = 20;
			blockManager.blocks[6,7].hideSprite.depth = 21;
			
			blockManager.blocks[8,7].sprite.depth = 20;
			
			blockManager.hintMark.depth = 22;
			
			for(int i=0; i<blockManager.blockTotalX; ++i)
			{
				for(int j=0; j<blockManager.blockTotalY; ++j)
				{
					if(blockManager.blocks[j,i] != blockManager.hintBlockA && 
						blockManager.blocks[j,i] != blockManager.hintBlockB)
					{
						blockManager.blocks[j,i].catchForgive = false;
					}
					else
					{
						blockManager.blocks[j,i].catchForgive = true;
					}
				}
			}
		}
	}
	void UpdateTutorialSame4_02()
	{
		// Phase 2 per frame. The count test comes before the swapSuccess test, so the phase still
		// advances after the swap has set swapSuccess.
		if(stageModeManager.resultFlag)
		{
			return;
		}
		
		// Advances after the second finished combo of the stage, because count is never reset.
		if(count >= 2)
		{
			TutorialSame4_03();
			return;
		}
		
		//--------------
		if(swapSuccess == true)
		{
			return ;
		}
		
		//--------ヒント演出
		if(blockManager.hintBlockA != null)
		{
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockA.hideSprite.depth = 21;
			
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.hintBlockB.hideSprite.depth = 21;
			
			blockManager.hintMark.depth = 22;
		}
		
		if(blockManager.releaseTotal == 0 && blockManager.comboCount == 0)
		{
			messageWindow.openFlag = true;
		}
	}
	
	void TutorialSame4_03()
	{
		// Phase 3 shows the vertical-four message, registers another swap callback and swipes the
		// finger right from (-129,-61) to (-77,-61). The hint pair is blocks[6,1] and blocks[6,2],
		// with column cells [5,2], [7,2] and [8,2] raised.
		if(StageData.stageNumber != 3 || SaveData.instance.data.stageStars.Count >= 3)
		{
			return;
		}
		
		updateFunc = UpdateTutorialSame4_03;
		
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese()?"同じ色を縦に4つ揃えると横消しブロックに変わるよ！":"If 4 same color blocks are arranged vertically, horizontal-cutting block will appear!";
		
		blockManager.swapSuccessCallMethodList.Add(
			swapSuccessCallMethod = new CallMethod(this.gameObject, "SwapSuccessTutorial", ""));
		
		//----------------
		SetFinger(new Vector3(-129,-61,0), new Vector3(-77,-61,0), Vector3.forward*60, true);
		
		//--------ヒント演出
		blockManager.hintBlockA = blockManager.blocks[6,1];
		blockManager.hintBlockB = blockManager.blocks[6,2];
		
		if(blockManager.hintBlockA != null)
		{
			blockManager.hintTime = 0.1f;
			
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockA.hideSprite.depth = 21;
			
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.hintBlockB.hideSprite.depth = 21;
			
			blockManager.blocks[6,2].hideSprite.depth = 21;
			
			blockManager.blocks[5,2].sprite.depth = 20;
			blockManager.blocks[7,2].sprite.depth = 20;
			blockManager.blocks[8,2].sprite.depth = 20;
			
			blockManager.hintMark.depth = 22;
			
			for(int i=0; i<blockManager.blockTotalX; ++i)
			{
				for(int j=0; j<blockManager.blockTotalY; ++j)
				{
					if(blockManager.blocks[j,i] != blockManager.hintBlockA && 
						blockManager.blocks[j,i] != blockManager.hintBlockB)
					{
						blockManager.blocks[j,i].catchForgive = false;
					}
					else
					{
						blockManager.blocks[j,i].catchForgive = true;
					}
				}
			}
		}
	}
	void UpdateTutorialSame4_03()
	{
		if(stageModeManager.resultFlag)
		{
			return;
		}
		
		// Advances after the third finished combo; until then it repeats the hint refresh of phase
		// 2.
		if(count >= 3)
		{
			TutorialSame4_04();
			return;
		}
		
		//--------------
		if(swapSuccess == true)
		{
			return ;
		}
		
		//--------ヒント演出
		if(blockManager.hintBlockA != null)
		{
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockA.hideSprite.depth = 21;
			
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.hintBlockB.hideSprite.depth = 21;
			
			blockManager.hintMark.depth = 22;
		}
		
		if(blockManager.releaseTotal == 0 && blockManager.comboCount == 0)
		{
			messageWindow.openFlag = true;
		}
	}
	
	void TutorialSame4_04()
	{
		// Phase 4 registers JudgeTimingTutorialSame4_04, which ends the stage 3 tutorial at the
		// next judge timing. It also adds a new swap callback, a rightward finger swipe along row
		// 8 and the hint pair blocks[8,2] and blocks[8,3].
		if(StageData.stageNumber != 3 || SaveData.instance.data.stageStars.Count >= 3)
		{
			return;
		}
		
		updateFunc = UpdateTutorialSame4_04;
		
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese()?"さっそく使ってみよう！":"Let's use right away!";
		
		//---------
		blockManager.judgeTimingCallMethodList.Add(new CallMethod(this.gameObject, "JudgeTimingTutorialSame4_04", ""));
		
		blockManager.swapSuccessCallMethodList.Add(
			swapSuccessCallMethod = new CallMethod(this.gameObject, "SwapSuccessTutorial", ""));
		
		//----------------
		SetFinger(new Vector3(-77,-165,0), new Vector3(-25,-165,0), Vector3.forward*60, true);
		
		//--------ヒント演出
		blockManager.hintBlockA = blockManager.blocks[8,2];
		blockManager.hintBlockB = blockManager.blocks[8,3];
		
		if(blockManager.hintBlockA != null)
		{
			blockManager.hintTime = 0.1f;
			
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockA.hideSprite.depth = 21;
			
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.hintBlockB.hideSprite.depth = 21;
			
			blockManager.blocks[6,3].sprite.depth = 20;
			blockManager.blocks[7,3].sprite.depth = 20;
			
			blockManager.blocks[8,2].hideSprite.depth = 21;
			blockManager.blocks[8,3].hideSprite.depth = 21;
			
			blockManager.hintMark.depth = 22;
			
			for(int i=0; i<blockManager.blockTotalX; ++i)
			{
				for(int j=0; j<blockManager.blockTotalY; ++j)
				{
					if(blockManager.blocks[j,i] != blockManager.hintBlockA && 
						blockManager.blocks[j,i] != blockManager.hintBlockB)
					{
						blockManager.blocks[j,i].catchForgive = false;
					}
					else
					{
						blockManager.blocks[j,i].catchForgive = true;
					}
				}
			}
		}
	}
	void UpdateTutorialSame4_04()
	{
		// Last phase; with no count test, it keeps refreshing the hint until
		// JudgeTimingTutorialSame4_04 switches updateFunc away.
		if(stageModeManager.resultFlag)
		{
			return;
		}
		
		//--------------
		if(swapSuccess == true)
		{
			return ;
		}
		
		//--------ヒント演出
		if(blockManager.hintBlockA != null)
		{
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockA.hideSprite.depth = 21;
			
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.hintBlockB.hideSprite.depth = 21;
			
			blockManager.hintMark.depth = 22;
		}
		
		if(blockManager.releaseTotal == 0 && blockManager.comboCount == 0)
		{
			messageWindow.openFlag = true;
		}
	}
	void JudgeTimingTutorialSame4_04()
	{
		// Restores the 5-second hint delay, ends the tutorial and makes every block catchable
		// again.
		blockManager.hintTime = 5.0f;
		
		updateFunc = UpdateDummy;
		
		for(int i=0; i<blockManager.blockTotalY; ++i)
		{
			for(int j=0; j<blockManager.blockTotalX; ++j)
			{
				blockManager.blocks[i,j].catchForgive = true;
			}
		}
	}
	
	//-------------------
	void TutorialSame5()
	{
		// Stage 5 tutorial in two phases: five in a row makes a rainbow block, then the player
		// uses it. The phase 1 hint is blocks[4,4] and blocks[5,4], with row cells [5,2], [5,3],
		// [5,5] and [5,6] raised.
		if(StageData.stageNumber != 5 || SaveData.instance.data.stageStars.Count >= 5)
		{
			return;
		}
		
		updateFunc = UpdateTutorialSame5;
		
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese()?"同じ色を5つ揃えると\nレインボーブロックに変わるよ！":"When 5 same color blocks are arranged together, rainbow block will appear!";
		
		TapjoyUnity.Tapjoy.TrackEvent("Tutorial 15 (Stage5到達)", 0);
		
		//----------------
		SetFinger(new Vector3(32,43,0), new Vector3(32,-13.5f,0), Vector3.forward*60, true);
		
		blockManager.judgeTimingCallMethodList.Add(new CallMethod(this.gameObject, "JudgeTimingTutorialSame5", ""));
		blockManager.comboFinishCallMethodList.Add(new CallMethod(this.gameObject, "ComboFinishTutorialSame5", ""));
		
		//----------------
		blockManager.swapSuccessCallMethodList.Add(
			swapSuccessCallMethod = new CallMethod(this.gameObject, "SwapSuccessTutorial", ""));
	}
	void UpdateTutorialSame5()
	{
		if(stageModeManager.resultFlag)
		{
			return;
		}
		
		// Moves to TutorialSame5_02 after the first finished combo.
		if(count >= 1)
		{
			TutorialSame5_02();
			return;
		}
		
		//--------------
		if(swapSuccess == true)
		{
			return ;
		}
		
		if(blockManager.releaseTotal == 0 && blockManager.comboCount == 0)
		{
			messageWindow.openFlag = true;
		}
		
		//--------ヒント演出
		blockManager.hintBlockA = blockManager.blocks[4,4];
		blockManager.hintBlockB = blockManager.blocks[5,4];
		
		if(blockManager.hintBlockA != null)
		{
			blockManager.hintTime = 0.1f;
			
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockA.hideSprite.depth = 21;
			
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.hintBlockB.hideSprite.depth = 21;
			
			blockManager.hintMark.depth = 22;
			
			blockManager.blocks[5,2].sprite.depth = 20;
			blockManager.blocks[5,3].sprite.depth = 20;
			blockManager.blocks[5,4].hideSprite.depth = 21;
			blockManager.blocks[5,5].sprite.depth = 20;
			blockManager.blocks[5,6].sprite.depth = 20;
			
			for(int i=0; i<blockManager.blockTotalX; ++i)
			{
				for(int j=0; j<blockManager.blockTotalY; ++j)
				{
					if(blockManager.blocks[j,i] != blockManager.hintBlockA && 
						blockManager.blocks[j,i] != blockManager.hintBlockB)
					{
						blockManager.blocks[j,i].catchForgive = false;
					}
					else
					{
						blockManager.blocks[j,i].catchForgive = true;
					}
				}
			}
		}
	}
	
	void TutorialSame5_02()
	{
		// Phase 2 pins the same pair and downward finger again and registers
		// JudgeTimingTutorialSame5_02 to close it. No new swap-success callback is added in this
		// phase.
		if(StageData.stageNumber != 5 || SaveData.instance.data.stageStars.Count >= 5)
		{
			return;
		}
		
		updateFunc = UpdateTutorialSame5_02;
		
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese()?"さっそく使ってみよう！":"Let's use right away!";
		
		blockManager.judgeTimingCallMethodList.Add(new CallMethod(this.gameObject, "JudgeTimingTutorialSame5_02", ""));
		
		//----------------
		SetFinger(new Vector3(32,43,0), new Vector3(32,-13.5f,0), Vector3.forward*60, true);
		
		//--------ヒント演出
		blockManager.hintBlockA = blockManager.blocks[4,4];
		blockManager.hintBlockB = blockManager.blocks[5,4];
		
		if(blockManager.hintBlockA != null)
		{
			blockManager.hintTime = 0.1f;
			
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockA.hideSprite.depth = 21;
			
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.hintBlockB.hideSprite.depth = 21;
			
			blockManager.hintMark.depth = 22;
			
			for(int i=0; i<blockManager.blockTotalX; ++i)
			{
				for(int j=0; j<blockManager.blockTotalY; ++j)
				{
					if(blockManager.blocks[j,i] != blockManager.hintBlockA && 
						blockManager.blocks[j,i] != blockManager.hintBlockB)
					{
						blockManager.blocks[j,i].catchForgive = false;
					}
					else
					{
						blockManager.blocks[j,i].catchForgive = true;
					}
				}
			}
		}
	}
	void UpdateTutorialSame5_02()
	{
		if(stageModeManager.resultFlag)
		{
			return;
		}
		
		if(count >= 1)
		{
			return;
		}
		
		//--------ヒント演出
		if(blockManager.hintBlockA != null)
		{
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockA.hideSprite.depth = 21;
			
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.hintBlockB.hideSprite.depth = 21;
			
			blockManager.hintMark.depth = 22;
		}
		
		if(blockManager.releaseTotal == 0 && blockManager.comboCount == 0)
		{
			messageWindow.openFlag = true;
		}
	}
	
	void SwapSuccessTutorial()
	{
		// Swap-success callback shared by all phases. It locks every block and removes its own
		// CallMethod entry, so it fires once per registration. Setting swapSuccess stops the
		// Update* phases from re-applying hints. A phase that needs another swap registers a new
		// entry and overwrites swapSuccessCallMethod.
		SetForgive(false);
		blockManager.swapSuccessCallMethodList.Remove(swapSuccessCallMethod);
		
		swapSuccess = true;
	}
	
	void JudgeTimingTutorialSame5()
	{
		// Same as JudgeTimingTutorialSame4: lowers all blocks and closes the message, leaving
		// catchForgive to the next phase.
		for(int i=0; i<blockManager.blockTotalY; ++i)
		{
			for(int j=0; j<blockManager.blockTotalX; ++j)
			{
				blockManager.blocks[i,j].sprite.depth = 0;
			}
		}
		
		messageWindow.openFlag = false;
	}
	
	void JudgeTimingTutorialSame5_02()
	{
		// Closes the rainbow phase: all blocks catchable, message closed, hint delay back to 5
		// seconds. updateFunc stays on UpdateTutorialSame5_02.
		for(int i=0; i<blockManager.blockTotalY; ++i)
		{
			for(int j=0; j<blockManager.blockTotalX; ++j)
			{
				blockManager.blocks[i,j].catchForgive = true;
			}
		}
		
		messageWindow.openFlag = false;
		
		blockManager.hintTime = 5.0f;
	}
	
	void ComboFinishTutorialSame5()
	{
		++count;
	}
	
	//-----------------
	void TutorialBomb()
	{
		// Stage 4 bomb tutorial: threes arranged both vertically and horizontally make a bomb. In
		// phase 1 the finger swipes right from (-20,-13.5) to (32,-13.5). The hint pair is
		// blocks[5,3] and blocks[5,4], with column cells [3,4], [4,4] and [6,4] and row cells
		// [5,5] and [5,6] raised.
		if(StageData.stageNumber != 4 || SaveData.instance.data.stageStars.Count >= 4)
		{
			return;
		}
		
		updateFunc = UpdateTutorialBomb;
		
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese()?"縦と横に3つずつ揃えると\n爆弾ブロックに変わるよ！":"A bomb block will appear when 3 same color blocks are arranged both vertical and horizontal!";
		
		TapjoyUnity.Tapjoy.TrackEvent("Tutorial 16 (Stage4到達)", 0);
		
		//----------------
		SetFinger(new Vector3(-20,-13.5f,0), new Vector3(32,-13.5f,0), Vector3.forward*60, true);
		
		blockManager.judgeTimingCallMethodList.Add(new CallMethod(this.gameObject, "JudgeTimingTutorialBomb", ""));
		blockManager.comboFinishCallMethodList.Add(new CallMethod(this.gameObject, "ComboFinishTutorialBomb", ""));
		
		//----------------
		blockManager.swapSuccessCallMethodList.Add(
			swapSuccessCallMethod = new CallMethod(this.gameObject, "SwapSuccessTutorial", ""));
	}
	void UpdateTutorialBomb()
	{
		if(stageModeManager.resultFlag)
		{
			return;
		}
		
		// Moves to TutorialBomb_02 after the first finished combo.
		if(count >= 1)
		{
			TutorialBomb_02();
			return;
		}
		
		//--------------
		if(swapSuccess == true)
		{
			return ;
		}
		
		if(blockManager.releaseTotal == 0 && blockManager.comboCount == 0)
		{
			messageWindow.openFlag = true;
		}
		
		//--------ヒント演出
		blockManager.hintBlockA = blockManager.blocks[5,3];
		blockManager.hintBlockB = blockManager.blocks[5,4];
		
		if(blockManager.hintBlockA != null)
		{
			blockManager.hintTime = 0.1f;
			
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockA.hideSprite.depth = 21;
			
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.hintBlockB.hideSprite.depth = 21;
			
			blockManager.hintMark.depth = 22;
			
			blockManager.blocks[3,4].sprite.depth = 20;
			blockManager.blocks[4,4].sprite.depth = 20;
			blockManager.blocks[5,4].hideSprite.depth = 21;
			blockManager.blocks[6,4].hideSprite.depth = 21;
			blockManager.blocks[5,5].sprite.depth = 20;
			blockManager.blocks[5,6].sprite.depth = 20;
			
			for(int i=0; i<blockManager.blockTotalX; ++i)
			{
				for(int j=0; j<blockManager.blockTotalY; ++j)
				{
					if(blockManager.blocks[j,i] != blockManager.hintBlockA && 
						blockManager.blocks[j,i] != blockManager.hintBlockB)
					{
						blockManager.blocks[j,i].catchForgive = false;
					}
					else
					{
						blockManager.blocks[j,i].catchForgive = true;
					}
				}
			}
		}
	}
	void TutorialBomb_02()
	{
		// Phase 2, using the bomb: a downward swipe with the hint pair blocks[5,4] and
		// blocks[6,4], plus [7,4] and [8,4] raised. JudgeTimingTutorialBomb_02 closes it.
		if(StageData.stageNumber != 4 || SaveData.instance.data.stageStars.Count >= 4)
		{
			return;
		}
		
		updateFunc = UpdateTutorialBomb_02;
		
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese()?"さっそく使ってみよう！":"Let's use right away!";
		
		blockManager.judgeTimingCallMethodList.Add(new CallMethod(this.gameObject, "JudgeTimingTutorialBomb_02", ""));
		
		//----------------
		SetFinger(new Vector3(32,-13.5f,0), new Vector3(32,-65.5f,0), Vector3.forward*60, true);
		
		//--------ヒント演出
		blockManager.hintBlockA = blockManager.blocks[5,4];
		blockManager.hintBlockB = blockManager.blocks[6,4];
		
		if(blockManager.hintBlockA != null)
		{
			blockManager.hintTime = 0.1f;
			
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockA.hideSprite.depth = 21;
			
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.hintBlockB.hideSprite.depth = 21;
			
			blockManager.blocks[7,4].sprite.depth = 20;
			blockManager.blocks[8,4].sprite.depth = 20;
			
			blockManager.hintMark.depth = 22;
			
			for(int i=0; i<blockManager.blockTotalX; ++i)
			{
				for(int j=0; j<blockManager.blockTotalY; ++j)
				{
					if(blockManager.blocks[j,i] != blockManager.hintBlockA && 
						blockManager.blocks[j,i] != blockManager.hintBlockB)
					{
						blockManager.blocks[j,i].catchForgive = false;
					}
					else
					{
						blockManager.blocks[j,i].catchForgive = true;
					}
				}
			}
		}
	}
	void UpdateTutorialBomb_02()
	{
		if(stageModeManager.resultFlag)
		{
			return;
		}
		
		if(count >= 1)
		{
			return;
		}
		
		//--------ヒント演出
		if(blockManager.hintBlockA != null)
		{
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockA.hideSprite.depth = 21;
			
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.hintBlockB.hideSprite.depth = 21;
			
			blockManager.hintMark.depth = 22;
		}
		
		if(blockManager.releaseTotal == 0 && blockManager.comboCount == 0)
		{
			messageWindow.openFlag = true;
		}
	}
	
	void JudgeTimingTutorialBomb()
	{
		// Lowers all blocks and closes the message; catchForgive is left for phase 2 to set.
		for(int i=0; i<blockManager.blockTotalY; ++i)
		{
			for(int j=0; j<blockManager.blockTotalX; ++j)
			{
				blockManager.blocks[i,j].sprite.depth = 0;
			}
		}
		
		messageWindow.openFlag = false;
	}
	
	void JudgeTimingTutorialBomb_02()
	{
		// Makes all blocks catchable, closes the message and restores the 5-second hint delay.
		// updateFunc stays on UpdateTutorialBomb_02.
		for(int i=0; i<blockManager.blockTotalY; ++i)
		{
			for(int j=0; j<blockManager.blockTotalX; ++j)
			{
				blockManager.blocks[i,j].catchForgive = true;
			}
		}
		
		messageWindow.openFlag = false;
		
		blockManager.hintTime = 5.0f;
	}
	
	void ComboFinishTutorialBomb()
	{
		++count;
	}
	
	//-------------------
	void TutorialSpecial()
	{
		// Stage 6 tutorial: swap two special blocks. Its only judge-timing callback,
		// JudgeTimingTutorialSpecial2, clears everything and ends the tutorial at the first judge
		// timing.
		if(StageData.stageNumber != 6 || SaveData.instance.data.stageStars.Count >= 6)
		{
			return;
		}
		
		updateFunc = UpdateTutorialSpecial;
		
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese()?"特殊ブロック同士を交換してみよう！":"Let's see impact by replacing special blocks each other!";
		
		TapjoyUnity.Tapjoy.TrackEvent("Tutorial 16 (Stage6到達)", 0);
		
		//----------------
		SetFinger(new Vector3(32,-13.5f,0), new Vector3(32,-65.5f,0), Vector3.forward*60, true);
		
		blockManager.judgeTimingCallMethodList.Add(new CallMethod(this.gameObject, "JudgeTimingTutorialSpecial2", ""));
		
		//----------------
		blockManager.swapSuccessCallMethodList.Add(
			swapSuccessCallMethod = new CallMethod(this.gameObject, "SwapSuccessTutorial", ""));
	}
	void UpdateTutorialSpecial()
	{
		if(stageModeManager.resultFlag)
		{
			return;
		}
		
		if(swapSuccess == true)
		{
			// After the swap, the two swapped cells [5,4] and [6,4] stay raised every frame until
			// the judge-timing callback resets them.
			blockManager.blocks[5,4].sprite.depth = 20;
			blockManager.blocks[5,4].hideSprite.depth = 21;

			blockManager.blocks[6,4].sprite.depth = 20;
			blockManager.blocks[6,4].hideSprite.depth = 21;
			
			return ;
		}
		
		if(blockManager.releaseTotal == 0 && blockManager.comboCount == 0)
		{
			messageWindow.openFlag = true;
		}
		
		//--------ヒント演出
		blockManager.hintBlockB = blockManager.blocks[5,4];
		blockManager.hintBlockA = blockManager.blocks[6,4];
		
		if(blockManager.hintBlockA != null)
		{
			blockManager.hintTime = 0.1f;
			
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockB.sprite.depth = 20;
			
			blockManager.hintBlockA.hideSprite.depth = 21;
			blockManager.hintBlockB.hideSprite.depth = 21;
			
			blockManager.hintMark.depth = 22;
			
			for(int i=0; i<blockManager.blockTotalX; ++i)
			{
				for(int j=0; j<blockManager.blockTotalY; ++j)
				{
					if(blockManager.blocks[j,i] != blockManager.hintBlockA && 
						blockManager.blocks[j,i] != blockManager.hintBlockB)
					{
						blockManager.blocks[j,i].catchForgive = false;
					}
					else
					{
						blockManager.blocks[j,i].catchForgive = true;
					}
				}
			}
		}
	}
	void UpdateTutorialSpecial2()
	{
		//--------------
		if(stageModeManager.resultFlag)
		{
			// Raises every block whose type is not 0 each frame. A click while the message is open
			// ends the stage 6 tutorial through JudgeTimingTutorialSpecial2.
			return;
		}
		
		if(blockManager.releaseTotal == 0 && blockManager.comboCount == 0)
		{
			messageWindow.openFlag = true;
		}
		
		//--------ヒント演出
		for(int i=0; i<blockManager.blockTotalY; ++i)
		{
			for(int j=0; j<blockManager.blockTotalX; ++j)
			{
				if(blockManager.blocks[i,j].type != 0)
				{
					blockManager.blocks[i,j].sprite.depth = 20;
					blockManager.blocks[i,j].hideSprite.depth = 21;
				}
			}
		}
		
		if(messageWindow.openFlag == true && Input.GetMouseButtonDown(0))
		{
			JudgeTimingTutorialSpecial2();
		}
	}
	
	void JudgeTimingTutorialSpecial2()
	{
		// Lowers and unlocks every block, closes the message and ends the tutorial.
		for(int i=0; i<blockManager.blockTotalY; ++i)
		{
			for(int j=0; j<blockManager.blockTotalX; ++j)
			{
				blockManager.blocks[i,j].sprite.depth = 0;
				
				blockManager.blocks[i,j].catchForgive = true;
			}
		}
		
		messageWindow.openFlag = false;
		
		updateFunc = UpdateDummy;
	}
	
	//--------------------
	void TutorialHammer()
	{
		// Stage 8 hammer tutorial. Setup moves the message 225 units up and hides menuFillter.
		// hammerPanel gets depth 8 and is switched off and on again, which in Unity runs its
		// components' OnDisable and OnEnable. hammerObject is pushed 1000 units back along z after
		// its position is saved.
		if(StageData.stageNumber != 8 || SaveData.instance.data.stageStars.Count >= 8)
		{
			return;
		}
		
		updateFunc = UpdateTutorialHammer;
		
		TapjoyUnity.Tapjoy.TrackEvent("Tutorial 17", 0);
		
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese()?"ハンマーを使ってみよう！\n好きなブロックを破壊できるよ！":"Lets use the Hammer!\nYou can destroy your favorite block!";
		
		messageObject.transform.localPosition = Vector3.up*225;
		
		menuFillter.SetActive(false);
		
		//--------------------------
		stageModeManager.hammerPanel.depth = 8;
		stageModeManager.hammerPanel.gameObject.SetActive(false);
		stageModeManager.hammerPanel.gameObject.SetActive(true);
		
		hammerPos = stageModeManager.hammerObject.transform.localPosition;
		
		stageModeManager.hammerObject.transform.localPosition += Vector3.back*(200*5);
		
		//----------
		if(DiamondShop.BannerDisp == true)
		{
			// The finger points at the hammer from a still pose, rotated -180 about z. Its height
			// depends on DiamondShop.BannerDisp: -198 with the banner shown, -265 without.
			SetFinger(new Vector3(192,-198,0), new Vector3(192,-198,0), new Vector3(0,0,-180), true);
		}
		else
		{
			SetFinger(new Vector3(192,-265,0), new Vector3(192,-265,0), new Vector3(0,0,-180), true);
		}
		
		// Gives the player at least one hammer, then takes a snapshot of the count. For example, a
		// saved value of 0 becomes 1 and hammerPoint is 1; when the stored value later differs
		// from 1, the tutorial ends.
		if(SaveData.instance.data.hammerPoint <= 0)
		{
			SaveData.instance.data.hammerPoint = 1;
		}
		
		hammerPoint = SaveData.instance.data.hammerPoint;
	}
	/// <summary>
	/// Two states, keyed on stageModeManager.useHammerFlagValue. Before the hammer is picked, the
	/// board returns to normal depth and is locked, the hammer sprite and its remaining-count text
	/// rise to 20 and 21, and the finger shows. Once it is picked, the whole board and its plates
	/// rise to 21 and 20, the hammer to 22 and 23, the finger hides and hammerObject returns to
	/// hammerPos.
	/// </summary>
	void UpdateTutorialHammer()
	{
		//--------------
		if(stageModeManager.resultFlag)
		{
			return;
		}
		
		if(swapSuccess == true)
		{
			return ;
		}
		
		if(blockManager.releaseTotal == 0 && blockManager.comboCount == 0)
		{
			messageWindow.openFlag = true;
		}
		
		//--------ヒント演出
		if(stageModeManager.useHammerFlagValue == false)
		{
			for(int i=0; i<blockManager.blockTotalX; ++i)
			{
				for(int j=0; j<blockManager.blockTotalY; ++j)
				{
					blockManager.blocks[j,i].sprite.depth = 0;
					blockManager.blocks[j,i].plateSprite.depth = -1;
					
					blockManager.blocks[j,i].catchForgive = false;
				}
			}
			
			stageModeManager.hammerSprite.depth = 20;
			stageModeManager.restHammerText.depth = 21;
			
			fingers.SetActive(true);
		}
		else
		{
			for(int i=0; i<blockManager.blockTotalX; ++i)
			{
				for(int j=0; j<blockManager.blockTotalY; ++j)
				{
					blockManager.blocks[j,i].sprite.depth = 21;
					blockManager.blocks[j,i].plateSprite.depth = 20;
				}
			}
			
			stageModeManager.hammerSprite.depth = 22;
			stageModeManager.restHammerText.depth = 23;
			
		
		//------------------
		fingers.SetActive(false);
		stageModeManager.hammerObject.transform.localPosition = hammerPos;
		}
		
		// A changed hammer count is treated as the hammer having been used, and the tutorial
		// finishes.
		if(hammerPoint != SaveData.instance.data.hammerPoint)
		{
			JudgeTimingTutorialHammer();
		}
	}

	void JudgeTimingTutorialHammer()
	{
		// Ends the hammer tutorial: hammer sprite and text at depth 5 and 6, blocks back to 0 with
		// plates at -1 and all catchable, message closed and footer item hidden.
		updateFunc = UpdateDummy;
		
		for(int i=0; i<blockManager.blockTotalY; ++i)
		{
			for(int j=0; j<blockManager.blockTotalX; ++j)
			{
				stageModeManager.hammerSprite.depth = 5;
				stageModeManager.restHammerText.depth = 6;
				
				blockManager.blocks[i,j].sprite.depth = 0;
				blockManager.blocks[i,j].plateSprite.depth = -1;
				
				blockManager.blocks[i,j].catchForgive = true;
			}
		}
		
		messageWindow.openFlag = false;
		
		stageModeManager.footerItem.SetActive(false);
	}

	//--------------------
	void InitTutorial010()
	{
		// Stage 10 obstacle tutorial. It hides the footer, opens the message and sets a downward
		// finger from (32,38.5) to (32,-14.5). JudgeTimingTutorial010 ends it.
		if(StageData.stageNumber != 10 || SaveData.instance.data.stageStars.Count >= 10)
		{
			return;
		}
		
		stageModeManager.footerItem.SetActive(false);
		
		InitUpdateTutorial010();
		updateFunc = UpdateTutorial010;
		
		TapjoyUnity.Tapjoy.TrackEvent("Tutorial 18", 0);
		
		//----------------
		SetFinger(new Vector3(32,38.5f,0), new Vector3(32,-14.5f,0), Vector3.forward*60, true);
		
		blockManager.judgeTimingCallMethodList.Add(new CallMethod(this.gameObject, "JudgeTimingTutorial010", ""));
	}
	
	void InitUpdateTutorial010()
	{
		if(stageModeManager.resultFlag)
		{
			return;
		}
		
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese()?"障害物を壊そう！":"Break the obstacle panel.";
		
		flag = true;
	}
	
	void UpdateTutorial010()
	{
		// On the first frame, raises every block of type 14. Every frame it pins the hint to [4,4]
		// and [5,4] with [5,3] and [5,5] raised and only the pair catchable, until
		// JudgeTimingTutorial010 replaces updateFunc.
		if(flag)
		{
			for(int i=0; i<blockManager.blockTotalY; ++i)
			{
				for(int j=0; j<blockManager.blockTotalX; ++j)
				{
					if(blockManager.blocks[i,j].type == 14)
					{
						blockManager.blocks[i,j].sprite.depth = 20;
					}
				}
			}
			
			flag = false;
		}
		
		//--------ヒント演出
		blockManager.hintBlockA = blockManager.blocks[4,4];
		blockManager.hintBlockB = blockManager.blocks[5,4];
		
		if(blockManager.hintBlockA != null)
		{
			blockManager.hintTime = 0.1f;
			
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.hintMark.depth = 22;
			
			blockManager.blocks[5,3].sprite.depth = 20;
			blockManager.blocks[5,5].sprite.depth = 20;
			
			for(int i=0; i<blockManager.blockTotalX; ++i)
			{
				for(int j=0; j<blockManager.blockTotalY; ++j)
				{
					if(blockManager.blocks[j,i] != blockManager.hintBlockA && 
						blockManager.blocks[j,i] != blockManager.hintBlockB)
					{
						blockManager.blocks[j,i].catchForgive = false;
					}
					else
					{
						blockManager.blocks[j,i].catchForgive = true;
					}
				}
			}
		}
	}
	
	void JudgeTimingTutorial010()
	{
		// Ends the stage 10 tutorial at the first judge timing: blocks lowered and unlocked,
		// message closed, hint delay back to 5 seconds.
		updateFunc = UpdateDummy;
		
		for(int i=0; i<blockManager.blockTotalY; ++i)
		{
			for(int j=0; j<blockManager.blockTotalX; ++j)
			{
				blockManager.blocks[i,j].sprite.depth = 0;
				
				blockManager.blocks[i,j].catchForgive = true;
			}
		}
		
		messageWindow.openFlag = false;
		
		//-------演出戻す
		blockManager.hintTime = 5.0f;
	}
	
	void SetForgive(bool flag)
	{
		// Sets catchForgive on every block; SwapSuccessTutorial uses it to lock the board. The
		// parameter flag shadows the field of the same name, so the field is untouched.
		for(int i=0; i<blockManager.blockTotalY; ++i)
		{
			for(int j=0; j<blockManager.blockTotalX; ++j)
			{
				blockManager.blocks[i,j].catchForgive = flag;
			}
		}
	}
	
	//-----------
	void InitTutorial015()
	{
		// Stage 15 shows only a message, placed 281 units up, with a still finger at (-30,310). A
		// click closes the message; no callbacks are registered.
		if(StageData.stageNumber != 15 || SaveData.instance.data.stageStars.Count >= 15)
		{
			return;
		}
		
		InitUpdateTutorial015();
		updateFunc = UpdateTutorial015;
		
		TapjoyUnity.Tapjoy.TrackEvent("Tutorial 19", 0);
		
		//--------------
		messageObject.transform.localPosition = Vector3.up*281;
		
		SetFinger(new Vector3(-30,310,0), Vector3.zero, Vector3.zero, false);
	}
	
	void InitUpdateTutorial015()
	{
		if(stageModeManager.resultFlag)
		{
			return;
		}
		
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese()?"時間内にミッションクリアしよう！":"Let's clear the mission in time.";
	}
	
	void UpdateTutorial015()
	{
		if(messageWindow.openFlag == true && Input.GetMouseButtonDown(0))
		{
			messageWindow.openFlag = false;
		}
	}
	
	//-------------
	void InitTutorial037()
	{
		// Stage 37 cage tutorial, built like stage 10. Type 17 blocks are raised once (sprite 20,
		// hideSprite 21), the hint pair is [1,7] and [2,7], and the finger swipes down from
		// (188,194.5) to (188,142.5). JudgeTimingTutorial037 ends it.
		if(StageData.stageNumber != 37 || SaveData.instance.data.stageStars.Count >= 37)
		{
			return;
		}
		
		stageModeManager.footerItem.SetActive(false);
		
		InitUpdateTutorial037();
		updateFunc = UpdateTutorial037;
		
		TapjoyUnity.Tapjoy.TrackEvent("Tutorial 20", 0);
		
		//----------------
		SetFinger(new Vector3(188,194.5f,0), new Vector3(188,142.5f,0), Vector3.forward*60, true);
		
		blockManager.judgeTimingCallMethodList.Add(new CallMethod(this.gameObject, "JudgeTimingTutorial037", ""));
	}
	
	void InitUpdateTutorial037()
	{
		if(stageModeManager.resultFlag)
		{
			return;
		}
		
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese()?"檻を壊そう！":"Break the cage panel.";
		
		flag = true;
	}
	
	void UpdateTutorial037()
	{
		if(flag)
		{
			for(int i=0; i<blockManager.blockTotalY; ++i)
			{
				for(int j=0; j<blockManager.blockTotalX; ++j)
				{
					if(blockManager.blocks[i,j].type == 17)
					{
						blockManager.blocks[i,j].sprite.depth = 20;
						blockManager.blocks[i,j].hideSprite.depth = 21;
					}
				}
			}
			
			flag = false;
		}
		
		//--------ヒント演出
		blockManager.hintBlockA = blockManager.blocks[1,7];
		blockManager.hintBlockB = blockManager.blocks[2,7];
		
		if(blockManager.hintBlockA != null)
		{
			blockManager.hintTime = 0.1f;
			
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.hintMark.depth = 22;
			
			for(int i=0; i<blockManager.blockTotalX; ++i)
			{
				for(int j=0; j<blockManager.blockTotalY; ++j)
				{
					if(blockManager.blocks[j,i] != blockManager.hintBlockA && 
						blockManager.blocks[j,i] != blockManager.hintBlockB)
					{
						blockManager.blocks[j,i].catchForgive = false;
					}
					else
					{
						blockManager.blocks[j,i].catchForgive = true;
					}
				}
			}
		}
	}
	
	void JudgeTimingTutorial037()
	{
		updateFunc = UpdateDummy;
		
		for(int i=0; i<blockManager.blockTotalY; ++i)
		{
			for(int j=0; j<blockManager.blockTotalX; ++j)
			{
				blockManager.blocks[i,j].sprite.depth = 0;
				
				blockManager.blocks[i,j].catchForgive = true;
			}
		}
		
		messageWindow.openFlag = false;
		
		//-------演出戻す
		blockManager.hintTime = 5.0f;
	}
	
	//-------------
	void InitTutorialDifficult001()
	{
		// Difficult stage 1, only while its difficult star list is empty: a message and a fixed
		// set of raised cells.
		if(DifficultStageData.stageNumber != 1 || SaveData.instance.stageStarsData.difficult.Count >= 1)
		{
			return;
		}
		
		messageWindow.openFlag = true;
		messageWindow.text = MainManager.instance.GetLanguageIsJapanese()?"特殊ブロックで岩を壊しましょう。":"Let's break the rock in a special block.";
		
		updateFunc = UpdateTutorialDifficult001;
	}
	
	void UpdateTutorialDifficult001()
	{
		// The click resets every block to depth 0. The writes below run afterwards in the same
		// frame and every later frame, and updateFunc is never switched away here, so the listed
		// cells stay at depth 20 for the rest of the stage.
		if(messageWindow.openFlag == true && Input.GetMouseButtonDown(0))
		{
			messageWindow.openFlag = false;
			
			for(int i=0; i<blockManager.blockTotalY; ++i)
			{
				for(int j=0; j<blockManager.blockTotalX; ++j)
				{
					blockManager.blocks[i,j].sprite.depth = 0;
				}
			}
		}
		
		if(blockManager != null)
		{
			blockManager.blocks[3,4].sprite.depth = 20;
			blockManager.blocks[5,2].sprite.depth = 20;
			blockManager.blocks[5,6].sprite.depth = 20;
			blockManager.blocks[5,2].sprite.depth = 20;
			blockManager.blocks[7,4].sprite.depth = 20;
		}
	}
	
	//---ギミックステージチュートリアル
	private void InitTutorialGimmick()
	{
		// Only stages 336, 378 and 401 have a gimmick tutorial; MainManager.Japanese() picks the
		// jp or en resource name. Other stages keep the updateFunc set earlier in Init.
		switch(StageData.stageNumber)
		{
		//ステージ336
		case 336:
			OpenGimmickTutorial(MainManager.Japanese()?"gimmick_jp_9":"gimmick_en_9");
			break;
		//ステージ378
		case 378:
			OpenGimmickTutorial(MainManager.Japanese()?"gimmick_jp_8":"gimmick_en_8");
			break;
		//ステージ401
		case 401:
			OpenGimmickTutorial(MainManager.Japanese()?"gimmick_jp_10":"gimmick_en_10");
			break;
		}
	}
	
	private void OpenGimmickTutorial(string paperName)
	{
		// Skipped once the stage has a star record. Otherwise it hands the resource name to
		// gimmickTutorialResources, shows gimmickTutorial, hides the usual messageObject and opens
		// the message window; each of these three objects is skipped if unassigned.
		if(SaveData.instance.data.stageStars.Count >= StageData.stageNumber)
		{
			return;
		}
		
		if(gimmickTutorialResources != null)
		{
			gimmickTutorialResources.Set(paperName);
		}
		
		if(gimmickTutorial != null)
		{
			gimmickTutorial.SetActive(true);
		}
		
		if(messageObject != null)
		{
			messageObject.SetActive(false);
		}
		
		messageWindow.openFlag = true;

		updateFunc = UpdateTutorialGimmick;
	}
	
	private void UpdateTutorialGimmick()
	{
		//クリックしないようにしておく
		SetCatchForgive(false);
		
		if(messageWindow.openFlag == true && Input.GetMouseButtonDown(0))
		{
			messageWindow.openFlag = false;
			
			SetCatchForgive(true);
			
			updateFunc = UpdateDummy;
		}
	}
	
	private void SetCatchForgive(bool flag)
	{
		// Same effect as SetForgive, but it walks columns in the outer loop.
		for(int i=0; i<blockManager.blockTotalX; ++i)
		{
			for(int j=0; j<blockManager.blockTotalY; ++j)
			{
				blockManager.blocks[j,i].catchForgive = flag;
			}
		}
	}
}
