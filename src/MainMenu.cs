/*
 * Runs the main menu as a page state machine. Button messages in HandleMessageFrom change
 * currentPage, and then SetView shows or hides the controls to match that page. The character and
 * stage pickers step through parallel lists of models and names, and the scores page reads
 * Score.instance. Continuing from stage selection stores the picks in SettingsModel and loads
 * level 2 after two seconds, while Update animates the loading spinner and text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public enum Page 
{
	Main,
	SelectCharacter,
	SelectStage,
	Loading,
	Scores
}
public class MainMenu : MonoBehaviour {

	public static MainMenu instance;

	/// <summary>
	/// Parallel to heros: index i names heros[i].
	/// </summary>
	public List<string> herosNames;

	/// <summary>
	/// Parallel to stages, and needs at least five entries because stage selection wraps over 0 to
	/// 4.
	/// </summary>
	public List<string> stageNames;

	public List<GameObject> heros;

	public List<GameObject> stages;

	public List<TextMesh> scoresStageTexts;

	public int selectedHeroIndex;

	public int selectedStageIndex;

	public GameObject selectedHero;

	public TextMesh heroName;

	public TextMesh stageName;

	public TextMesh pageTitleText;

	public GameObject btnContinue;

	public GameObject btnQuit;

	public GameObject btnBack;

	public GameObject btnLeft;

	public GameObject btnRight;

	public GameObject btnLoading;

	public GameObject btnScores;

	public Transform dialogBG;

	public Transform scoresContainer;

	public Page currentPage = Page.Main;
	/// <summary>
	/// Spinner angle in degrees, advanced by 3 each frame while loading.
	/// </summary>
	int tempRot=0;
	void Awake ()
	{
		
		Time.timeScale = 1.0f;
		instance = GetComponent<MainMenu>();
		currentPage = Page.Main;
		// All models start hidden, so SetView only needs to show the selected one.
		for (int i = 0; i < heros.Count; i++) {
			heros[i].SetActive(false);
		}
		for (int i = 0; i < stages.Count; i++) {
			stages[i].SetActive(false);
		}
		SetView ();
	}
	void Update() {
		if(currentPage==Page.Loading){
			tempRot+=3;
			// Wraps below 359, so 357 + 3 = 360 becomes 1.
			tempRot=tempRot%359;
			btnLoading.transform.GetChild(0).localEulerAngles= new Vector3(0,0,tempRot);
			SetLoading();
		}
	}
	/// <summary>
	/// Receives the clicked button object; the same button means different things on different
	/// pages, so the method branches on currentPage first.
	/// </summary>
	void HandleMessageFrom (GameObject sender)
	{
		if (currentPage == Page.Main) {
			if (sender == btnQuit) {
				Application.Quit ();
			} else if (sender == btnContinue) {
				currentPage = Page.SelectCharacter;
				SetView();
			} else if (sender == btnScores) {
				currentPage = Page.Scores;
				SetView();
				for(int i=0;i<scoresStageTexts.Count;i++){
					// A stored score of 0 is shown as "not played".
					scoresStageTexts[i].text = Score.instance.stageScore[i]==0 ?"not played": Score.instance.stageScore[i].ToString();
				}
			}
		} else if (currentPage == Page.SelectCharacter) {
			if(sender==btnBack){
				currentPage = Page.Main;
				SetView();
			}
			else if (sender == btnContinue) {
				currentPage = Page.SelectStage;
				SetView();
			} else if (sender == btnLeft) {
				ChangeCharacterSelect(false);
			} else if (sender == btnRight) {
				ChangeCharacterSelect(true);
			}
		}else if(currentPage==Page.SelectStage){
			if(sender==btnBack){
				currentPage = Page.SelectCharacter;
				SetView();
			}
			else if (sender == btnLeft) {
				ChangeStageSelect(false);
			} else if (sender == btnRight) {
				ChangeStageSelect(true);
			}else if (sender == btnContinue) {
				currentPage = Page.Loading;
				SetView();
				// SettingsModel survives scene loads, so these picks carry into the next level.
				SettingsModel.instance.stage = selectedStageIndex;
				SettingsModel.instance.character = selectedHeroIndex;
				SettingsModel.instance.isPlaying=true;
				StartCoroutine(startGame());
			}
		}else if (currentPage == Page.Scores) {
			if(sender==btnBack){
				currentPage = Page.Main;
				SetView();
			}
		}
	}

	/// <summary>
	/// Gives the loading page two seconds on screen before switching scenes.
	/// </summary>
	public IEnumerator startGame()
	{
		// Wait for 2 seconds
		yield return new WaitForSeconds(2);
		Application.LoadLevel(2); //loads level 2 
	}
	
	public void SetView ()
	{
		btnContinue.gameObject.SetActive (currentPage != Page.Loading && currentPage != Page.Scores);
		btnLeft.gameObject.SetActive (currentPage == Page.SelectCharacter || currentPage == Page.SelectStage);
		btnRight.gameObject.SetActive (currentPage == Page.SelectCharacter || currentPage == Page.SelectStage);
		btnBack.gameObject.SetActive (currentPage == Page.SelectCharacter ||currentPage == Page.SelectStage || currentPage == Page.Scores);
		btnLoading.gameObject.SetActive (currentPage == Page.Loading);
		dialogBG.gameObject.SetActive(currentPage==Page.SelectCharacter || currentPage == Page.SelectStage || currentPage == Page.Scores);
		btnScores.gameObject.SetActive (currentPage == Page.Main);
		scoresContainer.gameObject.SetActive (currentPage == Page.Scores);
		// Only the selected hero and stage are toggled here; the others stay as Awake or the
		// Change methods left them.
		heros [selectedHeroIndex].SetActive (currentPage == Page.SelectCharacter);
		heroName.gameObject.SetActive (currentPage == Page.SelectCharacter);
		heroName.text = herosNames [selectedHeroIndex];
		stages [selectedStageIndex].SetActive (currentPage == Page.SelectStage);
		stageName.gameObject.SetActive (currentPage == Page.SelectStage);
		stageName.text = stageNames [selectedStageIndex];
		pageTitleText.gameObject.SetActive(currentPage == Page.SelectCharacter || currentPage == Page.SelectStage || currentPage == Page.Loading || currentPage ==Page.Scores);
		// The Loading page gets an empty title here, and SetLoading fills it each frame.
		pageTitleText.text = currentPage==Page.SelectCharacter?"SELECT CHARACTER" : currentPage==Page.SelectStage ? "SELECT STAGE" : currentPage==Page.Scores?"SCORES" :  string.Empty;
		// The child TextMesh mirrors the title text.
		pageTitleText.transform.GetChild(0).GetComponent<TextMesh>().text = pageTitleText.text;
		btnQuit.gameObject.SetActive (false);
		btnQuit.gameObject.SetActive (currentPage == Page.Main);
	}

	public void ChangeStageSelect (bool isRight)
	{
		for (int i = 0; i < stages.Count; i++) {
			stages [i].SetActive (false);
		}
		// Stepping wraps at fixed bounds: right from 4 goes to 0, and left from 0 goes to 4.
		selectedStageIndex += (isRight ? 1 : -1);
		if (selectedStageIndex < 0) {
			selectedStageIndex = 4;
		} else if (selectedStageIndex > 4) {
			selectedStageIndex = 0;
		}
		stageName.text = stageNames [selectedStageIndex];
		stages [selectedStageIndex].SetActive (true);
	}

	public void ChangeCharacterSelect (bool isRight)
	{
		// Hiding every hero first leaves exactly one visible afterwards.
		for (int i = 0; i < heros.Count; i++) {
			heros [i].SetActive (false);
		}
		
		
		// Unlike stages, wrapping here follows heros.Count.
		selectedHeroIndex += (isRight ? 1 : -1);
		if (selectedHeroIndex < 0) {
			selectedHeroIndex = heros.Count - 1;
		} else if (selectedHeroIndex > (heros.Count - 1)) {
			selectedHeroIndex = 0;
		}
		heros [selectedHeroIndex].SetActive (true);
		// selectedHero is kept in sync only here; SetView does not update it.
		selectedHero = heros [selectedHeroIndex];
		heroName.text = herosNames [selectedHeroIndex];
		
	}
	public float previousTime;
	public int currentLoading;
	/// <summary>
	/// Cycles the title through four dot counts, advancing once per real-time second, so time scale
	/// has no effect: none, one, two, three dots, then back to none.
	/// </summary>
	public void SetLoading(){
		if(Time.realtimeSinceStartup - previousTime > 1f){
			currentLoading++;
			currentLoading = currentLoading % 4;
			previousTime=Time.realtimeSinceStartup;
		}
		
		switch(currentLoading){
		case 0:{ 
			pageTitleText.text="Loading";
			break;
		}
		case 1:{ 
			pageTitleText.text="Loading.";
			break;
		}
		case 2:{ 
			pageTitleText.text="Loading..";
			break;
		}
		case 3:{ 
			pageTitleText.text="Loading...";
			break;
		}
		}
	}
}
