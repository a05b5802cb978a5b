// Replacement for NGUI's widgets: they keep what is set on them and draw nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;

	public float alpha {
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UISprite : UIWidget {
	public string spriteName;
	public float fillAmount = 1f;
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UIInput : MonoBehaviour {
	public static UIInput current;
	public string value = "";
}
