/*
 * Handles presses on the action button, acting on RunSpeed and its rootHumster. In Run mode, a
 * press just before the hurdle flags a jump. Otherwise, in Run mode it boosts speed and costs 5
 * stamina, or restores stamina when staminaFlag is 2. In Go mode the first press is a start dash.
 * Update picks the button sprite from changeSpriteFlag.
 */
using UnityEngine;

public class TapPoint : MonoBehaviour {
	[SerializeField] private RunSpeed runspeed;

	[SerializeField] private GameObject tweenTarget;

	[SerializeField] private UILabel animationLabel;

	[SerializeField] private UISprite buttonSprite;

	private float angle;

	private int combo;

	private bool anglePlus = true;

	private bool comboflag;

	//buttonの画像を切り替えるかのフラグ
	public bool changeSpriteFlag;

	//startでダッシュしてるかのフラグ
	private bool startDashFlag;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if(changeSpriteFlag){
			buttonSprite.spriteName = "bt_action_on";
		}else{
			buttonSprite.spriteName = "bt_action";
		}
	}

	void OnPress (bool isDown){
		if(isDown){
			if(RaceModeManager.CurrentMode == RaceModeManager.Mode.Run){
				// The jump window is the 60 local units up to the hurdle's x: with the hurdle at
				// 500, presses from 440 to 500 count.
				if(runspeed.rootHumster.gameObject.transform.localPosition.x >= runspeed.rootHumster.hurdleobj.transform.localPosition.x-60 && 
				   runspeed.rootHumster.gameObject.transform.localPosition.x <= runspeed.rootHumster.hurdleobj.transform.localPosition.x){
					runspeed.rootHumster.jumpFlag = true;
					runspeed.rootHumster.hukidashi.Close();
					runspeed.rootHumster.AnimationLabelGood();
				}else{
					if(runspeed.rootHumster.eat.activeSelf){
						runspeed.rootHumster.eatNum -= 10;
					}else{
						// The boost applies only when more than 1 s has passed since the last tap.
						// Resetting timer keeps RunSpeed from restoring the base speed, so quick
						// taps hold the boost.
						if(runspeed.timer > 1) runspeed.speed = runspeed.foundationspeed * 2.5f;
						AnimationLabelFight();
						runspeed.timer = 0;
						if(runspeed.staminaFlag != 2){
							runspeed.rootHumster.staminaCurrent -= 5;
						}else{
							// With staminaFlag 2, each press restores 2% of staminaMAX.
							runspeed.rootHumster.staminaCurrent += runspeed.rootHumster.staminaMAX * 0.02f;
						}
					}
				}
			}else if(RaceModeManager.CurrentMode == RaceModeManager.Mode.Go){
				if(!startDashFlag){
					startDashFlag = true;
					// The flag limits the fivefold dash to one press; RunSpeed ignores timer until
					// Run mode starts, so the dash lasts 1 s into Run.
					runspeed.speed = runspeed.speed * 5;
					runspeed.timer = 0;
				}else{
					if(runspeed.staminaFlag != 2){
						runspeed.rootHumster.staminaCurrent -= 5;
					}
				}
			}else{
				if(runspeed.staminaFlag != 2){
					runspeed.rootHumster.staminaCurrent -= 5;
				}
			}
		}
	}

	//buttonアニメ
	private void AnimationDamDam(){
		iTween.ScaleTo(tweenTarget
		               ,iTween.Hash(
			"x",1.1f
			,"y",1.1f
			,"islocal",true
			,"time",0.02f
			,"easeType",iTween.EaseType.easeInOutBack
			,"oncomplete","AnimationDamDamEnd"
			,"oncompletetarget",gameObject
			)
		               );
	}
	//buttonアニメ
	private void AnimationDamDamEnd(){
		iTween.ScaleTo(tweenTarget
		               ,iTween.Hash(
			"x",1f
			,"y",1f
			,"islocal",true
			,"time",0.08f
			,"easeType",iTween.EaseType.easeInOutBack
			)
		               );
	}


	//Fight表示(buttonを押した時)
	void AnimationLabelFight(){
		animationLabel.text = "Fight!!";
		animationLabel.enabled = true;
		
		animationLabel.transform.localPosition = new Vector3(22,-250,0);
		// The label starts at y -250 and rises to -140, and the oncomplete callback hides it.
		iTween.MoveTo(animationLabel.gameObject,iTween.Hash(
			"y",-140f,
			"islocal",true,
			"oncomplete","AnimationLabelFightEnd",
			"oncompletetarget",gameObject
			));
	}
	//終わった時に呼ばれるメソッド
	//Fight非表示
	void AnimationLabelFightEnd(){
		animationLabel.enabled = false;
	}
}
