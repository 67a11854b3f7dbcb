/*
 * Drives a wandering animal on the NavMesh and switches it between grazing, fleeing and, for bears
 * and rhinos, charging the player. Start tunes walkRadius from the CurrentSeries preference and
 * caches the agent, player and Animation. It then launches move, which takes a sampled point from
 * getPos, sets it as the destination, rolls random clip indices and clears isStop after a wait.
 * Update runs every frame off the static Alert flag, which all animals share. Calm animals
 * alternate walking and idling, alerted ones run to new points, and bears and rhinos eventually
 * chase the player.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.AI;

public class Animal : MonoBehaviour {

	public enum Animals{Deer,Bear,Rhino,Rabit};
	public Animals TypeOfAnimal;


	/// <summary>
	/// Shared by every Animal instance, so one alert switches all animals to their alerted
	/// behaviour; each Animal's Start resets it to false.
	/// </summary>
	public static bool Alert = false;
	private Animation anim;
	public bool isStop;
	public string[] walkAnim;
	public string[] runAnim;
	public string[] idleAnim;
	public string attackAnim;
	public float walkRadius = 5f;
	public Vector3 currTarget;
	public NavMeshAgent agent;
	private NavMeshPath path;
	public Material[] Mats;
	public SkinnedMeshRenderer Skin;
	private int indexOfWalk;
	private int indexOfRun;
	private int indexOfIdle;
	private bool isDirectAlert;
	public GameObject player;
	private GamePlayController GPC;

	// Use this for initialization
	void Start () {
		GPC = FindObjectOfType<GamePlayController> ();
		// Rifle levels let animals roam up to 30 units and shotgun levels 15; any other series
		// keeps the inspector value, 5 by default.
		if(PlayerPrefs.GetString("CurrentSeries") == "rifle")
		{
			walkRadius =30;
		}
		else if(PlayerPrefs.GetString("CurrentSeries") == "shotgun")
		{
			walkRadius = 15;
		}
		agent=this.gameObject.GetComponent<NavMeshAgent>();
		agent.updateRotation=true;
		Alert = false;
		path = agent.path;
		player = GameObject.FindWithTag ("Player");
		anim = GetComponent<Animation> ();
		// Deer get a random coat: the first material slot is replaced with one entry of Mats, so
		// Mats must not be empty for deer.
		if (TypeOfAnimal.Equals (Animals.Deer))
		{

			Material[] Mat = Skin.materials;
			Mat [0] = Mats[UnityEngine.Random.Range(0,Mats.Length)];
			Skin.materials = Mat;

		}
		StartCoroutine (move ());
	}

	/// <summary>
	/// Adds a random offset inside a sphere of walkRadius to a centre, then SamplePosition snaps it
	/// to the nearest mesh point within walkRadius, using area mask 1.
	/// </summary>
	public Vector3 getPos()
	{
		NavMeshHit hit;
		Vector3 randomDirection = UnityEngine.Random.insideUnitSphere * walkRadius;
		if (PlayerPrefs.GetString ("CurrentSeries") == "rifle") {
			randomDirection += transform.position;
		} else if (PlayerPrefs.GetString ("CurrentSeries") == "shotgun") {
			print ("Distance : " + Vector3.Distance (player.transform.position, this.transform.position));
			// In shotgun levels, an animal more than 40 units from the player centres its search
			// on the player, which draws it back toward the player. The offset above was already
			// scaled by the old radius, so the new 25 or 15 sets the sample distance now and the
			// offset size only on the next call. For example, with radius 15 and the animal 50
			// units away, the offset reaches 15 units around the player and the snap searches 25.
			if (Vector3.Distance (player.transform.position, this.transform.position) > 40) {
				walkRadius = 25f;
				randomDirection += player.transform.position;
			} else {
				walkRadius = 15f;
				randomDirection += transform.position;
			}
		} else {
			randomDirection += transform.position;
		}

		NavMesh.SamplePosition(randomDirection, out hit, walkRadius, 1);
			print ("Getting pos again ");
		return hit.position;
	}

	/// <summary>
	/// When alerted, waits two seconds and then heads to a new point. Otherwise it rerolls the clip
	/// indices, walks to a new point and halts after five seconds by setting isStop.
	/// </summary>
	IEnumerator LetsChange()
	{
		if (Alert)
		{
			
			yield return new WaitForSeconds (2f);
			currTarget = getPos ();
			agent.SetDestination (currTarget);

		} else {
			indexOfIdle = UnityEngine.Random.Range (0, idleAnim.Length);
			indexOfWalk = UnityEngine.Random.Range (0, walkAnim.Length);
			indexOfRun = UnityEngine.Random.Range (0, runAnim.Length);
			isStop = false;
			currTarget = getPos ();
			agent.SetDestination (currTarget);
			yield return new WaitForSeconds (5f);
			isStop = true;
		}

	}
	/// <summary>
	/// Sets the new destination at once but leaves isStop unchanged for five seconds when calm, or
	/// 0.1 seconds when alerted, before clearing it; this wait produces the idle pause between
	/// walks.
	/// </summary>
	IEnumerator move()
	{
		path = new NavMeshPath ();
		currTarget = getPos ();
		// An infinite x marks a failed sample; move then starts itself again on the next frame, so
		// it keeps retrying until a point is found.
		if (currTarget.x != Mathf.Infinity) {
			agent.SetDestination (currTarget);
			// Random.Range with ints excludes the upper bound, so each index lands inside its
			// array; each array must hold at least one name.
			indexOfIdle = UnityEngine.Random.Range (0, idleAnim.Length);
			indexOfWalk = UnityEngine.Random.Range (0, walkAnim.Length);
			indexOfRun = UnityEngine.Random.Range (0, runAnim.Length);
			if (Alert) {
				yield return new WaitForSeconds (0.1f);
			} else {
				yield return new WaitForSeconds (5f);
			}
			isStop = false;
		} else {
			yield return null;
			StartCoroutine (move ());
		}
	}

	void OnAlertReaction()
	{
		
	}
	IEnumerator searchingForShooterDelay()
	{
		// The int overload is used, so the delay is a whole 5 to 14 seconds before a bear or rhino
		// switches from fleeing to charging the player.
		yield return new WaitForSeconds (UnityEngine.Random.Range (5, 15));
		isDirectAlert = true;
	}
	// Update is called once per frame
	void Update () 
	{
		if (Alert) {
			// Bears and rhinos flee at a speed rerolled between 3 and 6 every frame. Whenever the
			// run clip starts, they also start the delay that later sets isDirectAlert.
			if (TypeOfAnimal.Equals (Animals.Bear)||TypeOfAnimal.Equals ( Animals.Rhino)) {
				agent.acceleration = 2.0f;
				agent.speed = UnityEngine.Random.Range (3f, 6f);
				if (!isDirectAlert) {
					if (!anim.IsPlaying (runAnim [indexOfRun])) {
						anim.clip = anim.GetClip (runAnim [indexOfRun]);
						anim.CrossFade (runAnim [indexOfRun]);
						StartCoroutine (searchingForShooterDelay ());
					}
					// Near the flee point a new move call picks another point, so the animal keeps
					// running while Alert stays set.
					if (agent.remainingDistance < 2) {
						StartCoroutine (move ());
					}
				} else {

					// Charging: the destination follows the player every frame. Within 3 units the
					// agent halts, with high acceleration making the stop immediate, and the
					// attack clip starts together with the game-over coroutine.
					agent.SetDestination (player.transform.position);
					if(Vector3.Distance(this.gameObject.transform.position,player.transform.position)<3)
					{
						agent.acceleration = 60;
						agent.speed = 0;
						if (!anim.IsPlaying (attackAnim)) {
							anim.CrossFade (attackAnim);
							StartCoroutine (GPC.OnGameOver ());
						}
					}

				}
			} else {
				// Deer and rabbits only flee. Their speed is rolled only when the run clip
				// restarts, deer between 2.5 and 3.5 and rabbits between 0.5 and 1.5.
				if (!anim.IsPlaying (runAnim [indexOfRun])) {
					anim.clip = anim.GetClip (runAnim [indexOfRun]);
					anim.CrossFade (runAnim [indexOfRun]);
			
					agent.acceleration = 2.0f;
					if (TypeOfAnimal.Equals (Animals.Deer)) {
						agent.speed = UnityEngine.Random.Range (2.5f, 3.5f);
					} else if (TypeOfAnimal.Equals (Animals.Rabit)) {
						agent.speed = UnityEngine.Random.Range (0.5f,1.5f);
					}
				}
				if (agent.remainingDistance < 2) {
					StartCoroutine (move ());
				}
			}
		} else {

			// Calm idle: speed zero with acceleration 60 holds the agent in place during move's
			// wait, even though a new destination is already set.
			if (isStop == true) {
				if (!anim.IsPlaying (idleAnim [indexOfIdle])) {
					anim.clip = anim.GetClip (idleAnim [indexOfIdle]);
					anim.CrossFade (idleAnim [indexOfIdle]);
				}
				agent.acceleration = 60;
				agent.speed = 0;
			} else {
				if (!anim.IsPlaying (walkAnim [indexOfWalk])) {
					anim.clip = anim.GetClip (walkAnim [indexOfWalk]);
					anim.CrossFade (walkAnim [indexOfWalk]);
				}
				agent.acceleration = 2.0f;
				if (TypeOfAnimal.Equals (Animals.Bear)) {
					agent.speed = 1f;
				} else if (TypeOfAnimal.Equals (Animals.Rhino)) {
					agent.speed = 1f;
				} else if (TypeOfAnimal.Equals (Animals.Deer)) {
					agent.speed = 0.4f;
				} else if (TypeOfAnimal.Equals (Animals.Rabit)) {
					agent.speed = 0.35f;
				}

				// Within 5 units of the target the animal stops and move starts; after its
				// five-second wait isStop clears, giving a walk, pause, walk cycle.
				if (agent.remainingDistance < 5) {
					isStop = true;
					StartCoroutine (move ());
				}
			}
		}
	}
}
