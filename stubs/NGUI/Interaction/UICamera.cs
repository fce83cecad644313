// Stand-in for NGUI 3.x (Tasharen Entertainment): UICamera, the event system of NGUI. A tap of
// the start's script on an object of an NGUI tree reaches it as NGUI sends a touch: OnPress(true),
// OnPress(false), then OnClick, by message to the object and a copy to genericEventHandler. A drag
// of the script (Drag) is sent over frames from the first UI camera's Update, as NGUI sends a moving touch.
// Written from the game's calls; not the NGUI source.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>One touch (or the mouse) as NGUI tracks it.</summary>
	public class MouseOrTouch
	{
		public Vector2 pos;
		public GameObject current;
		public GameObject pressed;
	}

	/// <summary>Every enabled UI camera.</summary>
	static public List<UICamera> list = new List<UICamera>();

	/// <summary>The UI camera sending the current event, else null.</summary>
	static public UICamera current;

	/// <summary>The touch of the current event, else null.</summary>
	static public MouseOrTouch currentTouch;

	/// <summary>Touch id of the current event: -1 for the left mouse button.</summary>
	static public int currentTouchID = -1;

	/// <summary>The object under the touch while it is pressed (a touch hovers nothing once released).</summary>
	static public GameObject hoveredObject;

	/// <summary>Receives a copy of every event sent to any object.</summary>
	static public GameObject genericEventHandler;

	public bool allowMultiTouch = true;

	static bool mNotifying = false;

	// The start's drag in progress: its touch (pressed: the dragged object), its target, the move a
	// frame and the frames left.
	static MouseOrTouch mDrag;
	static GameObject mDropTarget;
	static Vector2 mDragStep;
	static int mDragFrames, mDragLeft;

	/// <summary>Puts the tap dispatch ahead of Unity's own collider clicks in the engine's click hook.</summary>
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void RegisterClickHandler ()
	{
		Engine.ClickHandlers.Insert(0, OnHostClick);
	}

	void OnEnable () { list.Add(this); }
	void OnDisable () { list.Remove(this); }

	/// <summary>Sends the event to the object if it is active, and a copy to genericEventHandler.</summary>
	static public void Notify (GameObject go, string funcName, object obj)
	{
		if (mNotifying) return;
		mNotifying = true;
		if (NGUITools.GetActive(go))
		{
			go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
			if (genericEventHandler != null && genericEventHandler != go)
				genericEventHandler.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		}
		mNotifying = false;
	}

	/// <summary>
	/// The engine's click hook: takes a tap on an active object of an NGUI tree (one holding, or
	/// lying below, an NGUI component) whose collider, if it has one, is enabled.
	/// </summary>
	static bool OnHostClick (GameObject go)
	{
		if (!TakesTouch(go)) return false;

		current = (list.Count > 0) ? list[0] : null;
		currentTouchID = -1;
		currentTouch = new MouseOrTouch();
		currentTouch.current = go;
		currentTouch.pressed = go;
		currentTouch.pos = ScreenPoint(go);
		hoveredObject = go;

		Notify(go, "OnPress", true);
		hoveredObject = null;
		Notify(go, "OnPress", false);
		Notify(go, "OnClick", null);

		currentTouch = null;
		current = null;
		return true;
	}

	/// <summary>
	/// The start's drag of go onto target: OnPress(true) on go in the next frame, OnDrag(delta / frames)
	/// in each of the frames after (delta: the finger's move in screen pixels, by default from go's
	/// screen point to target's), then in one more frame, with target as hoveredObject, OnPress(false)
	/// on go and OnDrop(go) on target. False if go takes no touch or no UI camera is enabled.
	/// </summary>
	static public bool Drag (GameObject go, GameObject target, Vector2? delta, int frames)
	{
		if (!TakesTouch(go) || list.Count == 0) return false;
		mDrag = new MouseOrTouch();
		mDrag.pressed = mDrag.current = go;
		mDrag.pos = ScreenPoint(go);
		mDropTarget = target;
		mDragStep = (delta ?? (ScreenPoint(target) - mDrag.pos)) / frames;
		mDragFrames = mDragLeft = frames + 1;
		return true;
	}

	void Update ()
	{
		if (mDrag == null || list[0] != this) return;
		current = this;
		currentTouch = mDrag;
		GameObject go = mDrag.pressed;
		if (mDragLeft == mDragFrames)
		{
			hoveredObject = go;
			Notify(go, "OnPress", true);
		}
		else if (mDragLeft > 0)
		{
			mDrag.pos += mDragStep;
			Notify(go, "OnDrag", mDragStep);
		}
		else
		{
			mDrag.current = hoveredObject = mDropTarget;
			Notify(go, "OnPress", false);
			Notify(mDropTarget, "OnDrop", go);
			hoveredObject = null;
			mDrag = null;
		}
		mDragLeft--;
		currentTouch = null;
		current = null;
	}

	static bool TakesTouch (GameObject go)
	{
		if (!NGUITools.GetActive(go) || !InNGUITree(go)) return false;
		Collider col = go.GetComponent<Collider>();
		return col == null || col.enabled;
	}

	static Vector2 ScreenPoint (GameObject go)
	{
		Camera cam = (list.Count > 0) ? list[0].GetComponent<Camera>() : null;
		return (cam != null) ? (Vector2)cam.WorldToScreenPoint(go.transform.position) : Vector2.zero;
	}

	static bool InNGUITree (GameObject go)
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			if (t.GetComponent<UIRect>() != null || t.GetComponent<UIButton>() != null ||
				t.GetComponent<UIEventListener>() != null || t.GetComponent<UIEventTrigger>() != null ||
				t.GetComponent<UIImageButton>() != null || t.GetComponent<UIProgressBar>() != null ||
				t.GetComponent<UICamera>() != null)
				return true;
		}
		return false;
	}
}
