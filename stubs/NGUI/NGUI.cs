// Stand-in for the NGUI user-interface package: widgets are components that hold the values the game sets; nothing is drawn.
using UnityEngine;

public class UIRect : MonoBehaviour {
	public float alpha = 1f;
}

public class UIWidget : UIRect {
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	public Color color = Color.white;
	public int depth;
	public int width;
	public int height;
	public Pivot pivot = Pivot.Center;

	public void MakePixelPerfect () { }

	public void SetRect (float x, float y, float width, float height) {
		transform.localPosition = new Vector3 (x, y, 0f);
		this.width = (int)width;
		this.height = (int)height;
	}
}

public class UILabel : UIWidget {
	public string text = "";
	public int fontSize = 20;

	/// <summary>One character is as wide as the font is high; colour tags such as [ffffff] and [-] take no room.</summary>
	public Vector2 printedSize {
		get { return new Vector2 (System.Text.RegularExpressions.Regex.Replace (text, @"\[([0-9a-fA-F]{6}|-)\]", "").Length * fontSize, fontSize); }
	}
}

public class UISprite : UIWidget {
	public string spriteName;
	public UIAtlas atlas;
}

public class UITexture : UIWidget {
	public Texture mainTexture;
}

public class UIPanel : UIRect {
	public int depth;
	public UIDrawCall.Clipping clipping;
	public Vector2 clipOffset;
}

public class UIAtlas : MonoBehaviour { }

public class UIButtonMessage : MonoBehaviour {
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }
}

public class UIDrawCall : MonoBehaviour {
	public enum Clipping { None, SoftClip }
}

public static class NGUITools {
	public static BoxCollider AddWidgetCollider (GameObject go) { return go.GetComponent<BoxCollider> (); }
}
