/*
 * Launches any Player-tagged collider upward along its own y axis on contact.
 */
using UnityEngine;

public class jumpForce : MonoBehaviour {

	void OnCollisionEnter(Collision info) {
		if(info.collider.tag=="Player")
			info.collider.gameObject.rigidbody.AddRelativeForce(new Vector3(0,10000,0));
	}
}
