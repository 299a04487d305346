/*
 * Tracks the current stage score and shows each bonus as a +value popup before adding it to the
 * displayed total.
 */
using UnityEngine;
using System.Collections;

public class ScoreManager : MonoBehaviour {
	public TextMesh scoreDynamic;
	public TextMesh scoreAnim;
	public GameObject scoreSpeedy;
	public int curScore;

	void Awake () {
		scoreAnim.gameObject.SetActive(false);
		scoreAnim.text=string.Empty;
		scoreSpeedy.SetActive(false);
		curScore=0;
	}
	public bool alreadyGotBonus=false;
	/// <summary>
	/// Accepts at most one bonus per second, and later calls within that second are dropped, even
	/// when val is 0.
	/// </summary>
	public void UpdateScore(int val){
		if(alreadyGotBonus){
			return;
		}
		alreadyGotBonus = true;
		
		StartCoroutine(resetGotBonus());
		StartCoroutine(ScoreAnim(val));
	}
	private IEnumerator resetGotBonus(){
		yield return new WaitForSeconds(1);
		alreadyGotBonus = false;
		
	}
	public IEnumerator ScoreAnim(int val=0){
		if(val==0)
			yield break;
		scoreAnim.gameObject.SetActive(true);
		string str = "+"+val;
		scoreAnim.transform.GetChild(0).GetComponent<TextMesh>().text=str;
		scoreAnim.text=str;
		yield return new WaitForSeconds(1);
		// The bonus counts toward curScore only after its popup has shown for one second.
		curScore+=val;
		scoreAnim.gameObject.SetActive(false);
		str = curScore.ToString();
		// The child TextMesh mirrors the score text.
		scoreDynamic.transform.GetChild(0).GetComponent<TextMesh>().text=str;
		scoreDynamic.text=str;
	}
	public void OnFinishStage(){
		Score.instance.stageScore[SettingsModel.instance.stage]=curScore;
	}
}
