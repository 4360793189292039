/*
 * Keeps the camera at the offset from Target that it had at Start, either snapping to that point
 * each frame or moving toward it at FollowSpeed units per second.
 */
using UnityEngine;

public class CamFollow : MonoBehaviour {

    private Vector3 origOffset = Vector3.zero;
    public Transform Target;
    public bool OneToOne = false;
    public float FollowSpeed = 2f;

	// Use this for initialization
	void Start () {
        origOffset = transform.position - Target.position;
	}
	
	// Update is called once per frame
	void Update () {

        if (Target)
        {
            if( !OneToOne )
            {
                // MoveTowards limits each step to Time.deltaTime * FollowSpeed and never
                // overshoots the goal.
                transform.position = Vector3.MoveTowards(transform.position, Target.position + origOffset, Time.deltaTime * FollowSpeed);
            }
            else
            {
                transform.position = Target.position + origOffset;
            }
        }
    }
}
