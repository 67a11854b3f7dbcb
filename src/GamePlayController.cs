using UnityEngine;
using System.Collections;

/// <summary>
/// Hunt scene: saves the time played under "Timer" in seconds, and shows the game over once an
/// attacking animal's attack has played.
/// </summary>
public class GamePlayController : MonoBehaviour {
	public GameObject gameOverPanel;

	void Update () {
		if (!gameOverPanel.activeSelf) {
			PlayerPrefs.SetFloat ("Timer", PlayerPrefs.GetFloat ("Timer") + Time.deltaTime);
		}
	}

	public IEnumerator OnGameOver () {
		yield return new WaitForSeconds (1.5f);
		gameOverPanel.SetActive (true);
	}
}
