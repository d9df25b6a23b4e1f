using UnityEngine;
using UnityEngine.UI;

public class hoor : MonoBehaviour {

	public Sprite[] hoorImage;

	int rand;
	// Use this for initialization
	void Start () {

		// The index is 0..29, so hoorImage needs at least 30 sprites.
		rand = Random.Range (0, 30);

		GetComponent<Image> ().sprite = hoorImage [rand];
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
