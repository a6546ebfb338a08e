/*
 * Keeps the player's current choices and ad state in one lazily created shared object, and
 * provides a coroutine that sends a particle object between two screen points.
 */
using UnityEngine;
using System.Collections;
using System;
public class GameManager
{
		private static GameManager instance = null ;
		public string CandySelected;
		public int candyShapeSelected;
		public Vector3 objInitialpos;
		public bool isComeFromGameplay;    
		public int selectedFlavour;
		public int selectedMeat;
		public int AdToggle;
		public bool isAdInialize;
		public int Arrcount;
		/// <summary>
		/// Starts at 2; the other fields start at zero, false or null.
		/// </summary>
		public int selectedMould = 2;
		public Boolean isChickenBroth;
		public Color colorSelected;
		public int ItemSelected;
    	private GameManager () {}

    	public static GameManager Instance {
        	get {
            	if (instance == null) {
                	instance = new GameManager();
            	}
            	return instance;
        	}
    	}
		/// <summary>
		/// Must run through StartCoroutine. Each move lasts one second, but the next starts after
		/// 0.6 seconds, so each move begins before the previous one ends.
		/// </summary>
		public IEnumerator particleFunc(GameObject particles)
		{
			iTween.MoveTo(particles,iTween.Hash("x",-1.91f,"y",-6.83f,"time",1f,"easeType","linear"));
			yield return new WaitForSeconds(0.6f);
			iTween.MoveTo(particles,iTween.Hash("x",5.53f,"y",0.61f,"time",1f,"easeType","linear"));
			yield return new WaitForSeconds(0.6f);
			iTween.MoveTo(particles,iTween.Hash("x",-1.91f,"y",-6.83f,"time",1f,"easeType","linear"));
		}
}
