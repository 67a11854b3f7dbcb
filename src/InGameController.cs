/*
 * Loads the player's chosen gun in game when the gun selection script raises GunSelectionClicked.
 * It sets up input and finds the gun's index in PlayerWeapons.weaponOrder by name. After 0.5
 * seconds it loads all weapons and switches to that gun, and after another 1.5 seconds it removes
 * all weapons through the input control.
 */
using UnityEngine;
using System.Collections;

public class InGameController : MonoBehaviour {

	public InputControl inputcontroller;
	public MainMenu menucontroller;
	public PlayerWeapons playerweapons;
	public CameraControl cameraconroller;
	public VisibleBody visiblebody;
	public GunSelectionScript ref_GunSelectionScript;

	/// <summary>
	/// Stays 1 when no weapon name matches.
	/// </summary>
	int WeaponIndex = 1;

	void Awake(){
		SetInitialRefernce ();
	}

	void SetInitialRefernce(){
		if (inputcontroller == null) {
			inputcontroller = FindObjectOfType<InputControl>();
		}

		if (menucontroller == null) {
			menucontroller = FindObjectOfType<MainMenu>();
		}

		if (playerweapons == null) {
			playerweapons = FindObjectOfType<PlayerWeapons>();
		}
		if (ref_GunSelectionScript == null) {
			ref_GunSelectionScript = FindObjectOfType<GunSelectionScript>();		
		}
	}

	void LoadAll(){


		inputcontroller.SetInitailReferences ();		
		UpdateWeaponIndex ();
		StartCoroutine (GunLoadatStart ());


	}

	void OnEnable(){

		// Relies on Awake having found the selection script, since Awake runs before OnEnable.
		ref_GunSelectionScript.GunSelectionClicked += LoadAll;
	}
	
	void OnDisable(){
		ref_GunSelectionScript.GunSelectionClicked -= LoadAll;
	}    

	void UpdateWeaponIndex(){

		for (int i = 0; i < playerweapons.weaponOrder.Length; i++) {

			if (playerweapons.weaponOrder [i].name.Equals (inputcontroller.GetGunName ())) {
				WeaponIndex = i;
				print ("found");
			}

		}



	}
	

	IEnumerator GunLoadatStart(){


		yield return new WaitForSeconds (0.5f);
		menucontroller.LoadAllWeapon ();
		inputcontroller.ChangeWeapon (WeaponIndex);

		yield return new WaitForSeconds (1.5f);
		inputcontroller.RemoveAllWeapons (); 
		

	}

	void InputControlls(){

	}






 

	/// <summary>
	/// Switches to the weapon whose name matches the next gun name from input; with no match, the
	/// previous index is reused.
	/// </summary>
	public void ChangeWeapon(){

		string nextGunName = inputcontroller.GetNextGunNumber ();

		for (int i = 0; i < playerweapons.weaponOrder.Length; i++) {
			
			if (playerweapons.weaponOrder [i].name.Equals (nextGunName)) {
				WeaponIndex = i;
				print ("found");
			}
			
		}
		

		
		inputcontroller.ChangeWeapon (WeaponIndex);

	}





}
