/*
 * Waits until the second Update, then loads the Title scene once through SceneManager2.
 */
using UnityEngine;
public class StartManager : MonoBehaviour {
	int frame;
	void Start() {
		
	}
	void Update() {
		frame++;
		if(frame == 2) {
			SceneManager2.instance.Load("Title");
		}
	}
}
