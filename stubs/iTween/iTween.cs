// Stand-in for iTween (Pixelplacement), the tween plug-in: only the members the game calls. Each tween is an
// iTween component on its object that interpolates for real on the engine's clock (scaled, or unscaled
// with "ignoretimescale"), is destroyed when it ends and then sends its "oncomplete" message, as iTween does.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// The easing curves the game names, plus iTween's default (easeOutExpo).
	/// </summary>
	public enum EaseType
	{
		easeOutExpo,
		easeInSine,
		easeOutSine,
		easeOutBack,
		linear
	}

	// Every live tween, for StopByName.
	private static List<iTween> tweens = new List<iTween>();

	static iTween()
	{
		Engine.Resetting += () => tweens.Clear();
	}

	private Hashtable args;
	private string type, method;
	private string _name;
	private float time, runningTime, lastEased;
	private EaseType easeType;
	private bool useRealTime, isRunning, disposed;
	private Vector3 from, to;
	private Color[] fromColors, toColors;
	private Renderer fadeRenderer;

	#region Public calls

	/// <summary>
	/// Pairs of key and value into a Hashtable; an odd count is an error and gives null.
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		if (args.Length % 2 != 0)
		{
			Debug.LogError("Tween Error: Hash requires an even number of arguments!");
			return null;
		}
		Hashtable hashTable = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length - 1; i += 2)
		{
			hashTable.Add(args[i], args[i + 1]);
		}
		return hashTable;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "move", "to");
	}

	/// <summary>
	/// Moves by "amount" in the object's own space.
	/// </summary>
	public static void MoveBy(GameObject target, Hashtable args)
	{
		Launch(target, args, "move", "by");
	}

	public static void MoveBy(GameObject target, Vector3 amount, float time)
	{
		MoveBy(target, Hash("amount", amount, "time", time));
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "scale", "to");
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		ScaleTo(target, Hash("scale", scale, "time", time));
	}

	/// <summary>
	/// Turns to the world Euler angles "rotation" the short way round on each axis.
	/// </summary>
	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "rotate", "to");
	}

	/// <summary>
	/// Turns by "amount" whole turns on each axis (1 is 360 degrees), in the object's own space.
	/// </summary>
	public static void RotateBy(GameObject target, Hashtable args)
	{
		Launch(target, args, "rotate", "by");
	}

	/// <summary>
	/// Fades the renderer's material colour to "alpha"; children fade along ("includechildren", default
	/// true) but only the object itself sends the callbacks.
	/// </summary>
	public static void FadeTo(GameObject target, Hashtable args)
	{
		args = CleanArgs(args);
		if (!args.Contains("includechildren") || (bool)args["includechildren"])
		{
			foreach (Transform child in target.transform)
			{
				Hashtable argsCopy = (Hashtable)args.Clone();
				argsCopy["ischild"] = true;
				FadeTo(child.gameObject, argsCopy);
			}
		}
		Launch(target, args, "color", "fade");
	}

	/// <summary>
	/// Ends every tween on the object where it stands, without callbacks.
	/// </summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween item in target.GetComponents<iTween>())
		{
			item.Dispose();
		}
	}

	public static void StopByName(string name)
	{
		foreach (iTween item in tweens.ToArray())
		{
			if (item._name == name)
			{
				item.Dispose();
			}
		}
	}

	public static void Pause(GameObject target)
	{
		foreach (iTween item in target.GetComponents<iTween>())
		{
			item.enabled = false;
		}
	}

	public static void Resume(GameObject target)
	{
		foreach (iTween item in target.GetComponents<iTween>())
		{
			item.enabled = true;
		}
	}

	#endregion
	#region Tween life

	private static Hashtable CleanArgs(Hashtable args)
	{
		Hashtable clean = new Hashtable(args.Count);
		foreach (DictionaryEntry item in args)
		{
			clean[item.Key.ToString().ToLower()] = item.Value;
		}
		return clean;
	}

	private static void Launch(GameObject target, Hashtable args, string type, string method)
	{
		args = CleanArgs(args);
		// A new tween of the same kind takes over from the one still running on the object.
		foreach (iTween item in target.GetComponents<iTween>())
		{
			if (item.type == type && !item.disposed)
			{
				item.Dispose();
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.type = type;
		tween.method = method;
		tween._name = args.Contains("name") ? (string)args["name"] : null;
		tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.easeType = args.Contains("easetype") ? ToEaseType(args["easetype"]) : EaseType.easeOutExpo;
		tween.useRealTime = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		tweens.Add(tween);
	}

	private static EaseType ToEaseType(object value)
	{
		if (value is string)
		{
			return (EaseType)Enum.Parse(typeof(EaseType), (string)value, true);
		}
		return (EaseType)value;
	}

	// The start values are taken when the tween starts, as iTween does.
	void Start()
	{
		if (args == null || disposed)
		{
			return;
		}
		switch (type + method)
		{
			case "moveto":
				from = transform.position;
				to = (Vector3)args["position"];
				break;
			case "moveby":
				to = (Vector3)args["amount"];
				break;
			case "scaleto":
				from = transform.localScale;
				to = (Vector3)args["scale"];
				break;
			case "rotateto":
				from = transform.eulerAngles;
				to = (Vector3)args["rotation"];
				to = new Vector3(ShortWay(from.x, to.x), ShortWay(from.y, to.y), ShortWay(from.z, to.z));
				break;
			case "rotateby":
				to = (Vector3)args["amount"] * 360f;
				break;
			case "colorfade":
				fadeRenderer = GetComponent<Renderer>();
				if (fadeRenderer != null)
				{
					fromColors = new Color[] { fadeRenderer.material.color };
					toColors = new Color[] { fadeRenderer.material.color };
					toColors[0].a = args.Contains("alpha") ? Convert.ToSingle(args["alpha"]) : 0f;
				}
				break;
		}
		isRunning = true;
	}

	void Update()
	{
		if (!isRunning)
		{
			return;
		}
		runningTime += useRealTime ? Time.unscaledDeltaTime : Time.deltaTime;
		float percentage = time > 0f ? runningTime / time : 1f;
		if (percentage < 1f)
		{
			Apply(Ease(percentage), false);
		}
		else
		{
			Complete();
		}
	}

	private void Complete()
	{
		isRunning = false;
		Apply(1f, true);
		Dispose();
		CallBack("oncomplete");
	}

	private void Apply(float eased, bool end)
	{
		switch (type + method)
		{
			case "moveto":
				transform.position = end ? to : from + (to - from) * eased;
				break;
			case "moveby":
				transform.Translate(to * (eased - lastEased));
				break;
			case "scaleto":
				transform.localScale = end ? to : from + (to - from) * eased;
				break;
			case "rotateto":
				transform.eulerAngles = end ? to : from + (to - from) * eased;
				break;
			case "rotateby":
				transform.Rotate(to * (eased - lastEased));
				break;
			case "colorfade":
				if (fadeRenderer != null)
				{
					fadeRenderer.material.color = end ? toColors[0] : fromColors[0] + (toColors[0] - fromColors[0]) * eased;
				}
				break;
		}
		lastEased = eased;
	}

	private void Dispose()
	{
		tweens.Remove(this);
		disposed = true;
		isRunning = false;
		Destroy(this);
	}

	void OnDestroy()
	{
		tweens.Remove(this);
	}

	/// <summary>
	/// Sends the named message to the object itself or to "[callback]target", with "[callback]params"
	/// when given. Children of a fade send nothing.
	/// </summary>
	private void CallBack(string callbackType)
	{
		if (!args.Contains(callbackType) || args.Contains("ischild"))
		{
			return;
		}
		GameObject target = args.Contains(callbackType + "target") ? (GameObject)args[callbackType + "target"] : gameObject;
		if (args.Contains(callbackType + "params"))
		{
			target.SendMessage((string)args[callbackType], args[callbackType + "params"], SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			target.SendMessage((string)args[callbackType], SendMessageOptions.DontRequireReceiver);
		}
	}

	#endregion
	#region Easing

	private float Ease(float value)
	{
		switch (easeType)
		{
			case EaseType.linear:
				return value;
			case EaseType.easeInSine:
				return -Mathf.Cos(value * (Mathf.PI / 2f)) + 1f;
			case EaseType.easeOutSine:
				return Mathf.Sin(value * (Mathf.PI / 2f));
			case EaseType.easeOutBack:
				const float s = 1.70158f;
				value = value - 1f;
				return value * value * ((s + 1f) * value + s) + 1f;
			default:
				return -Mathf.Pow(2f, -10f * value) + 1f;
		}
	}

	// The end angle moved by whole turns so that the turn from start is at most half a turn.
	private static float ShortWay(float start, float end)
	{
		if (end - start < -180f)
		{
			return start + ((360f - start) + end);
		}
		if (end - start > 180f)
		{
			return start - ((360f - end) + start);
		}
		return end;
	}

	#endregion
}
