using UnityEngine;

/// <summary>
/// Every handler here has an empty body, so this component adds no behaviour. Unity still calls
/// declared message methods, such as Update and LateUpdate every frame, even when they are empty.
/// </summary>
public class CommonBase : MonoBehaviour {
	// Awake Function
	private void Awake() {
	}

	// Use this for initialization
	private void Start() {
	}

	// Update is called once per frame
	private void Update() {
	}

	// LateUpdate is called once per frame
	private void LateUpdate() {
	}

	/// <summary>
	/// Runs on the fixed physics timestep, not once per frame, so it may run zero or several times
	/// between frames.
	/// </summary>
	private void FixedUpdate() {
	}

	// Destroy Function
	private void OnDestroy() {
	}

	// OnEnable Function
	private void OnEnable() {
	}

	// OnDissable Function
	private void OnDisable() {
	}

	// MonoBehaviour
	private void OnApplicationPause(bool pause) {
	}

	// MonoBehaviour
	private void OnApplicationFocus(bool focus) {
	}

	// MonoBehaviour
	private void OnApplicationQuit() {
	}

	// MonoBehaviour
	private void OnMouseEnter() {
	}

	// MonoBehaviour
	private void OnMouseOver() {
	}

	// MonoBehaviour
	private void OnMouseExit() {
	}

	// MonoBehaviour
	private void OnMouseDown() {
	}

	// MonoBehaviour
	private void OnMouseUp() {
	}

	// MonoBehaviour
	private void OnMouseUpAsButton() {
	}

	// MonoBehaviour
	private void OnMouseDrag() {
	}

	// MonoBehaviour
	private void OnTriggerEnter() {
	}

	// MonoBehaviour
	private void OnTriggerExit() {
	}

	// MonoBehaviour
	private void OnTriggerStay() {
	}

	// MonoBehaviour
	private void OnCollisionEnter() {
	}

	// MonoBehaviour
	private void OnCollisionExit() {
	}

	// MonoBehaviour
	private void OnCollisionStay() {
	}

	// MonoBehaviour
	private void OnControllerColliderHit() {
	}
}
