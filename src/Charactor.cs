/*
 * Drives a physics-based runner: each frame it resets the run animation, and in Game mode a click
 * gives a capped jump. Holding the button some time after the last allowed jump spends guts for
 * small upward pushes. Touching the object named "Ground" restores jumps, guts and the hold timer.
 * Both game-over methods swap in the give-up animation and turn colliders into triggers, so the
 * body stops colliding.
 */
using UnityEngine;

public class Charactor : MonoBehaviour {
	public const int MAX_JUMP_COUNT = 2;//2回までジャンプできる

	public Rigidbody charactor;

	public BoxCollider charactorCollider;
	public BoxCollider gameOverCollider;
	public SphereCollider eatRangeCollider;

	//走り中使用する
	public GameObject runAnimation;
	//ゲームオーバー時有効にする
	public GameObject giveUpAnimation;


	//キャラの操作をrunアニメに渡すために必要な変数
	[SerializeField] private Animator run;

	/// <summary>
	/// Counts jumps since the last Ground contact; once it reaches MAX_JUMP_COUNT, clicks stop
	/// jumping and gutsTime starts growing.
	/// </summary>
	public int jumpCount;

	public float gutsMax;

	public float guts;

	private float gutsTime;

	private float animator;
	
	public float force = 5f;//ジャンプの力
	
	private float gutsforce = 0.2f;//gutsを使って走る時の力

	void Start () {
	}

	void Update () {

		//そもそものアニメ
		run.SetFloat("speed",1f);
		runAnimation.transform.eulerAngles = Vector3.zero;

		if(RunGameManager.mode == RunGameManager.Mode.Game){
			if(jumpCount >= MAX_JUMP_COUNT){//2回ジャンプした時にガッツの時間計る
				gutsTime += Time.deltaTime;
			}
			if(jumpCount < MAX_JUMP_COUNT && Input.GetMouseButtonDown(0)){//2回ジャンプに制限
				jumpCount++;
				//ジャンプの力をシンプルにする
				charactor.velocity = Vector3.zero;
				charactor.angularVelocity = Vector3.zero;
				charactor.AddForce(transform.up * force,ForceMode.VelocityChange);
			}else if(gutsTime >= 0.35f && Input.GetMouseButton(0) && guts > 0){//しばらくした時
				charactor.AddForce(transform.up * gutsforce,ForceMode.VelocityChange);//ガッツを消費して走る
				guts --;
				run.SetFloat("speed",2f);
				runAnimation.transform.eulerAngles = Vector3.back * 30;
			}
		}
	}

	void OnCollisionEnter(Collision collision){
		if(collision.gameObject.name == "Ground"){
			jumpCount = 0;
			guts = gutsMax;
			gutsTime = 0;
		}
	}

	//ゴ－ルした時かガッツがなくなって自滅した時
	public void GameOver(){
		runAnimation.SetActive(false);
		giveUpAnimation.SetActive(true);
		charactor.velocity = Vector3.zero;
		charactor.AddForce(transform.up * 2,ForceMode.VelocityChange);
		charactor.angularVelocity = Vector3.zero;
		charactor.AddTorque(Vector3.forward * 200,ForceMode.VelocityChange);
		charactorCollider.isTrigger = true;
		gameOverCollider.isTrigger = true;
		eatRangeCollider.isTrigger = true;

	}

	//PauseからRetireを押した時
	public void GameOverStaminaNon(){
		runAnimation.SetActive(false);
		giveUpAnimation.SetActive(true);
		charactor.velocity = Vector3.zero;
		charactor.angularVelocity = Vector3.zero;
		gameOverCollider.isTrigger = true;
		eatRangeCollider.isTrigger = true;
	}
}
