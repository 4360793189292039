using UnityEngine;

/*
	Simple class that small piece-objects of the game should be equipped with.
	The idea here is that these little guys should live to be attatched to the Background_BG element,
	and act as pseudo-depth pieces of the game.
*/
public class BackgroundElement : MonoBehaviour {
	private BackgroundGenerator mngr;

	private bool visible;
	private float offScreenTime;
	public float OffScreenDestroyTime = 5f; //How many seconds this dude can stay off-camera for

	// Update is called once per frame
	void Update () {
		// Counts how long the element has been continuously off-camera and asks the manager to
		// destroy it once OffScreenDestroyTime is reached. The timer resets only when the element
		// is seen again.
		if (!renderer.isVisible) {
			if (visible) {
				visible = false;
			}
			offScreenTime += Time.deltaTime;
			if (offScreenTime >= OffScreenDestroyTime) {
				// The return value is ignored. If the element is not in the list, this runs again
				// every frame.
				if (!mngr.RemoveElement(this.gameObject)) {
				}
			}
		} else {
			if (!visible) {
				offScreenTime = 0f; //Now visible. Reset the timer.
			}
		}
	}

	//Setter
	public void SetManager(BackgroundGenerator newMngr) {
		this.mngr = newMngr;
	}
}
