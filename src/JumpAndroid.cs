/*
 * A press on this object requests a jump, but only while the hero touches ground or a ramp.
 */
using UnityEngine;

public class JumpAndroid : MonoBehaviour {
	void OnMouseDown() {
		if(HeroAnimationController.instance.touchingGround || HeroAnimationController.instance.touchingRamp) {
			HeroAnimationController.instance.androidJump = true;
		}
	}
}
