// Stand-in for EasyTouch 3.x and its EasyButton: static touch events raised by the host (HostTouch, HostDrag).
using UnityEngine;

public class Gesture {
	public GameObject pickObject;
	public Vector2 deltaPosition;
}

public class EasyTouch : MonoBehaviour {
	public delegate void TouchStartHandler(Gesture gesture);
	public delegate void TouchDownHandler(Gesture gesture);
	public delegate void TouchUpHandler(Gesture gesture);
	public delegate void DragHandler(Gesture gesture);
	public static event TouchStartHandler On_TouchStart;
	public static event TouchDownHandler On_TouchDown;
	public static event TouchUpHandler On_TouchUp;
	public static event DragHandler On_Drag;

	// A finger goes down on the picked object (null: nothing picked) and up again.
	public static void HostTouch(GameObject picked) {
		if (On_TouchStart != null) On_TouchStart(new Gesture { pickObject = picked });
		if (On_TouchDown != null) On_TouchDown(new Gesture { pickObject = picked });
		if (On_TouchUp != null) On_TouchUp(new Gesture { pickObject = picked });
	}
	public static void HostDrag(Vector2 delta) {
		if (On_Drag != null) On_Drag(new Gesture { deltaPosition = delta });
	}
}

public class EasyButton : MonoBehaviour {
	public delegate void ButtonUpHandler(string buttonName);
	public static event ButtonUpHandler On_ButtonUp;
}
