using System;
using UnityEngine;

/// <summary>
/// Holds the most recently awakened instance. It is null until one awakes.
/// </summary>
public class UnityObjectSingleton : MonoBehaviour {
	private static UnityEngine.Object instance;

	public static UnityEngine.Object GetInstance() {
		return UnityObjectSingleton.instance;
	}

	private void Awake() {
		UnityObjectSingleton.instance = this;
	}
}
