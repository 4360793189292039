using UnityEngine;

/*
Hex Behaviours simply control how the hex will move about at random, occasionally sending out a pulse.
*/
[System.Serializable]
public class HexBehaviours {
	private bool hasPulsed;
	/// <summary>
	/// This timer counts only while the hex is standing still at its destination.
	/// </summary>
	private float timer; //How much time since last eclipsed movement set
	private BehaviourManager mngr;

	//Settings
	public GameObject PulsePrefab; //Object pulse prefab
	public FloatRange Stagnation = new FloatRange(); //How long the hex should remain in one position
	public FloatRange MaxMoveDist = new FloatRange(); //Max distance a hex can move in a given stagnation
	public float MinDist = .25f;
	public FloatRange MoveSpeed = new FloatRange(); //Speed at which the hex moves towards its decided position
	public float ChanceOfPulse = .5f; //Chance this dude will pulse during an individual movement

	private Vector3 currentDest = Vector3.zero; //Used to hold current destination for this dude

	public void Init () {
		//Instantiate random variables
		Stagnation.SetNewValue();
		MaxMoveDist.SetNewValue();
		SetNewHeading();
	}

	public void OnDisable() {

	}

	public void Run(bool init = false) {
		// The hex never wanders while it is the player.
		if (mngr.gameObject.tag != "Player") {
			if (init) {
				Init();
			}
			//We're currently moving based off destination
			if (mngr.transform.position != currentDest) {
				mngr.transform.position = Vector3.MoveTowards(mngr.transform.position,currentDest,(Time.deltaTime * 
					MoveSpeed.GetValue()));
			}
			//We're currently stagnant awaiting
			else {
				timer += Time.deltaTime;

				//Handle pulse
				if ((timer * 2) >= Stagnation.GetValue() && !hasPulsed) {
					SendPulse();
				}
				if (timer >= Stagnation.GetValue()) {
					//Get new values; reroll timer; wait out more time stuff
					SetNewHeading ();
					
				}
			}
		}
	}

	//Setter
	public void SetManager(BehaviourManager manager) {
		mngr = manager;
	}

	//Spawn the little shithead
	public void SendPulse() {
		if (Random.Range (0f, 1f) <= ChanceOfPulse) {
			GameObject go = Object.Instantiate (PulsePrefab, mngr.transform.position, Quaternion.identity) as GameObject;
			go.GetComponent<Pulse> ().Init (mngr.gameObject); //Pulse shouldnt hit me the bad boy
			go.transform.parent = mngr.transform; //Set pulse's parent to this object
		}
		hasPulsed = true; //We pulsed, regardless of spawn chance
	}

	public void SetNewHeading() {
		hasPulsed = false;
		timer = 0f; //Roll over timer

		//Get new destination
		Vector3 newDest = mngr.transform.position;
		// Example: with MaxMoveDist 1 and MinDist 0.25, the value lies in -0.75..1.25 before the
		// random sign flip. It can still be near zero.
		float newMove = Random.Range(-MaxMoveDist.GetValue(true), MaxMoveDist.GetValue(true)) + MinDist; //Apply new positional change to X
		if (Random.Range(0f,1f) > .5f) {
			newMove *= -1;
		}
		newDest.x = newDest.x + newMove;

		newMove =  Random.Range(-MaxMoveDist.GetValue(true), MaxMoveDist.GetValue(true)) + MinDist; //Apply new positional change to Y
		if (Random.Range(0f,1f) > .5f) {
			newMove *= -1;
		}
		newDest.y = newDest.y + newMove;
		currentDest = newDest;
	}
}
