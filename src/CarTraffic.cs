/*
 * Moves a traffic car at a set velocity while alive, adds to the combo each time the player passes
 * through its trigger, and switches between locked lane physics in Reset and free tumbling in
 * Crash.
 */
using UnityEngine;

public class CarTraffic : MonoBehaviour {

	public Vector3 CurrentVelocity;

	private Rigidbody rig;
	/// <summary>
	/// Defaults to false, so the car does not move until Reset is called.
	/// </summary>
	private bool alive;

	private bool innerCarTRaffic;

	// Use this for initialization
	void Awake () {
		rig = GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update () {
		if (alive) {
			rig.velocity = CurrentVelocity;					
		}

		
	}

	void OnTriggerEnter(Collider col) {
		if (col.tag == "Player" ) {
			innerCarTRaffic = true;
		}
	}

	void OnTriggerExit(Collider col) {
		// An exit only counts if a matching entry was seen.
		if (col.tag == "Player" && innerCarTRaffic) {
			innerCarTRaffic = false;
			GameplayScript.Instance.currentCombo++;
			GameplayScript.Instance.timeLastCombo = Time.timeSinceLevelLoad;


		}
	}

	public void Crash () {
		alive = false;
		rig.constraints = RigidbodyConstraints.None;
		rig.useGravity = true;

		// Random.Range with integer arguments gives 10 to 29.
		rig.angularVelocity += Random.onUnitSphere*Utils.RandSign()*Random.Range(10,30);
	}

	public void Reset () {
		alive = true;
		// Only Z movement stays free, which keeps the car in its lane.
		rig.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY;
		rig.useGravity = false;

	}
}
