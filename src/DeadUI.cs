/*
 * Drives the death panel. Die sets a countdown and an early-revive jewel price for the player's
 * level. Update ticks the countdown down once per second and revives the player at zero. ReBorn
 * lets the player pay jewels to revive at once. Both revive paths send PlayerReborn to the
 * Player-tagged object, call HealthControl.Reborn and hide the panel.
 */
using UnityEngine;

public class DeadUI : MonoBehaviour {
	
	public UILabel reviveTimeLabel;
	public UILabel jewelCountLabel;
	public GameObject recharge;
	string reviveTitle;
	float startTime;
	int reviveTime;
	int reviveJewel;
	
	void Start () {
		gameObject.SetActive(false);
		reviveTitle = Localization.instance.Get("reviveTime");
	}
	
	void Update () {
		
		if(Time.time - startTime>1f){
			reviveTime--;
			reviveTimeLabel.text  =reviveTitle+"  :  "+reviveTime;
			
			startTime = Time.time;
		}
		if(reviveTime<=0)
		{
			GameObject.FindGameObjectWithTag("Player").SendMessage("PlayerReborn");
			HealthControl.GetInstance().Reborn();
			gameObject.SetActive(false);
		}
	}
	
	
	void ReBorn(GameObject obj){
		
		if(!GameConfig.isPause)
		{
			int jewelCount= HealthControl.GetInstance().GetCurrentJewels();
			if(jewelCount >= reviveJewel)
			{
				HealthControl.GetInstance().ChangeJewels(reviveJewel,false);
				GameObject.FindGameObjectWithTag("Player").SendMessage("PlayerReborn");
				HealthControl.GetInstance().Reborn();
				gameObject.SetActive(false);
			}
			else
			{
				// When jewels are short, the recharge panel opens and time is frozen only if a
				// network is reachable; otherwise a tip is all that is shown.
				if(Application.internetReachability !=NetworkReachability.NotReachable){
					recharge.SetActive(true);
					Time.timeScale = 0;
					GameObject.FindGameObjectWithTag("PlayUi").SendMessage("StateTipsOn",Localization.instance.Get("noJewel"));
				}else{
					GameObject.FindGameObjectWithTag("PlayUi").SendMessage("StateTipsOn",Localization.instance.Get("recharge_nonetwork"));
				}
				
			}
			
		}
		
	}
	
	void Die(){
		reviveTime = GameState.GetInstance().GetPlayerReviveTime(HealthControl.GetInstance().GetCurrentLevel());
		if(GameConfig.stateBuffer){
			// With stateBuffer on, 40 percent of the wait is removed, rounded: 10 seconds becomes
			// 10 - 4 = 6.
			reviveTime -=Mathf.RoundToInt(reviveTime*0.4f);
		}
		reviveJewel =GameState.GetInstance().GetPlayerReviveJewel(HealthControl.GetInstance().GetCurrentLevel());
		jewelCountLabel.text = ""+reviveJewel;
		startTime = Time.time;
		reviveTimeLabel.text  =reviveTitle+"  :  "+reviveTime;
	}
}
