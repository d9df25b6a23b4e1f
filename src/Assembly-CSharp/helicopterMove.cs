/*
 * Flies each helicopter toward the object named heliTarget at a speed chosen from the current
 * score. On collision it either scores a hit with a small explosion or ends the game with a big
 * one at a fixed point.
 */
using UnityEngine;

public class helicopterMove : MonoBehaviour {

	float speed ;
	GameObject pos;
	GameObject chappalLaunchPos;

	GameObject BigExplosionTarget;
	public GameObject prefabExplosionSmall ;
	public GameObject prefabExplosionBig;

	GameObject explosionSmall;
	GameObject explosionBig;
	// Use this for initialization
	void Start () {
		speed = 0.0f;
		pos = GameObject.Find ("heliTarget");
		chappalLaunchPos = GameObject.Find ("chappalLaunchPos");
		BigExplosionTarget = GameObject.Find ("BigExplosionTarget");

	}
	
	// Update is called once per frame
	void Update () {

		// The score ranges do not overlap and together cover every int, so exactly one speed
		// applies. For example, a score of 10 gives 0.7, which moves the helicopter 0.7 × 60 = 42
		// units per second.
		if (ScoreTracker.getCurrentScore () < 3) {
			speed = 0.4f;
		}
		if (ScoreTracker.getCurrentScore () >= 3 && ScoreTracker.getCurrentScore () < 5) {
			speed = 0.5f;
		}
		if (ScoreTracker.getCurrentScore () >= 5 && ScoreTracker.getCurrentScore () < 8) {
			speed = 0.6f;
		}
		if (ScoreTracker.getCurrentScore () >= 8 && ScoreTracker.getCurrentScore () < 12) {
			speed = 0.7f;
		}
		if (ScoreTracker.getCurrentScore () >= 12 && ScoreTracker.getCurrentScore () < 16) {
			speed = 0.8f;
		}
		if (ScoreTracker.getCurrentScore () >= 16 && ScoreTracker.getCurrentScore () < 20) {
			speed = 1.0f;
		}
		if (ScoreTracker.getCurrentScore () >= 20 && ScoreTracker.getCurrentScore () < 25) {
			speed = 1.2f;
		}
		if (ScoreTracker.getCurrentScore () >= 25 && ScoreTracker.getCurrentScore () < 30) {
			speed = 1.4f;
		}
		if (ScoreTracker.getCurrentScore () >= 30 && ScoreTracker.getCurrentScore () < 35) {
			speed = 1.6f;
		}
		if (ScoreTracker.getCurrentScore () >= 35 && ScoreTracker.getCurrentScore () < 40) {
			speed = 1.8f;
		}
		if (ScoreTracker.getCurrentScore () >= 40 && ScoreTracker.getCurrentScore () < 45) {
			speed = 2.0f;
		}
		if (ScoreTracker.getCurrentScore () >= 45 && ScoreTracker.getCurrentScore () < 50) {
			speed = 2.2f;
		}
		if (ScoreTracker.getCurrentScore () >= 50) {
			speed = 3f;
		}

		// LookAt runs every frame, so the helicopter keeps turning toward the target before it
		// moves along its own forward axis.
		transform.LookAt (pos.transform);
		transform.Translate (Vector3.forward * speed * 60 * Time.deltaTime);
	}

	void OnCollisionEnter(Collision col){
		// Unity names instances of a prefab with a (Clone) suffix, so this matches thrown
		// chappals.
		if (col.gameObject.name == "chappal(Clone)") {
			Debug.Log ("chappal has collided with me");
			explosionSmall = (GameObject)Instantiate (prefabExplosionSmall, transform.position, prefabExplosionSmall.transform.rotation);
			// Destroying with zero delay still lets the rest of this method run in the same frame.
			Destroy (this.gameObject, 0f);
			Destroy (explosionSmall, 1.7f);
			ScoreTracker.UpdateScore (1);
		}
		if (col.gameObject.name == "playerEndCollider") {
			explosionBig = (GameObject)Instantiate (prefabExplosionBig, BigExplosionTarget.transform.position, prefabExplosionBig.transform.rotation);
			Destroy (this.gameObject, 0f);
			Destroy (explosionBig, 2f);
			ScoreTracker.GameOver ();
		}

	}
		
}
