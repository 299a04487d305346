/*
 * Ends a round when a living Player-tagged collider enters this trigger while the GUI is not on
 * the Dead page: it keeps the higher stage score, shows the Finish page and an interstitial, and
 * disables the game camera's CameraScript.
 */
using UnityEngine;

public class FinishedRound : MonoBehaviour {
	public GameObject stageGlobalGO;
	public GameObject guiCam;
	public GameObject gameCam;
	void OnTriggerEnter(Collider col){
		if(col.tag=="Player"  && !col.GetComponent<Health>().isDead){
			if(guiCam.GetComponent<InGameGUI>().curInGamePage==InGameGUIPage.Dead) return;
			if(Score.instance.stageScore[SettingsModel.instance.stage]<stageGlobalGO.GetComponent<ScoreManager>().curScore){
				Score.instance.stageScore[SettingsModel.instance.stage]=stageGlobalGO.GetComponent<ScoreManager>().curScore;
			}
			guiCam.GetComponent<InGameGUI>().curInGamePage=InGameGUIPage.Finish;
			guiCam.GetComponent<InGameGUI>().SetView();
			AdmobAd.Instance().ShowInterstitialAd();
			gameCam.GetComponent<CameraScript>().enabled = false;
		}
	}
}
