/*
 * Tracks player health, starting at 99, and scales a bar from it. Dropping below zero triggers a
 * one-time death that shows the Dead page and an interstitial, frees the rigidbody and disables
 * the camera script.
 */
using UnityEngine;

public class Health : MonoBehaviour {

	public GameObject guiCam;
	
	public GameObject gameCam;
	public int total;
	public bool isDead;
	public Transform bar;
	void Start(){
		total=99;
		bar.localScale=new Vector3(5,2,1);
		bar.gameObject.SetActive(true);
		isDead=false;
	}

	public void SetHealth(int val){
		total+=val;
		CheckDead ();
		if(total<0){
			bar.gameObject.SetActive(false);
		}
		else{
			bar.gameObject.SetActive(true);
			// Bar width is 5 at 100 health, so 69 health gives a width of 3.45.
			float totalX = total/100.0f;
			bar.localScale = new Vector3(totalX * 5 ,2 , 1);
		}
	}
	public void CheckDead()
	{
		if(total<0 && !isDead)
		{
			isDead=true;
			guiCam.GetComponent<InGameGUI>().curInGamePage=InGameGUIPage.Dead;
			guiCam.GetComponent<InGameGUI>().SetView();
			AdmobAd.Instance().ShowInterstitialAd();
			gameObject.rigidbody.constraints=RigidbodyConstraints.None;
			gameCam.GetComponent<CameraScript>().enabled = false;
		}
	}
}
