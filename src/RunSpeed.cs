/*
 * In Run mode, moves rootHumster right every frame by speed, which taps raise. Timer counts time
 * since the last tap: for the first 0.3 s the player's gauge fills, and after 1 s speed returns to
 * foundationspeed and the gauge drains toward 0.2.
 */
using UnityEngine;

public class RunSpeed : MonoBehaviour {
	[SerializeField] private Animator run;

	public RootHumSter rootHumster;

	public float foundationspeed = 1;//basespeed

	public float speed = 1;//current speed

	public float timer = 10;

	public Vector3 currentspeed = new Vector3();

	public int staminaFlag;

	public UISprite speedSprite;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(RaceModeManager.CurrentMode == RaceModeManager.Mode.Run){
			timer += Time.deltaTime;
			if(timer < 0.3f && !rootHumster.cpuFlag && speedSprite.fillAmount<1){
				speedSprite.fillAmount += 0.08f;
			}
			if(timer > 1f){
				speed = foundationspeed;
				if(!rootHumster.cpuFlag && speedSprite.fillAmount > 0.2f){
					speedSprite.fillAmount -= 0.08f;
				}
			}
			if(staminaFlag == 0){
				currentspeed = Vector3.right * speed;
			}else if(staminaFlag == 1){
				// Speed is divided by 2 - guts/100, so guts 100 keeps full speed, guts 0 halves
				// it, and speed 2 with guts 50 gives about 1.33.
				currentspeed = Vector3.right * (speed/(2-rootHumster.guts/100));
			}
			rootHumster.gameObject.transform.localPosition += currentspeed;
			run.SetFloat("speed", currentspeed.x/2);
		}else{
			run.SetFloat("speed", 0);
		}
	}
}
