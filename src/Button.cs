/*
 * Swaps a button's texture among buttonContainers entries and scales its first child to follow
 * mouse events: index 0 at rest, 1 on enter or a completed release, 2 while pressed. A release
 * forwards this GameObject to InGameGUI while SettingsModel reports playing, and to MainMenu
 * otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class Button : MonoBehaviour {
	public List<Texture2D> buttonContainers;
	
	private Material material;
	public Transform symbol;
	public bool exit;
	
	void FixedUpdate () {
		// With no touches, which is every step on a desktop, the resting texture and scale are put
		// back each physics step.
		if(Input.touches.Length == 0) {
			material.SetTexture("_MainTex", buttonContainers[0]);
			symbol.localScale = new Vector3(1, 1, 1);
		}
	}
	
	void Awake () {
		material = gameObject.GetComponent<MeshRenderer>().material;
		symbol = transform.GetChild(0);
	}
	
	
	void OnMouseExit () {
		material.SetTexture("_MainTex", buttonContainers[0]);
		symbol.localScale = new Vector3(1, 1, 1);
		
		// Leaving while the button is still held marks the press as cancelled, so the next
		// OnMouseUp returns before sending anything.
		if(Input.GetMouseButton(0)) {
			exit = true;
		}
	}
	
	void OnMouseDown() {
		exit = false;
		material.SetTexture("_MainTex", buttonContainers[2]);
		symbol.localScale = new Vector3(0.98f, 0.98f, 1f);
	}
	
	void OnMouseEnter() {
		material.SetTexture("_MainTex", buttonContainers[1]);
		symbol.localScale = new Vector3(1.02f, 1.02f, 1f);
	}
		
	void OnMouseUp() {
		if(exit) {
			exit = false;
			return;
		}
		material.SetTexture("_MainTex", buttonContainers[1]);
		symbol.localScale = new Vector3(1.02f, 1.02f, 1f);

		// The receiver's HandleMessageFrom gets this GameObject and compares it with its own
		// button references.
		if(SettingsModel.instance != null && SettingsModel.instance.isPlaying) {
			if(InGameGUI.instance != null) InGameGUI.instance.SendMessage("HandleMessageFrom", gameObject);
		} else {
			if(MainMenu.instance != null) MainMenu.instance.SendMessage("HandleMessageFrom", gameObject);
		}
	}
	
	
	void OnMouseUpAsButton() {
		material.SetTexture("_MainTex", buttonContainers[0]);
		symbol.localScale = new Vector3(1, 1, 1);
	}
	
	void OnEnable () {
		material.SetTexture("_MainTex", buttonContainers[0]);
		symbol.localScale = new Vector3(1, 1, 1);
	}
}
