/*
 * Component holding references to a purchase message window and a shop window.
 */
using National.GIAP.StoreKitEx;
using UnityEngine;

public class StoreKitEventListenerCustomized : MonoBehaviour {
	public MessageWindow purchaseMsgDialog;

	public MessageWindow shopDialog;
}
