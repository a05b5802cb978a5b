// Replacement for NGUI's widgets: they keep what is set on them and draw nothing.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public int depth;

	public void SetDimensions(int w, int h) {
		width = w;
		height = h;
	}

	// Without the art there is no pixel size to take.
	public virtual void MakePixelPerfect() {
	}

	public float alpha {
		get { return color.a; }
		set { color.a = value; }
	}

	// Sizes the box collider on this object to the widget.
	public void ResizeCollider() {
		BoxCollider box = GetComponent<BoxCollider>();
		if(box != null) { box.size = new Vector3(width, height, box.size.z); }
	}
}

public class UISprite : UIWidget {
	public string spriteName;
	public float fillAmount = 1f;
	public UIAtlas atlas;
}

public class UITexture : UIWidget {
	public Texture2D mainTexture;

	// The size of its texture.
	public override void MakePixelPerfect() {
		if(mainTexture != null) { SetDimensions(mainTexture.width, mainTexture.height); }
	}
}

public class UILabel : UIWidget {
	public string text = "";
	public int maxLineCount;
	public Color effectColor = Color.black;
}

public class UIInput : MonoBehaviour {
	public static UIInput current;
	public string value = "";
	public string defaultText = "";

	public string text {
		get { return value; }
		set { this.value = value; }
	}
}

public class UIProgressBar : MonoBehaviour {
	public static UIProgressBar current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float mValue;

	// A new value, as a finger moving the bar sets it, runs the change delegates with this bar as current.
	public float value {
		get { return mValue; }
		set {
			if(mValue == value) { return; }
			mValue = value;
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}
}

// A method of a target that a widget's event calls.
public class EventDelegate {
	readonly MonoBehaviour target;
	readonly string methodName;

	public EventDelegate(MonoBehaviour target, string methodName) {
		this.target = target;
		this.methodName = methodName;
	}

	public static void Execute(List<EventDelegate> list) {
		foreach(EventDelegate d in list) { d.target.gameObject.SendMessage(d.methodName); }
	}
}

public class UIPanel : MonoBehaviour {
	public Vector2 clipOffset;
	public int startingRenderQueue = 3000;
	public Vector4 baseClipRegion;
	public int depth;
	public float alpha = 1f;
}

public class UIScrollView : MonoBehaviour {
}

public class UIDragScrollView : MonoBehaviour {
}

public class UICamera : MonoBehaviour {
}

public class UIDraggableCamera : MonoBehaviour {
}

public class UIDragCamera : MonoBehaviour {
}

public class UIAtlas : MonoBehaviour {
	public List<string> spriteNames = new List<string>();
}
