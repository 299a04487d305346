/*
 * Holds one score for each of five stages, all starting at 0, reachable through instance.
 */
using UnityEngine;
using System.Collections.Generic;
public class Score : MonoBehaviour {
	public static Score instance;
	public List<int> stageScore;
	
	void Awake () {
		instance=GetComponent<Score>();
		stageScore = new List<int>();
		for(int i=0;i<5;i++){
			stageScore.Add(0);
		}
	
	}
}
