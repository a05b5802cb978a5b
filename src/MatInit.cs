/*
 * Initializes the MAT SDK once per process from serialized keys and measures a session, then lets
 * other code report purchases as MAT events tagged with the saved user id.
 */
using UnityEngine;

public class MatInit : MonoBehaviour {
	[SerializeField]
	private string advertiserId = string.Empty;
	[SerializeField]
	private string conversionKey = string.Empty;
	/// <summary>
	/// Static, so the first instance with both keys set initializes the SDK and later instances
	/// skip; Purchase does nothing until then.
	/// </summary>
	private static bool init;
	void Start() {
		if(init) { return; }
		if(string.IsNullOrEmpty(advertiserId) || string.IsNullOrEmpty(conversionKey)) {
			return;
		}
		MATSDK.MATBinding.Init(advertiserId, conversionKey);
		MATSDK.MATBinding.MeasureSession();
		init = true;
	}
	public static void Purchase(double revenue, string currencyCode, string refId) {
		if(!init) { return; }
		if(SaveData.instance != null && SaveData.instance.data != null) {
			MATSDK.MATBinding.SetUserId(SaveData.instance.data.user_id.ToString());
		}
		MATSDK.MATBinding.MeasureEvent(new MATSDK.MATEvent("purchase"){
			revenue = revenue,
			currencyCode = currencyCode,
			advertiserRefId = refId
		});
	}
}
