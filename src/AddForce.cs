/*
 * Pushes the parent Rigidbody forward by extraForce when AddForwardForce is called, but only while
 * the sibling Animator's OnGround is true.
 */
using UnityEngine;

public class AddForce : MonoBehaviour {
	public Rigidbody rb;
	private Animator anim;
	public float extraForce;


	// Use this for initialization
	void Start () {
		rb = transform.parent.GetComponent<Rigidbody>();
		anim = gameObject.GetComponent<Animator>();
	}

	void AddForwardForce () {
		if(anim.GetBool("OnGround")) {
			rb.AddRelativeForce(Vector3.forward*extraForce);
		}
	}
}
