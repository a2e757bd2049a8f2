/*
 * Places timer icons under parentTransform for active skills and for the stored buffer. Each icon
 * is an instance of the SkillDuration prefab, and its sprite and DurationDisplay time are parsed
 * from a "time#spriteName" string. Start loads the prefab and the saved BufferTime and, when it is
 * positive, sets stateBuffer and shows the buffer icon at x=145. Skill icons line up from x=220,
 * 75 apart, and Retry steps the next slot back by one.
 */
using UnityEngine;

public class DurationUI : MonoBehaviour {
	public Transform parentTransform;
	GameObject skillDuration;
	int positionX =220;

	void Start () {
		skillDuration =Resources.Load("Skill/SkillDuration") as GameObject;

		GameConfig.bufferTime =  GameData.GetInt("BufferTime",0);
		if(GameConfig.bufferTime >0){
			GameConfig.stateBuffer = true;
			string picName ="item101";
			// Up to 3600 uses item101, above 3600 and under 10800 uses item102, and 10800 or more
			// uses item103.
			if(GameConfig.bufferTime <=3600 ){
				picName = "item101";
			}else if(GameConfig.bufferTime>3600&&GameConfig.bufferTime<10800){
				picName = "item102";
			}else if(GameConfig.bufferTime >=10800){
				picName = "item103";
			}
			UseBuffer(GameConfig.bufferTime+"#"+picName);
		}
	}
	

	void Update () {
	
	}
    
    void UseSkill(string data)
    {
		string str =data.Substring(data.IndexOf("#") +1,data.Length - data.IndexOf("#")-1);
		Vector3 pos =new Vector3(positionX,-170,0);
        GameObject go = Instantiate(skillDuration) as GameObject;
		go.GetComponent<UISprite>().spriteName =str;
      	go.transform.parent = parentTransform;
        go.transform.localPosition = pos;
        go.transform.localScale = Vector3.one;
		go.GetComponent<DurationDisplay>().time = float.Parse(data.Substring(0,data.IndexOf("#")));
		positionX +=75;
    }
    void UseBuffer(string data)
    {
		string str =data.Substring(data.IndexOf("#") +1,data.Length - data.IndexOf("#")-1);
		Vector3 pos =new Vector3(145,-170,0);
		GameObject go = Instantiate(skillDuration) as GameObject;
		go.GetComponent<UISprite>().spriteName =str;
		go.transform.parent = parentTransform;
		go.transform.localPosition = pos;
		go.transform.localScale = Vector3.one;
		go.GetComponent<DurationDisplay>().time = float.Parse(data.Substring(0,data.IndexOf("#")));

    }
	
	
	void Retry(){
		positionX -=75;
	}
}
