/*
 * Handles a click on its object: it counts down an optional use limit, records the click so that
 * GetClick can poll for it, then either switches scene or forwards the click to target objects by
 * SendMessage.
 */
using DarkTonic.MasterAudio;
using System;
using UnityEngine;

public class TouchUtility : MonoBehaviour {
	[Serializable]
	public class SendGameObject {
		public GameObject gameObject;

		public string methodName = "OnClick";

		public SendGameObject(GameObject gameObject, string methodName) {
			this.gameObject = gameObject;
			this.methodName = methodName;
		}
	}

	/// <summary>
	/// -1 means unlimited; a positive value allows that many clicks, and 0 ignores every further
	/// click.
	/// </summary>
	public int limit = -1;

	public int index;

	public string name;

	public SceneManager.Scene scene;

	public TouchUtility.SendGameObject[] sendGameObject = new TouchUtility.SendGameObject[] { new TouchUtility.SendGameObject(null, "OnClick") };

	private bool isClick;

	/// <summary>
	/// Reports whether a click happened since the last call and clears the flag, so each click is
	/// reported only once.
	/// </summary>
	public bool GetClick() {
		bool result = this.isClick;
		this.isClick = false;
		return result;
	}

	private void OnClick() {
		if (this.limit == 0) {
			return;
		}
		if (this.limit > 0) {
			this.limit--;
		}
		this.isClick = true;
		// A set scene takes priority; targets get messages only when scene is None.
		if (this.scene != SceneManager.Scene.None) {
			Global.scene.SceneChange(this.scene);
		} else if (this.sendGameObject != null) {
			for (int i = 0; i < this.sendGameObject.Length; i++) {
				if (this.sendGameObject[i] != null && this.sendGameObject[i].gameObject && !string.IsNullOrEmpty(this.sendGameObject[i].methodName)) {
					// Passes this component as the argument; DontRequireReceiver means a target
					// without the method is skipped with no error.
					this.sendGameObject[i].gameObject.SendMessage(this.sendGameObject[i].methodName, this, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	private void Awake() {
		this.isClick = false;
		// Falls back to the GameObject's name when none was set in the inspector.
		if (string.IsNullOrEmpty(this.name)) {
			this.name = base.gameObject.name;
		}
	}
}
