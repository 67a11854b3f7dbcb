/*
 * Drives the hunting scene and checks where the player spawns, which gun is in hand, how the four
 * animals wander and idle, how they react when alerted, and the game-over end. Each test first
 * presses Play or selects a series through the command line. Only then does it fetch objects by
 * name, because Get fails the test on any object not currently found.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class HuntTests : Play {
	/// <summary>
	/// The order is fixed and tests rely on it: indices 0 and 3 are treated as prey and 1 and 2 as
	/// chargers, and walkSpeed is matched to animals by index.
	/// </summary>
	static Animal[] Animals () {
		return new [] { "Deer", "Bear", "Rhino", "Rabit" }.Select (n => Get<Animal> (n)).ToArray ();
	}

	[Fact]
	public void PlayerStandsOnASpawnPoint () {
		Press ("Buttons PlayButtonPressed");
		Transform player = Get<Transform> ("Player");
		// Passes only if some child of SpawnPoints matches the player in both position and local
		// rotation; Vector3.Equals compares exactly, not approximately.
		Assert.Contains (Get<Transform> ("SpawnPoints").Cast<Transform> (),
			p => p.position.Equals (player.position) && p.localEulerAngles.Equals (player.localEulerAngles));
	}

	[Fact]
	public void TheStoresEquippedGunIsInHandAndChanges () {
		// 1500 cash is set so that weapon slot 2 can be bought; the remaining cash is not checked.
		PlayerPrefs.SetInt ("total_cash", 1500);
		Press ("Buttons actionOfButton GunStore");
		Press ("GunStore Buy_Weapon 2");
		Press ("GunStore Equip_Weapon 2");
		Press ("GunStore PlayButtonPressed");
		Press ("GunSelection GunSelected");
		// GunSelected must close the selection panel, and the 2.5 second wait runs before the
		// weapons are inspected.
		Assert.False (Shown ("GunSelection"));
		Press ("wait 2.5");
		GameObject[] weapons = Get<PlayerWeapons> ("Player").weaponOrder;
		// Exactly one weapon in weaponOrder is active: the equipped store slot 2 shows as M4, and
		// ChangeWeapon switches it to AK47.
		Assert.Equal (new [] { "M4" }, weapons.Where (w => w.activeSelf).Select (w => w.name));
		Press ("InGameController ChangeWeapon");
		Assert.Equal (new [] { "AK47" }, weapons.Where (w => w.activeSelf).Select (w => w.name));
	}

	[Fact]
	public void AnimalsWalkAndIdleOnTheNavMesh () {
		Press ("UIManager SelectSeries rifle");
		Animal[] animals = Animals ();
		Vector3[] start = animals.Select (a => a.transform.position).ToArray ();
		// Expected agent speeds while walking, in the order of Animals(); the comparison is exact,
		// so the animals must use these very floats.
		float[] walkSpeed = { 0.4f, 1f, 1f, 0.35f };
		bool[] walked = new bool [4], idled = new bool [4];
		// Each flag is sticky through |=, so within 1200 frames one matching frame per state is
		// enough.
		for (int frame = 0; frame < 1200; frame++) {
			Engine.Frame ();
			for (int i = 0; i < 4; i++) {
				Animation anim = animals [i].GetComponent<Animation> ();
				float speed = animals [i].agent.speed;
				walked [i] |= anim.IsPlaying ("walk") && speed == walkSpeed [i];
				idled [i] |= (anim.IsPlaying ("idle") || anim.IsPlaying ("graze")) && speed == 0;
			}
		}
		// In the rifle series every animal has a walkRadius of 30.
		Assert.All (animals, a => Assert.Equal (30, a.walkRadius));
		Assert.Equal (new [] { true, true, true, true }, walked);
		Assert.Equal (new [] { true, true, true, true }, idled);
		// Every animal must also end more than one unit from its start and stay at height 0.
		Assert.All (Enumerable.Range (0, 4), i => Assert.True (Vector3.Distance (start [i], animals [i].transform.position) > 1));
		Assert.All (animals, a => Assert.Equal (0, a.transform.position.y));
		// The deer's skin must show a material taken from its own Mats set.
		Assert.Contains (animals [0].Skin.materials [0], animals [0].Mats);
	}

	[Fact]
	public void AnimalsWanderNearThePlayerInShotgunSeriesElseNearThemselves () {
		Press ("UIManager SelectSeries shotgun");
		Animal deer = Get<Animal> ("Deer");
		// Moving the deer far away to (500, 0, 500) shows that in the shotgun series getPos picks
		// a point within 25 of the player, not near the deer.
		deer.transform.position = new Vector3 (500, 0, 500);
		Assert.InRange (Vector3.Distance (deer.getPos (), deer.player.transform.position), 0, 25);
		// Clearing CurrentSeries makes getPos pick a point within walkRadius of the deer itself.
		PlayerPrefs.SetString ("CurrentSeries", "");
		Assert.InRange (Vector3.Distance (deer.getPos (), deer.transform.position), 0, deer.walkRadius);
	}

	[Fact]
	public void AnAnimalWithNoMeshInReachRetriesEachFrame () {
		Get<UIManager> ("UIManager").SelectSeries ("rifle");
		Animal deer = Get<Animal> ("Deer");
		// At height 100 the deer has no nav mesh in reach, so after a second currTarget.x is still
		// infinity.
		deer.transform.position = new Vector3 (20, 100, 15);
		Press ("wait 1");
		Assert.Equal (Mathf.Infinity, deer.currTarget.x);
		// Back on the ground, a target within 30 must appear within a tenth of a second, which
		// shows the deer retries every frame.
		deer.transform.position = new Vector3 (20, 0, 15);
		Press ("wait 0.1");
		Assert.InRange (Vector3.Distance (deer.currTarget, deer.transform.position), 0, 30);
	}

	[Fact]
	public void AlertedAnimalsFleeOrChargeUntilGameOver () {
		Press ("Buttons PlayButtonPressed");
		Animal[] animals = Animals ();
		// Alert is static, so setting it once alerts every animal; the deer must run at 2.5 to 3.5
		// and the animal at index 3 at 0.5 to 1.5.
		Animal.Alert = true;
		Press ("wait 1");
		foreach (Animal prey in new [] { animals [0], animals [3] }) {
			Animation anim = prey.GetComponent<Animation> ();
			Assert.True (anim.IsPlaying ("run") || anim.IsPlaying ("gallop"));
			Assert.InRange (prey.agent.speed, prey.TypeOfAnimal == Animal.Animals.Deer ? 2.5f : 0.5f, prey.TypeOfAnimal == Animal.Animals.Deer ? 3.5f : 1.5f);
		}
		// Waits up to 90 seconds in one-second steps and stops early once GameOver appears.
		for (int second = 0; second < 90 && !Shown ("GameOver"); second++) Press ("wait 1");
		Assert.True (Shown ("GameOver"));
		Transform player = Get<Transform> ("Player");
		// At least one charger, index 1 or 2, must be playing attack within 3 units of the player.
		Assert.Contains (new [] { animals [1], animals [2] }, a => a.GetComponent<Animation> ().IsPlaying ("attack")
			&& Vector3.Distance (a.transform.position, player.position) < 3);
	}
}
