using UnityEngine;
/// <summary>
/// Settings and run state shared by every screen.
/// </summary>
public class GameConfig
{
	//1:Knight 2:Priest 3:Wizard
	public static int currentRole = 1;
	public static bool isFirstLoad = true;
	public static bool isSound = true;
	public static GameScene currentScene;
	public static int currentLevel = 1;
	public static int runTimes = 1;
	public static int BossCount;
	public static bool GameOver;
	public static bool isPause;
	//buffer
	public static bool stateBuffer;
	public static int bufferTime;
	//技能升级
	public static bool skill1_levelup;
	public static bool skill2_levelup;
	public static bool skill3_levelup;
	public static bool skill4_levelup;
	public static bool attr_levelup;
}
