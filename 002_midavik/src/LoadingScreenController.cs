/*
 * Animates a "Loading" label with zero to three trailing dots, rebuilding it every half second
 * until Clean cancels the repeat.
 */
using UnityEngine;

public class LoadingScreenController : SimpleScreen {

	private UILabel textLabel;
	private int i;

	void Start () {

		// The text inside the UI.Label in Prefab "Loading"
		textLabel = base.gameObject.transform.Find ("Loading").gameObject.GetComponent <UILabel>() as UILabel;
		base.InvokeRepeating ("LoadingUpdate", 0, 0.5F);

	}


	private void LoadingUpdate () {

	
		textLabel.text = "Loading";
		// Counts 1, 2, 3, 0 and then repeats.
		i = (i + 1) % 4;
		for (int index = 0; index < i; index++) {
			textLabel.text += ".";
		}
	}


	public override void Clean () {

		base.CancelInvoke ();
		base.Clean ();
	}
}
