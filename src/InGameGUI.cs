/*
 * Runs the in-game menu as a state machine on curInGamePage. Button sends each release to
 * HandleMessageFrom, which acts only on buttons that belong to the current page and then changes
 * page or loads a scene. SetView shows the controls for the page.
 */
using UnityEngine;

public class InGameGUI : MonoBehaviour {
	public InGameGUIPage curInGamePage;
	public static InGameGUI instance;
	public GameObject btnSettings, btnRestart, btnMainMenu, btnResume, btnNextStage, btnMoreGames, btnGooglePlay, btnJumpAndroid, finishedText, deadText, particles;
	public TextMesh highScore;
	public Camera gameCam;
	public TextMesh countdownText;
	
	void Start () {
		instance = GetComponent<InGameGUI>();
		curInGamePage = InGameGUIPage.Normal;
		SetView();
		
		// Shows the stored best for the current stage on both the text and its first child.
		highScore.text = highScore.transform.GetChild(0).GetComponent<TextMesh>().text = Score.instance.stageScore[SettingsModel.instance.stage]+"";
    }
	
	/// <summary>
	/// Presses from buttons that don't belong to the current page are ignored.
	/// </summary>
	public void HandleMessageFrom(GameObject sender) {
		if(curInGamePage == InGameGUIPage.Normal) {
			if(sender == btnSettings) {
				curInGamePage = InGameGUIPage.Pause;
				// timeScale 0 freezes physics and scaled timers such as WaitForSeconds until
				// Resume sets it back to 1.
				Time.timeScale = 0;
				particles.SetActive(false);
				SetView();
			}
		} else if(curInGamePage == InGameGUIPage.Pause) {
			if(sender == btnMainMenu) {
				SettingsModel.instance.isPlaying = false;
				// Scene 1 is loaded for the main menu and scene 2 for a stage; isPlaying is
				// cleared so later button presses go to MainMenu.
				Application.LoadLevel(1);
			} else if(sender == btnRestart) {
				Application.LoadLevel(2);
			} else if(sender == btnResume) {
				curInGamePage = InGameGUIPage.Normal;
				SetView();
				Time.timeScale = 1;
				particles.SetActive(true);
			}
		} else if(curInGamePage == InGameGUIPage.Finish) {
			if(sender == btnMainMenu) {
				SettingsModel.instance.isPlaying = false;
				Application.LoadLevel(1);
			} else if(sender == btnRestart) {
				Application.LoadLevel(2);
			} else if(sender == btnNextStage) {
				// The stage is advanced before scene 2 reloads, so the new scene reads the next
				// stage.
				SettingsModel.instance.stage++;
				Application.LoadLevel(2);
			}
		} else if(curInGamePage == InGameGUIPage.Dead) {
			if(sender == btnMainMenu) {
				SettingsModel.instance.isPlaying = false;
				Application.LoadLevel(1);
			} else if(sender == btnRestart) {
				Application.LoadLevel(2);
			}
		}
    }
	
	public void SetView() {
		btnSettings.SetActive(curInGamePage == InGameGUIPage.Normal);
		finishedText.SetActive(curInGamePage == InGameGUIPage.Finish);
		deadText.SetActive(curInGamePage == InGameGUIPage.Dead);
		btnRestart.SetActive(curInGamePage == InGameGUIPage.Finish || curInGamePage == InGameGUIPage.Pause || curInGamePage == InGameGUIPage.Dead);
		btnMainMenu.SetActive(curInGamePage == InGameGUIPage.Finish || curInGamePage == InGameGUIPage.Pause || curInGamePage == InGameGUIPage.Dead);
		btnResume.SetActive(curInGamePage == InGameGUIPage.Pause);
		// Next Stage appears only on the Finish page and only below stage 4.
		btnNextStage.SetActive(curInGamePage == InGameGUIPage.Finish && SettingsModel.instance.stage < 4);
		btnJumpAndroid.SetActive(curInGamePage == InGameGUIPage.Normal);
		// The More Games button moves to a central spot on every page except Normal.
		btnMoreGames.transform.localPosition = (curInGamePage == InGameGUIPage.Dead || curInGamePage == InGameGUIPage.Finish || curInGamePage == InGameGUIPage.Pause) ? 
			new Vector3(0, 6.75f, 4f) : 
			new Vector3(-3.5f, 6.2f, 4f);
	}
}
