/*
 * Keeps one ball from a prefab in play, launches it up and forward on Fire1, and spins it every
 * frame one way or the other.
 */
using UnityEngine;

public class ballThrow : MonoBehaviour {

	public GameObject prefabBall;
	public float shootForce;

	GameObject ball;

	float torque;
	float turn;
	int rand;

	// Use this for initialization
	void Start () {
		shootForce = 300.0f;
		torque = 0.5f;
		turn = 0.5f;
		ball = Instantiate (prefabBall, prefabBall.transform.position, prefabBall.transform.rotation) as GameObject;
	}
	
	// Update is called once per frame
	void Update () {
		// A destroyed ball compares equal to null, so a new one appears once the two-second timer
		// ends. rand is 0 or 1, and the first ball keeps the default 0.
		if (ball == null) {
			ball = Instantiate (prefabBall, prefabBall.transform.position, prefabBall.transform.rotation) as GameObject;
			rand = Random.Range (0, 2);
		}
		if (Input.GetButtonDown("Fire1")) {
			ball.GetComponent<Rigidbody> ().AddForce ((Vector3.up + Vector3.forward) * shootForce);
			Destroy (ball, 2.0f);
		}
		if (rand == 1) {
			ball.GetComponent<Rigidbody> ().AddTorque (Vector3.up * torque * turn);
		}
		if (rand == 0) {
			ball.GetComponent<Rigidbody> ().AddTorque (Vector3.down * torque * turn);
		}
	}

}
