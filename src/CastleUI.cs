/*
 * Shows the castle's attack, defence and hit points from the CastleControl singleton, regenerates
 * castle HP every frame, and runs the game-over sequence when HP reaches zero. Start fetches and
 * initialises cc, and both Update and the click handler rely on it. CastleClick spends
 * HealthControl jewels on a castle level-up or on bought recovery, and sends a localized tip to
 * the PlayUi object when jewels run short.
 */
using UnityEngine;
using System.Collections.Generic;

public class CastleUI : MonoBehaviour {
	
	public UILabel castleAttack;
	public UILabel castleDef;
	public UILabel castleHp;
	public UISlider castleSlider;
	public GameObject gameOver;
	CastleControl cc;
	static Dictionary<string,int> ck ;
	// Use this for initialization
	void Start () {
		cc =CastleControl.GetInstance ();
		cc.Init ();
		castleAttack.text = "" + cc.GetCastleAttack();
		castleDef.text = ""+cc.GetCastleDef ();
		castleHp.text = "" + Mathf.RoundToInt(cc.GetCastleCurrentHp());
	}


	// Update is called once per frame
	void Update () {
		if (!cc.IsDead())
		{
			if (cc.GetCastleCurrentHp() < cc.GetCastleMaxHp())
			{
                // Dividing by 1/deltaTime is the same as multiplying by deltaTime, so a rate of 5
                // per second at 50 frames per second adds 0.1 per frame. The slider and label
                // refresh only while HP is below max.
                cc.RecoveryHp(cc.GetCastleRecovery() / (1f / Time.deltaTime));
				castleSlider.value = cc.GetCastleCurrentHp() / cc.GetCastleMaxHp();
				castleHp.text = ""+Mathf.RoundToInt(cc.GetCastleCurrentHp());
			}

			// The GameConfig.GameOver flag makes this sequence run once, even though Update keeps
			// polling.
			if( cc.GetCastleCurrentHp() <= 0 && !GameConfig.GameOver ){
				cc.Dead();
				GameState.GetInstance().GameOver(false);
				gameOver.SetActive(true);
				gameOver.SendMessage("GameOver");
				GameConfig.GameOver = true;
			}

		}
	}

	void CastleClick(GameObject obj){
		int jewelCount= HealthControl.GetInstance().GetCurrentJewels();
		switch(obj.name){

			case "LevelUp":
				if(jewelCount>=100)
				{
					HealthControl.GetInstance().ChangeJewels(100,false);
					cc.LevelUp();
					UILevelup();
				}
				else{
					GameObject.FindGameObjectWithTag("PlayUi").SendMessage("StateTipsOn",Localization.instance.Get("noJewel"));
				}
			break;
			case "TreatUp":
				if(jewelCount>=20)
				{
					HealthControl.GetInstance().ChangeJewels(20,false);
					cc.BuyRecoveryHp();
				}else{
					GameObject.FindGameObjectWithTag("PlayUi").SendMessage("StateTipsOn",Localization.instance.Get("noJewel"));
				}
			break;
		}
	}
	void UILevelup(){
		castleAttack.text = "" + cc.GetCastleAttack();
		castleDef.text = ""+cc.GetCastleDef ();
		castleHp.text = "" + Mathf.RoundToInt(cc.GetCastleCurrentHp());
	}

}
