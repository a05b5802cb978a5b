using UnityEngine;

/// <summary>
/// One racer: its stamina and guts, the hurdle ahead with the balloon that calls for a jump, and
/// the food that presses eat up.
/// </summary>
public class RootHumSter : MonoBehaviour {
	public bool cpuFlag;
	public float guts;
	public float staminaMAX = 100f;
	public float staminaCurrent = 100f;
	public GameObject hurdleobj;
	public bool jumpFlag;
	public MessageWindow hukidashi;
	public GameObject eat;
	public int eatNum;
	public UILabel goodLabel;

	void Update() {
		if(eat.activeSelf && eatNum <= 0) {
			eat.SetActive(false);
		}
		float x = transform.localPosition.x;
		float hurdleX = hurdleobj.transform.localPosition.x;
		if(!jumpFlag && !hukidashi.openFlag && x >= hurdleX - 60 && x <= hurdleX) {
			hukidashi.Open();
		}
	}

	public void AnimationLabelGood() {
		goodLabel.text = "Good!";
		goodLabel.enabled = true;
	}
}
