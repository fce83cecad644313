// Stand-in for NGUI 3.x (Tasharen Entertainment): UIEventTrigger, which runs EventDelegate lists
// on the UI camera's messages. Written from the game's calls; not the NGUI source.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
	/// <summary>The trigger whose delegates are running, else null.</summary>
	static public UIEventTrigger current;

	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnPress (bool pressed)
	{
		if (current != null) return;
		current = this;
		EventDelegate.Execute(pressed ? onPress : onRelease);
		current = null;
	}

	void OnClick ()
	{
		if (current != null) return;
		current = this;
		EventDelegate.Execute(onClick);
		current = null;
	}
}
