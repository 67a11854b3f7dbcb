using UnityEngine;

public class UIManager : MonoBehaviour {

	public void PlayGame () {
		Application.LoadLevel (1);
	}

	/// <summary>
	/// The season selection: saves the series ("rifle" or "shotgun") that the animals read, then plays.
	/// </summary>
	public void SelectSeries (string series) {
		PlayerPrefs.SetString ("CurrentSeries", series);
		PlayGame ();
	}
}
