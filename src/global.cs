/*
 * Holds static fields shared across the program; nothing here assigns them, so they start null.
 */
using UnityEngine;




public class Global : MonoBehaviour {
	public static MonoBehaviour mono;

    public static SceneManager scene;
	
	public static string deviceId;
	public static string country;
}
