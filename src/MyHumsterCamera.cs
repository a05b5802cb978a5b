/*
 * Follows the player on x, or the hurdle body shifted 0.375 right when the hurdle view is active,
 * and clamps local x to [0, cameraMaxposition]. It then scrolls two optional background layers
 * against the camera's motion for parallax.
 */
using UnityEngine;

public class MyHumsterCamera : MonoBehaviour {
	[SerializeField] GameObject myHumster;

	[SerializeField] GameObject HurdleHumster;//ハードル走の時更新

	[SerializeField] GameObject HurdleHumsterBody;//ハードル走の時更新

	[SerializeField] GameObject BackGround2;

	[SerializeField] GameObject BackGround3;

	public float cameraMaxposition;
	
	float oldposX;
	float moveX;
	// Update is called once per frame
	void Update () {
		//ハードル時の場合自分以外のハムスター表示
		if(HurdleHumster.activeSelf){
			transform.position = new Vector3(HurdleHumsterBody.transform.position.x + 0.375f,transform.position.y,0);
		}else{
			transform.position = new Vector3(myHumster.transform.position.x,transform.position.y,0);
		}
		//カメラの位置が0以下だったら0 cameraMaxposition以上だったらcameraMaxposition
		if(transform.localPosition.x < 0){
			// This resets the whole local position, so y and z become zero too.
			transform.localPosition = Vector3.zero;
		}
		if(transform.localPosition.x > cameraMaxposition){
			transform.localPosition = Vector3.right * cameraMaxposition;
		}
		// With a clamped move of 2, BackGround2 shifts by -1 and BackGround3 by -0.4, so the
		// farther layer moves less.
		moveX = transform.localPosition.x - oldposX;
		if(BackGround2 != null) BackGround2.transform.localPosition += Vector3.left * moveX * 0.5f;
		if(BackGround3 != null) BackGround3.transform.localPosition += Vector3.left * moveX * 0.2f;
		oldposX = transform.localPosition.x;
	}
}
