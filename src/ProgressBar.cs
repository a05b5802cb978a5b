using DarkTonic.MasterAudio;
using UnityEngine;

/// <summary>
/// Spins the object at 360 degrees per second, in the negative z direction, scaled by frame time.
/// </summary>
public class ProgressBar : MonoBehaviour {
	public const float SPEED = -1f;

	private bool start = false;

	// Awake Function
	private void Awake() {
	}

	// Use this for initialization
	private void Start() {
		// Spinning begins at the first frame.
		this.start = true;
	}

	// Update is called once per frame
	private void Update() {
		if (this.start) {
			transform.eulerAngles = new Vector3(0f, 0f, transform.eulerAngles.z + (Time.deltaTime * 360f * SPEED));
		}
	}

	// OnEnable Function
	private void OnEnable() {
	}

	public void Stop() {
		this.start = false;
	}

	public void ReStart() {
		this.start = true;
	}

	public void InitStart() {
		this.start = true;
	}

	public void Finish() {
		this.start = false;
	}
}
