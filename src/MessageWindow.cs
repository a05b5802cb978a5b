using UnityEngine;

/// <summary>
/// A popup: openFlag shows or hides the window and its touch filter; with autoCloseTime set it
/// closes by itself after that many seconds.
/// </summary>
public class MessageWindow : MonoBehaviour {
	public GameObject window;
	public GameObject fillter;
	public GameObject endMyFillter;
	public UILabel textMesh;
	public UILabel titleLabel;
	public float autoCloseTime;

	bool open;
	float openTime;

	public bool openFlag {
		get { return open; }
		set {
			open = value;
			openTime = 0f;
			window.SetActive(value);
			if(fillter != null) {
				fillter.SetActive(value);
			}
		}
	}

	public string text {
		get { return textMesh.text; }
		set { textMesh.text = value; }
	}

	void Update() {
		if(open && autoCloseTime > 0f) {
			openTime += Time.deltaTime;
			if(openTime >= autoCloseTime) {
				openFlag = false;
			}
		}
	}

	public void Init() {
		openFlag = false;
	}

	public void Open() {
		openFlag = true;
	}

	public void Close() {
		openFlag = false;
	}

	public bool GetWindowActiveInHierarchy() {
		return window.activeInHierarchy;
	}
}
