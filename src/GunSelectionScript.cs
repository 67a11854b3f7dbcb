using UnityEngine;

/// <summary>
/// The gun selection at the start of a hunt: its button raises GunSelectionClicked and hides the panel.
/// </summary>
public class GunSelectionScript : MonoBehaviour {
	public event System.Action GunSelectionClicked;

	public void GunSelected () {
		if (GunSelectionClicked != null) {
			GunSelectionClicked ();
		}
		gameObject.SetActive (false);
	}
}
