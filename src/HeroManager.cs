using UnityEngine;

public class HeroManager : MonoBehaviour
{
		public GameObject knight;
		public GameObject paladin;
		public GameObject mage;
	
		public GameObject knightDis;
		public GameObject paladinDis;
		public GameObject mageDis;
	
		/// <summary>
		/// Runs in Awake so the right hero is already shown before any Start runs.
		/// </summary>
		void  Awake ()
		{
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
		/// Each hero's model and its display object are toggled together; unmatched roles leave
		/// every object in its scene state.
		/// </summary>
		private void  Hero (bool isWar,bool isWar2, bool isWar3)
		{
				knight.SetActive (isWar);
				knightDis.SetActive (isWar);
				paladin.SetActive (isWar2);
				paladinDis.SetActive (isWar2);
				mage.SetActive (isWar3);
				mageDis.SetActive (isWar3);
		}
}
