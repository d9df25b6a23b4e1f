/*
 * Keeps the score in a static field shared by every caller and shows it each frame. On game over
 * it stores a new best in PlayerPrefs and switches on the game-over canvas and its audio. The
 * scene objects are found once in Start and held in static fields, so the static GameOver works
 * only after Start has run. The public instance methods are for UI buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreTracker : MonoBehaviour {

	static GameObject GameObjectEmpty;
	static GameObject ScoreText;
	static GameObject CanvasGameOver;

	static GameObject hoorCanvas;

	static GameObject CanvasGameOverTextYourScore;
	static GameObject CanvasGameOverTextHeighestScore;


	static int currentScore = 0;

	// Use this for initialization
	void Start () {
		UpdateScore (currentScore);
		GameObjectEmpty = GameObject.Find ("GameObjectEmpty");
		ScoreText = GameObject.Find ("Canvas/Score/Text");
		CanvasGameOver = GameObject.Find ("CanvasGameOver");

		hoorCanvas = GameObject.Find ("hoorCanvas");

		CanvasGameOverTextYourScore = GameObject.Find("CanvasGameOver/Panel/innerPanel/YourScore");
		CanvasGameOverTextHeighestScore = GameObject.Find("CanvasGameOver/Panel/innerPanel/HeighestScore");

	}
	
	// Update is called once per frame
	void Update () {
		ScoreText.GetComponent<Text>().text = "Sawab : " + currentScore;
	}

	public static void UpdateScore(int addValue){
		currentScore += addValue;
	}

	public static int getCurrentScore(){
		return currentScore;
	}

	public static void GameOver(){
		// A missing key reads as 0, so the first finished game with any positive score becomes the
		// best.
		int heighestScore = PlayerPrefs.GetInt ("Heighest Score");
		if (currentScore > heighestScore) {
			PlayerPrefs.SetInt ("Heighest Score", currentScore);
			PlayerPrefs.Save ();
		}

		// The background music on GameObjectEmpty stops and the game-over canvas's own audio
		// starts in its place.
		GameObjectEmpty.GetComponent<AudioSource> ().Stop ();
		CanvasGameOver.GetComponent<AudioSource> ().enabled = true;
		CanvasGameOver.GetComponent<Canvas> ().enabled = true;

		CanvasGameOverTextYourScore.GetComponent<Text> ().text = "Sawab Earned : " + currentScore;
		CanvasGameOverTextHeighestScore.GetComponent<Text> ().text = "Top sawab : " + PlayerPrefs.GetInt ("Heighest Score");

	}

	//ide necessary function for Canvas Button
	public void startLevel(){
		Application.LoadLevel (1);
		// A static field is not cleared by loading a scene, so the score is reset here.
		currentScore = 0;

		CanvasGameOver.GetComponent<Canvas> ().enabled = false;
		hoorCanvas.GetComponent<AudioSource> ().enabled = false;


		CanvasGameOver.GetComponent<AudioSource>().enabled = false;
	}

	public void quitApp(){
		Application.Quit ();
	}

	public void hoorCanvasHide(){
		hoorCanvas.GetComponent<Canvas> ().enabled = false;
		hoorCanvas.GetComponent<AudioSource> ().enabled = false;
	}

	public void hoorCanvasShow(){
		CanvasGameOver.GetComponent<AudioSource> ().enabled = false;
		hoorCanvas.GetComponent<Canvas> ().enabled = true;
		hoorCanvas.GetComponent<AudioSource> ().enabled = true;
	}

	public void downloadPCversion(){
		Application.OpenURL("https://downloads.example/game");
	}

	public void downloadAndroidversion(){
		Application.OpenURL("https://downloads.example/game");
	}
}
