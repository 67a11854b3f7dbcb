// Stand-in for the first-person player kit, which can't be had here: the members that InGameController calls, plain.
// A weapon is in the player's hands while its object in PlayerWeapons.weaponOrder is active.
using UnityEngine;

public class PlayerWeapons : MonoBehaviour {
	public GameObject[] weaponOrder;
}

public class InputControl : MonoBehaviour {
	PlayerWeapons weapons;
	int inHand = -1;

	public void SetInitailReferences () {
		weapons = FindObjectOfType<PlayerWeapons> ();
	}

	/// <summary>The weapon that the gun store saved as equipped.</summary>
	public string GetGunName () {
		foreach (GameObject weapon in weapons.weaponOrder) {
			if (PlayerPrefs.GetString (weapon.name + "_Equipped") == "true") {
				return weapon.name;
			}
		}
		return string.Empty;
	}

	public void ChangeWeapon (int index) {
		if (inHand >= 0) {
			weapons.weaponOrder [inHand].SetActive (false);
		}
		inHand = index;
		weapons.weaponOrder [index].SetActive (true);
	}

	public string GetNextGunNumber () {
		return weapons.weaponOrder [(inHand + 1) % weapons.weaponOrder.Length].name;
	}

	public void RemoveAllWeapons () {
		for (int i = 0; i < weapons.weaponOrder.Length; i++) {
			if (i != inHand) {
				weapons.weaponOrder [i].SetActive (false);
			}
		}
	}
}

public class MainMenu : MonoBehaviour {
	public void LoadAllWeapon () {
		foreach (GameObject weapon in FindObjectOfType<PlayerWeapons> ().weaponOrder) {
			weapon.SetActive (true);
		}
	}
}

public class CameraControl : MonoBehaviour {
}

public class VisibleBody : MonoBehaviour {
}
