using UnityEngine;

public class jumpForce : MonoBehaviour {

	void OnCollisionEnter(Collision info) {
		// Compares against lowercase "player", while other scripts use "Player".
		if(info.collider.tag=="player")
			info.collider.gameObject.rigidbody.AddRelativeForce(new Vector3(0,10000,0));
	}
}
