/*
 * Spawns a helicopter every 2.5 seconds while the game-over canvas is hidden. Keeps one chappal
 * ready at the launch point, throws it along the mouse ray on Fire1, and makes a new one the next
 * frame.
 */
using UnityEngine;
using System.Collections;

public class gameManage : MonoBehaviour {

	public GameObject prefabhelicopter;
	GameObject helicopterTarget;

	GameObject chappalLaunch;
	public GameObject prefabchappal;
	GameObject chappal;

	float force;

	float torque;
	float turn;
	int rand;
	Vector3 shootDirection;
	bool chappal_available;

	GameObject CanvasGameOver;

	// Use this for initialization
	void Start () {
		torque = 0.5f;
		turn = 0.5f;
		force = 3000f;
		chappal = null;
		chappalLaunch = GameObject.Find ("chappalLaunchPos");
		CanvasGameOver = GameObject.Find ("CanvasGameOver");
		StartCoroutine ("Spawn");
	}

	IEnumerator Spawn()
	{
		while (true) {
			if (!CanvasGameOver.GetComponent<Canvas> ().enabled) {
				// With int arguments Random.Range excludes the maximum, so x is a whole number
				// from 160 to 274. Each helicopter is removed after 12 seconds if it is not
				// destroyed sooner.
				helicopterTarget = (GameObject)Instantiate (prefabhelicopter, new Vector3 (Random.Range (160, 275), prefabhelicopter.transform.position.y, prefabhelicopter.transform.position.z), prefabhelicopter.transform.rotation);
				Destroy (helicopterTarget, 12f);
			}
			yield return new WaitForSeconds (2.5f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (!chappal_available) {
			chappal = (GameObject)Instantiate (prefabchappal, chappalLaunch.transform.position, chappalLaunch.transform.rotation);
			rand = Random.Range (0, 2);
			chappal_available = true;
		}

		if (rand == 1) {
			chappal.GetComponent<Rigidbody> ().AddTorque (Vector3.up * torque * turn);
		} 
		if (rand == 0) {
			chappal.GetComponent<Rigidbody> ().AddTorque (Vector3.down * torque * turn);
		}
		if (Input.GetButtonDown("Fire1")) {
			Ray mousePointer = Camera.main.ScreenPointToRay (Input.mousePosition);
			Debug.DrawRay (mousePointer.origin, mousePointer.direction * 20f, Color.red);
			shootDirection = mousePointer.direction;
			// The 0.05 upward nudge is added before scaling by 3000, so it adds 150 to the
			// vertical part of the force.
			shootDirection.y += 0.05f;
			chappal.GetComponent<Rigidbody> ().AddForce (shootDirection * force);
			Destroy (chappal, 4f);
			chappal_available = false;
		}

	}
}
