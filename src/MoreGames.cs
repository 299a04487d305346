/*
 * Acts as a pressable button that scales its parent on hover and press and opens
 * moreGamesLinkAndroid on release.
 */
using UnityEngine;

public class MoreGames : MonoBehaviour {
	public string moreGamesLink;
	public string moreGamesLinkAndroid;
	private Transform thisTransform;
	private bool exit;
	void Awake(){
		thisTransform=transform.parent;
	}
	
	void OnMouseUp(){
		if(exit){
			exit=false;
			return;
		}
		Application.OpenURL(moreGamesLinkAndroid);
		
		
	}
	void OnMouseExit(){
		thisTransform.localScale=new Vector3(1,1,1);
		
		if(!Input.GetMouseButton(0)){
			return;
		}
		// Leaving while the mouse button is held cancels the next release, so dragging off the
		// button does not open the page.
		exit=true;
		
	}
	void OnMouseDown(){
		thisTransform.localScale=new Vector3(0.98f,0.98f,1);
		
		
	}
	void OnMouseEnter(){
		thisTransform.localScale=new Vector3(1.02f,1.02f,1);
	}
}
