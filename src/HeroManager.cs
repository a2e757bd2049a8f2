/*
 * On wake, activates only the objects for the role picked in GameConfig.currentRole (1, 2 or 3)
 * and deactivates the others. Any other role value leaves every object in its scene state.
 */
using UnityEngine;

public class HeroManager : MonoBehaviour
{
		public GameObject knight;
		public GameObject paladin;
		public GameObject mage;
	
		public GameObject knightDis;
		public GameObject paladinDis;
		public GameObject mageDis;
	
		void  Awake ()
		{
				// Runs in Awake rather than Start, so visibility is settled before other scripts'
				// Start methods run.
				switch (GameConfig.currentRole) {
				case 1:
						Hero (true, false, false);
						break;
				case 2:
						Hero (false, true, false);
						break;
				case 3:
						Hero (false, false, true);
						break;
				
				}
		}
	
		// Use this for initialization
		void  Start ()
		{
	
		}
	
		// Update is called once per frame
		void  Update ()
		{
	
		}
	
		/// <summary>
		/// Each role's object and its paired "Dis" object are switched together, so exactly one
		/// pair is shown when one flag is true.
		/// </summary>
		private void  Hero (bool isKnight,bool isPaladin, bool isMage)
		{
				knight.SetActive (isKnight);
				knightDis.SetActive (isKnight);
				paladin.SetActive (isPaladin);
				paladinDis.SetActive (isPaladin);
				mage.SetActive (isMage);
				mageDis.SetActive (isMage);
		}
}
