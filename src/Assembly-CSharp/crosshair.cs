using UnityEngine;

public class crosshair : MonoBehaviour {

	// Use this for initialization
	void Start () {
		 
	}
	
	// Update is called once per frame
	void Update () {
		// Mouse pixel coordinates are used directly, so this object must be positioned in screen
		// space.
		transform.position = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
	}
}
