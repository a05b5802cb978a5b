/*
 * Switches between scene root objects kept under this object, using LoadManager for a fade.
 * SceneChange records the target scene and starts a fade-out. LoadManager then calls
 * FinishFadeOut, which activates the matching root and starts the fade-in, and FinishFadeIn hides
 * the loader. At Start every root is parented here and deactivated, and the first scene comes from
 * the develop settings or the scene field.
 */
using UnityEngine;
public class SceneManager : MonoBehaviour {
	[System.Serializable]
	public class SceneObject {
		public Scene scene;
		public GameObject gameObject;
		public SceneObject(GameObject gameObject, Scene scene) {
			this.gameObject = gameObject;
			this.scene = scene;
		}
		public GameObject IsChange(Scene scene) {
			return this.scene == scene ? gameObject : null;
		}
	}
	[System.Serializable]
	public class Develop {
		public bool isDevelop;
		public Scene scene;
		public Develop(bool isDevelop, Scene scene) {
			this.isDevelop = isDevelop;
			this.scene = scene;
		}
	}
	[System.Serializable]
	public enum Scene {
		None,
		Main,
		Title,
		Game,
		Ranking
	}
	public Develop develop;
	public SceneObject[] sceneObject;
	public const Scene INIT_SCENE = Scene.Title;
	public Scene scene;
	public LoadManager load;
	void Awake() {
		// Publishes this component in Global.scene during Awake, ahead of every Start.
		Global.scene = gameObject.GetComponent<SceneManager>();
	}
	void Start() {
		InitSceneObject();
	}
	void InitSceneObject() {
		if(sceneObject == null) { return; }
		for(int i = 0;i < sceneObject.Length;i++) {
			if(sceneObject[i] != null) {
				sceneObject[i].gameObject.transform.parent = transform;
				sceneObject[i].gameObject.SetActive(false);
			}
		}
		// When develop is null neither branch runs, so no scene is loaded; None falls back to
		// Title in both branches.
		if(develop != null && !develop.isDevelop) {
			if(scene == Scene.None) {
				scene = Scene.Title;
			}
			SceneChange(scene);
		}
		else if(develop != null && develop.isDevelop) {
			if(develop.scene == Scene.None) {
				develop.scene = Scene.Title;
			}
			SceneChange(develop.scene);
		}
	}
	public void SceneChange(Scene scene) {
		// Without a loader the request is dropped and scene is not updated.
		if(load == null) { return; }
		load.gameObject.SetActive(true);
		load.StartFadeOut();
		this.scene = scene;
	}
	void SetScene() {
		if(sceneObject == null) { return; }
		for(int i = 0;i < sceneObject.Length;i++) {
			if(sceneObject[i] != null) {
				// The first root whose scene matches wins; if none match, current stays shown.
				GameObject g = sceneObject[i].IsChange(scene);
				if(g != null) {
					ChangeSceneObject(g);
					scene = sceneObject[i].scene;
					return;
				}
			}
		}
	}
	GameObject current;
	void ChangeSceneObject(GameObject gameObject) {
		if(current != null) {
			current.transform.parent = transform;
			// A parked root is shrunk near zero as well as deactivated and reparented under this
			// object.
			current.transform.localScale = Vector3.one * 0.0001f;
			current.SetActive(false);
		}
		gameObject.transform.parent = null;
		gameObject.transform.localScale = Vector3.one;
		gameObject.SetActive(true);
		current = gameObject;
	}
	public void FinishFadeIn() {
		load.gameObject.SetActive(false);
	}
	public void FinishFadeOut() {
		SetScene();
		load.StartFadeIn();
	}
}
