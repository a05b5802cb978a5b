/*
 * Holds inspector references to two sprites and a box collider; it has no behaviour of its own.
 */
using UnityEngine;

public class MenuHidenButton : MonoBehaviour {
	public UISprite sprite;
	public UISprite lockSprite;
	public BoxCollider colider;
}
