/*
 * Keeps the item upright by resetting its world rotation to zero every frame, whatever its
 * parents' rotation.
 */
using UnityEngine;

public class RouletteTarget : MonoBehaviour
{

    public GameObject itemObject;
    public UISprite itemSprite;
    public UILabel itemNum;
    public UISprite frameSprite;

    Vector3 rot;
	// Use this for initialization
	void Start () {
	
	}


	void Update (){
		itemObject.gameObject.transform.eulerAngles = Vector3.zero;
	}


	
}
