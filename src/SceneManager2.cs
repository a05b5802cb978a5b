using UnityEngine;
/// <summary>
/// Loads scenes by name for every screen; it lives on a boot object that survives scene loads.
/// </summary>
public class SceneManager2 : MonoBehaviour {
	public static SceneManager2 instance;
	void Awake() {
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
	public void Load(string scene) {
		Application.LoadLevel(scene);
	}
}
