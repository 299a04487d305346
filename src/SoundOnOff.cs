/*
 * Toggles sound on each press. The mute flag is stored in SettingsModel, the AudioSource on that
 * object is stopped or played, child 0 shows while muted, and the parent shrinks while muted.
 */
using UnityEngine;

public class SoundOnOff : MonoBehaviour {
	private bool mute;
	private Transform thisTransform;

	void Awake(){
		mute=SettingsModel.instance.soundMuted;
		transform.GetChild(0).gameObject.SetActive(mute);
		thisTransform=transform.parent;
	}
	void OnMouseDown () {
		mute=!mute;
		SettingsModel.instance.soundMuted=mute;
		transform.GetChild(0).gameObject.SetActive(mute);
		if(mute){
			SettingsModel.instance.gameObject.GetComponent<AudioSource>().Stop();
		}
		else{
			SettingsModel.instance.gameObject.GetComponent<AudioSource>().Play();
		}
		if(mute==true)
			thisTransform.localScale=new Vector3(0.95f,0.95f,1);
		else
			thisTransform.localScale=new Vector3(1,1,1);
	}
}
