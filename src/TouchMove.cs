using UnityEngine;

/// <summary>
/// The stage map's scrolling: the camera the map is seen through.
/// </summary>
public class TouchMove : MonoBehaviour {
	public Camera camera;
}
