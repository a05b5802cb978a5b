/*
 * Forwards screen views and events to a Java class through CallStatic from AndroidBase, passing
 * the id set in the inspector as the first argument.
 */
using UnityEngine;
namespace Cross.Android.Analytics {
	public class AnalyticsManager : AndroidBase<AnalyticsManager> {
		[SerializeField] private string id = string.Empty;

		#region Accessor
		protected override string ClassName{
			get{ return "com.obveza.analytics.AnalyticsManager"; }
		}
		static string Id
		{ 
			get {
				if (Instance == null)
					return string.Empty;

				return Instance.id;
			}
		}
#endregion

		#region method
		
		
		public static void SendScreenView(string page){

			Debug.Log ("P = " + page);

			// Returns before any Java call when there is no instance, Skip is set or the id is
			// empty, though the page has already been logged above.
			if (Instance == null || Skip || string.IsNullOrEmpty(Id))
				return;

			if (!ExistAndroidJavaObject)
				return;
			
			CallStatic("sendScreenView", Id, page);
		}
		
		
		public static void SendEvent(string category, string action, string label){

			if (Instance == null || Skip || string.IsNullOrEmpty(Id))
				return;

			if (!ExistAndroidJavaObject)
				return;
			
			CallStatic("sendEvent",Id, category, action, label);
		}
#endregion
	}
}
