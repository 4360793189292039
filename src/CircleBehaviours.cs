using UnityEngine;

/*
Circle Behaviours share and interplay with each other. [Also sandbag the player]
In essence, the following occurs:
 - 1: Circles 'gather' together, traveling to a singular circle within their detection range 'gathering spot'
 - 2: As they travel to the circle they occupy the safe space of whoever is already present
 - 3: They then lead a 'leash' towards the player, slowing the player, until the ball breaks away from the player.
*/
[System.Serializable]
public class CircleBehaviours {
	public Transform PlayerTrans; //Player transform position [Target T]

	//Settings
	public float DetectRadius = 4f; //Radius where this object has a shot of detecting the player
	public float SafeRadius = 0.5f; //How far the detector stops from the player. Leave 0 for singular person
	public float GatherSpeed = 0.01f; //How quickly the circles move towards eachother
	public float MaxLeashWidth = 0.25f; //Max width of the 'Leash'
	private bool leashEnabled = true;
	
	private LineRenderer leashLine; //Straight up felt chain coming right at them. The way God intended.
	private BehaviourManager mngr; //Cache the behaviour manager we're operating under
	private BehaviourManager plyrBehavMngr; //Used to enable/disable sandbagging behaviour
	
	public void Init() {
		if (GameObject.FindGameObjectWithTag("Player")) {
			PlayerTrans = GameObject.FindGameObjectWithTag("Player").transform;
		}

		if (mngr.GetComponent<LineRenderer>()) { //Find our damn sandbagging leash! P: taste this
			leashLine = mngr.GetComponent<LineRenderer>();
		}

		plyrBehavMngr = PlayerTrans.GetComponent<BehaviourManager>(); //Cache player behaviour manager to call up sandbagging commands
		// Example: with DetectRadius 4, a player 3 units away is leashed right away on init. A circle
		// without a leash never sandbags, as in Run.
		if (leashLine != null && Vector3.Distance(mngr.transform.position,PlayerTrans.position) <= DetectRadius) { //Player spawned inside our circle fields! OH SHIT RUN!
			leashEnabled = true; //So Run does not add this sandbagger a second time
			leashLine.renderer.enabled = true;
			plyrBehavMngr.PlayerBehaviours.AddSandbagger(mngr.gameObject); //They get sandbagged!
		}
	}

	//Gotta turn off that sandbagging when we get switched think fast no more sandbag SAND BAG
	public void OnDisable() {
		if (leashLine) {
			leashLine.renderer.enabled = false;
		} //The string flutters to the floor. Hopefully around the player's head. Gently caresses it. End. Player is free. 

		// This is marked disabled so a later Run that re-enters the radius adds the sandbagger
		// back only once.
		leashEnabled = false;
		plyrBehavMngr.PlayerBehaviours.RemoveSandbagger(mngr.gameObject); //Remove this sandbagger since were not a circle anymore! WHAT A DEMIGOD
	}
	
	public void Run(bool init = false) {
		if (init) {
			Init ();
		}

		float CurrentDist = Vector3.Distance(mngr.transform.position,PlayerTrans.position); //Cache distance

		//Check if we need to move towards player
		if (CurrentDist <= DetectRadius) {
			if (CurrentDist > SafeRadius) {
				//Increment move speed
				Vector3 incrementMove = Vector3.Normalize(PlayerTrans.position - mngr.transform.position) * GatherSpeed;
				mngr.transform.position = mngr.transform.position + (incrementMove * Time.deltaTime);
			}
			//Draw a line between the two circles
			if (leashLine != null) {
				//Check if leash is disabled
				if (!leashEnabled) {
					leashEnabled = true;
					leashLine.renderer.enabled = true; //Wow, the devil returns. So sad.
					plyrBehavMngr.PlayerBehaviours.AddSandbagger(mngr.gameObject); //Sandbag those fuckers!
				}
				leashLine.SetPosition(0, mngr.transform.position + new Vector3(0f,0f,0.25f)); //Source
				leashLine.SetPosition(1, PlayerTrans.position + new Vector3(0f,0f,0.25f)); //Destination
				//Get a new width based on distance from the player; further = thinner
				float newWidth = (1f - (CurrentDist / DetectRadius)) * MaxLeashWidth;
				leashLine.SetWidth(newWidth,newWidth);
			}
		} else { //Out of radius; cease to bitch slap the player
			if (leashLine != null && leashEnabled) {
				leashEnabled = false;
				leashLine.renderer.enabled = false;
				if (plyrBehavMngr.PlayerBehaviours.isSandbagger(mngr.gameObject)) { //Little shit I guess just don't sandbag me
					plyrBehavMngr.PlayerBehaviours.RemoveSandbagger(mngr.gameObject);
				}
			}
		}
	}

	//Setter
	public void SetManager(BehaviourManager manager) {
		mngr = manager;
	}
}
