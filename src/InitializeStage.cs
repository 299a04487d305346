/*
 * Before a stage starts, spawns the chosen hero inside the Player-tagged container, resets time
 * scale, enables scenery by stage number and preloads an interstitial.
 */
using UnityEngine;

public class InitializeStage : MonoBehaviour {
	public GameObject hero;
	public GameObject heroContainer;
	public GameObject allModels;
	public GameObject allTables;
	public GameObject allTrees;
	public GameObject allRedDokaria;
	public GameObject allBlueDokaria;
	void Awake () {
		heroContainer = GameObject.FindWithTag("Player");
		// The prefab path comes from the character index, so character 2 loads PREFABS/hero2.
		hero=Instantiate(Resources.Load("PREFABS/hero"+SettingsModel.instance.character)) as GameObject;
		heroContainer.GetComponent<HeroAnimationController>().hero=hero.transform;
		hero.transform.parent = heroContainer.transform;
		hero.transform.localPosition = Vector3.zero;
		hero.transform.localEulerAngles = new Vector3(0,180,0);
		Time.timeScale = 1;
		SetObjects();
		AdmobAd.Instance().LoadInterstitialAd(true);
	}
	private void SetObjects(){
		// Scenery builds up by stage: stage 0 shows none, 1 adds allTrees, 2 adds allRedDokaria,
		// and 3 and above also add allBlueDokaria and allTables.
		allTrees.SetActive(SettingsModel.instance.stage>=1);
		allRedDokaria.SetActive(SettingsModel.instance.stage>=2);
		allBlueDokaria.SetActive(SettingsModel.instance.stage>=3);
		allTables.SetActive(SettingsModel.instance.stage>=3);

	}
}
