/*
 * Counts seconds survived while play continues and shows the score and best score at a font size
 * scaled to screen height. When destroyed, it saves the best score as a rounded integer.
 */
using UnityEngine;

public class Score : MonoBehaviour {
	public static float fscore;
	float score;
	public static float highscore;
	GUIText text;
	
	void Start () {
		guiText.text = "Score: " + Mathf.RoundToInt(fscore) + "\nHighscore: "+ Mathf.RoundToInt(highscore);
		score = 0;
		AdMobPlugin.ShowBannerView ();
		// The stored best overwrites the in-memory value after the first label is drawn, so that
		// label shows the previous values until Update runs.
		highscore = PlayerPrefs.GetInt ("highscore",0);
	}
	
	// Update is called once per frame
	void Update () {
		if (!GameOver.gameOver) {
			score+=Time.deltaTime;
			if (score>highscore){
				highscore=score;
			}
			guiText.fontSize= Mathf.RoundToInt( (Screen.currentResolution.height / 25));
			guiText.text = "Score: " + Mathf.RoundToInt(fscore) + "\nHighscore: "+ Mathf.RoundToInt(highscore);
			// Being static, fscore keeps the last run's time after game over and across the
			// reload.
			if (score!=0)
				fscore = score;
		}
	}
	void OnDestroy () {
		PlayerPrefs.SetInt ("highscore", Mathf.RoundToInt (highscore));
	}


}
