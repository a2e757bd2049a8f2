/*
 * On the GameOver message, fills the panel with score, level, kills and play time, clears
 * stateBuffer and pauses time. OverClick saves the remaining buffer time, resets the game-over
 * flag and time scale, and loads scene 0.
 */
using UnityEngine;

public class GameOverUI : MonoBehaviour {
	
	public UILabel score;
	public UILabel level;
	public UILabel kills;
	public UILabel time;
	public Camera headIcon;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OverClick(GameObject obj){
		GameData.SetInt("BufferTime",GameConfig.bufferTime);
		GameData.Flush();
		GameConfig.GameOver =false;
		Time.timeScale =1;
		Application.LoadLevel(0);
	}
	void GameOver(){
		GameState state = GameState.GetInstance();
		score.text = "" +state.GameScore ();
		level.text = "" + GameConfig.currentLevel;
		kills.text = "" +state.GetKillCount();
		time.text = "" + TimeUtils.secToTime(state.GetContinueTime());
        GameConfig.stateBuffer = false;
        Time.timeScale = 0;
        headIcon.depth = -1;
	}
}
