/*
 * Opens googlePlayLink on release unless the press was dragged off the object, and scales the
 * parent transform for feedback. Awake deactivates the object, so it stays hidden until activated
 * again.
 */
using UnityEngine;

public class GooglePlay : MonoBehaviour {
	public string googlePlayLink;
	private Transform thisTransform;
	bool exit;
	
	void OnMouseUp() {
		if(exit) {
			exit = false;
			return;
		}
		
		Application.OpenURL(googlePlayLink);
	}
	
	void Awake () {
		thisTransform = transform.parent;
		gameObject.SetActive(false);
	}
	
	void OnMouseExit() {
		thisTransform.localScale = new Vector3(1, 1, 1);
		// Holding the button while leaving cancels the coming release, so the link is not opened.
		if(Input.GetMouseButton(0)) {
			exit = true;
		}
	}
	
	void OnMouseDown() {
		thisTransform.localScale = new Vector3(0.98f, 0.98f, 1f);
	}
	
	void OnMouseEnter() {
		thisTransform.localScale = new Vector3(1.02f, 1.02f, 1f);
	}
} 
