// Stand-in for NGUI 2.x (widgets, slider, panels, popup list, button message): art is blank, sprites hold names.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
	/// <summary>
	/// Does nothing here, while NGUI resizes the widget to the pixel size of its sprite or texture.
	/// </summary>
	public virtual void MakePixelPerfect() {}
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISprite : UIWidget {
	public enum Type { Simple, Sliced, Tiled, Filled }
	public UIAtlas atlas;
	public string spriteName;
	public virtual Type type { get { return Type.Simple; } }
}

public class UISlicedSprite : UISprite {
	public override Type type { get { return Type.Sliced; } }
}

public class UITexture : UIWidget {
	public Texture mainTexture;
}

public class UIAtlas : MonoBehaviour {}

public class UIPanel : MonoBehaviour {}

public class UISlider : MonoBehaviour {
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	float mValue = 1f;
	public float sliderValue {
		get { return mValue; }
		set {
			float v = Mathf.Clamp(value, 0f, 1f);
			if (v == mValue) return;
			mValue = v;
			GameObject go = eventReceiver != null ? eventReceiver : gameObject;
			if (!string.IsNullOrEmpty(functionName)) go.SendMessage(functionName, v, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UIDraggablePanel : MonoBehaviour {
	Vector3 mStart;
	bool mStarted;
	void Awake() { mStart = transform.localPosition; mStarted = true; }
	/// <summary>
	/// Returns to the position held at Awake, while NGUI's ResetPosition places the content against
	/// the panel's clipped bounds.
	/// </summary>
	public void ResetPosition() { if (mStarted) transform.localPosition = mStart; }
	public void MoveRelative(Vector3 relative) { transform.localPosition += relative; }
}

// Centers on the child nearest to the draggable panel's origin (or the parent's), moving the panel there.
public class UICenterOnChild : MonoBehaviour {
	public GameObject centeredObject { get; private set; }
	public void Recenter() {
		Transform panel = transform.parent;
		for (Transform t = transform; t != null; t = t.parent)
			if (t.GetComponent<UIDraggablePanel>() != null) { panel = t; break; }
		if (panel == null) panel = transform;
		Vector3 center = panel.position;
		Transform best = null;
		float min = float.MaxValue;
		foreach (Transform child in transform) {
			if (!child.gameObject.activeSelf) continue;
			float d = (child.position - center).sqrMagnitude;
			if (d < min) { min = d; best = child; }
		}
		centeredObject = best != null ? best.gameObject : null;
		// The panel jumps there at once, while NGUI moves it with a spring over several frames.
		if (best != null) panel.position += center - best.position;
	}
}

public class UIPopupList : MonoBehaviour {
	public List<string> items = new List<string>();
}

public class UIButtonMessage : MonoBehaviour {
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }
	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	void OnClick() {
		if (!enabled || trigger != Trigger.OnClick || string.IsNullOrEmpty(functionName)) return;
		(target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
