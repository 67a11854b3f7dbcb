/*
 * On Awake, moves the object to a random entry of randomPoints, copying its position and local
 * rotation.
 */
using UnityEngine;

public class PlayerPositionSwitcher : MonoBehaviour {

	public Transform[] randomPoints;
	// Use this for initialization
	void Awake () {

		int rand = Random.Range (0, randomPoints.Length);
		transform.position = randomPoints [rand].position;
		transform.localEulerAngles = randomPoints [rand].localEulerAngles;	
	}

}
