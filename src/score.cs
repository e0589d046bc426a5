using UnityEngine;
using UnityEngine.UI;               // Required when Using UI elements.    
// UI elements in scripts must be included in the namespace.

public class Score : MonoBehaviour {

	public Text score;
	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
		// Reads the stored "score" every frame, so changes made elsewhere appear without any
		// notification; an unset key shows 0.
		SetScoreText();
	}

	void SetScoreText()
	{
		score.text = "" + PlayerPrefs.GetInt("score");
	}
}
