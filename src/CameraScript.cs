using UnityEngine;

public class CameraScript : MonoBehaviour {
    public Transform target;
    // the distance from the camera to the target
    public float distance = 3.0f;
    // the height the camera will be above the target
    public float height = 3.0f;
    // how much smoothing do we want to add?
    public float damping = 5.0f;
    // should the camera rotate around the target when the target moves?
    public bool smoothRotation = true;
    // how much smoothing do we want to add when rotating?
	public float rotationDamping = 10.0f;

	void FixedUpdate () {
        // calculate what the new position for the camera should be
        Vector3 wantedPosition = target.TransformPoint(0, height, -distance);
        // smooth towards the new position
        transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * damping);
 
        // if we have smoothing on rotation enabled
        if (smoothRotation) {
            // calculate what the new rotation for the camera should be
            Quaternion wanted = Quaternion.LookRotation(target.position - transform.position, target.up);
            // smoothly interpolate to that new rotation
            transform.rotation = Quaternion.Slerp(transform.rotation, wanted, Time.deltaTime * rotationDamping);
        }
        // if we don't have rotation smoothing enabled
        else {
            // just point the camera at the target, handy when the camera is a child of the target,
            // but it lets foliage and other small objects bobble about if they're too close to the ends of the screen!
            transform.LookAt(target, target.up);
        }
    }
} 
