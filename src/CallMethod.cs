using UnityEngine;

/// <summary>
/// A call kept for later: the method is sent by name to the target with its parameter.
/// </summary>
public class CallMethod {
	GameObject target;
	string method;
	string param;

	public CallMethod(GameObject target, string method, string param) {
		this.target = target;
		this.method = method;
		this.param = param;
	}

	public void Call() {
		target.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
	}
}
