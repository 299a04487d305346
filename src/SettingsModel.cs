/*
 * Keeps game settings alive across scene loads, keeps the screen awake, requests 30 frames per
 * second and moves on to level 1 after one second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class SettingsModel : MonoBehaviour {
	public static SettingsModel instance;
	
	public int stage;
	
	public int character;
	
	public bool isPlaying;
	public bool soundMuted;
	
	void Awake () {
		DontDestroyOnLoad(gameObject);
		instance=GetComponent<SettingsModel>();
		StartCoroutine(startGame());
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		Application.targetFrameRate=30;
	}
	public IEnumerator startGame()
	{
		// Wait for 1 second
		yield return new WaitForSeconds(1);
		Application.LoadLevel(1); //loads level 1 
	}
}
