using UnityEngine;

/*
Player Behaviout is a set of behaviours that make it unique. Largely consists of input handling and movement tracking.
Including all pinging interactions and whatnot.
*/
[System.Serializable]
public class PlayerBehaviours {
	public bool ENABLED = false; //Run player behaviours if TRUE
	public GameObject PulsePrefab; //Object pulse prefab
	private float cooldownTimer; //Used to time between pulses
	private BehaviourManager mngr;
	private GameManager gmMngr;
	private GameObject plyrSprite; //Used to rotate player sprite child

	//Setttings
	public float MoveSpeed = 2f; //Speed of movement
	public float SpinSpeed = 1f; //Speed of spinning
	public float PulseCooldown = 1f; //DUH cooldown baby
	public float CurrentStability = 1f; //Used to display current player stability. Map game over here as well.
	public float InteractionGain = .125f; //How much stability a single interaction will GAIN
	public float InteractionLoss = .05f; //How much stability a single interaction will LOSE
	public float StabilityDrain = .01f; //Stability to lose per second
	//Sandbagging varibles below
	public float SandBagInc = .1f; //How much we slow up every time we get sandbagged
	public float MaxSandBag = 1f; //Maxium sand bag slow up

	public GameObject[] Dots = new GameObject[0]; //GameManager Dots 
	public GameObject[] sandBaggers = new GameObject[0]; //Objects i containing this player

	/// <summary>
	/// Holds the number of dots last displayed, so SetNumberOfDots runs only when the rounded count
	/// changes.
	/// </summary>
	private int currentDots = 12;

	public void Init() {
		cooldownTimer = PulseCooldown; //Handle init of cooldown
		//Pick random color
		int randCol = Random.Range(0,3);
		ObjectBase.ObjectColor newColor = ObjectBase.ObjectColor.None;
		if (randCol == 0) {
			newColor = ObjectBase.ObjectColor.Red;
		} else if (randCol == 1) {
			newColor = ObjectBase.ObjectColor.Blue;
		} else if (randCol == 2) {
			newColor = ObjectBase.ObjectColor.Green;
		}

		mngr.gameObject.GetComponent<ObjectBase>().SetObject(ObjectBase.ObjectShape.Hex,newColor);
		gmMngr = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		SetupDots(newColor); //Set up gameplay element GUI

		plyrSprite = mngr.GetComponent<ObjectBase>().SpriteObj; //Grab sprite component to spin
	}

	public void OnDisable() {

	}

	//Player Behaviout is a dumb ass that just moves, and spins, and moves, and spins, and moves, and laughs occasionally
	public void Run(bool init = false) {
		if (init) {
			Init();
		}
		//Simple movement controls
		Vector3 moveIncrement = Vector3.zero; 
		if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W)) {
			moveIncrement += Vector3.up;
		}
		if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S)) {
			moveIncrement += Vector3.down;
		}
		if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D)) {
			moveIncrement += Vector3.right;
		}
		if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A)) {
			moveIncrement += Vector3.left;
		}

		//Fix diagonal move increment
		if (Mathf.Abs(moveIncrement.x) == 1f && Mathf.Abs(moveIncrement.y) == 1f) {
			moveIncrement *= .75f;
		}
		// Each sandbagger slows the player by SandBagInc, capped at MaxSandBag. Example: 3
		// sandbaggers × 0.1 gives 2 - 0.3 = 1.7. The speed can reach 0 or below if MaxSandBag is
		// at least MoveSpeed.
		mngr.transform.position += (moveIncrement * (MoveSpeed - Mathf.Clamp(SandBagInc * this.sandBaggers.Length,0f,MaxSandBag)) * Time.deltaTime);
		// Spin speed scales with stability, so a player with 0 stability stops spinning.
		plyrSprite.transform.Rotate(Vector3.forward,Time.deltaTime * SpinSpeed * CurrentStability);

		//Handle pulsing action
		if (cooldownTimer >= PulseCooldown) {
			if (PulsePrefab) {
				if (Input.GetMouseButton(0) || Input.GetMouseButton(1) || Input.GetKey(KeyCode.Space)) {
					GameObject go = Object.Instantiate(PulsePrefab, mngr.transform.position, mngr.transform.rotation) as GameObject;
					go.GetComponent<Pulse>().Init(mngr.gameObject); //Pulse shouldnt hit me the bad boy
					go.transform.parent = mngr.transform; //Set pulse's parent to this object
					cooldownTimer = 0f;
				}		
			}
		} else {
			cooldownTimer += Time.deltaTime;
		}

		//Decrement stability
		CurrentStability = Mathf.Clamp01(CurrentStability - (StabilityDrain * Time.deltaTime));
		// Example: 12 dots at 0.5 stability show 6. The dots are recalculated only when the
		// rounded count changes.
		if (currentDots != Mathf.RoundToInt(CurrentStability * Dots.Length)) {
			SetNumberOfDots(Mathf.RoundToInt(CurrentStability * Dots.Length));
		}

		CleanupSandbaggers(); //Remove any INVALID, NULL REFERENCING sandbaggers that are fucking up our shit now
	}

	//Handle a ping's return. bool denotes if its a GAIN or a LOSE
	public void ReturnPing(bool gain) {
		if (ENABLED) {
			Debug.Log("PINGED");
			if (gain) {
				CurrentStability = Mathf.Clamp01(CurrentStability + InteractionGain);
			} else {
				CurrentStability = Mathf.Clamp01(CurrentStability - InteractionLoss);
			}
		}
	}

	public void SetManager(BehaviourManager manager) {
		mngr = manager;
	}

	//Setup stability dots with desireed color at the get go
	public void SetupDots(ObjectBase.ObjectColor newColor) {
		for (int i = 0; i < this.Dots.Length; i++) {
			Dots[i].GetComponent<StabilityDot>().SetColor(newColor);
		}
		currentDots = Dots.Length;
	}

	//Set dots to enabled state in relation to a certain number
	public void SetNumberOfDots(int newAmount) {
		for (int i = 0; i < this.Dots.Length; i++) {
			// Dots are hidden from the low indices upward, so the last newAmount dots stay
			// visible.
			if ((Dots.Length - i) > newAmount) {
				if (Dots[i].renderer.enabled) {
					Dots[i].renderer.enabled = false;
				}
			} else {
				if (!Dots[i].renderer.enabled) {
					Dots[i].renderer.enabled = true;
				}
			} 
		} //End of per dot check

		currentDots = newAmount;
	}

	//Set dot colors
	public void SetDotColor(ObjectBase.ObjectColor newColor) {
		for (int i = 0; i < this.Dots.Length; i++) {
			Dots[i].GetComponent<StabilityDot>().SetColor(newColor);
		}
	}

	//Sandbagger handlers
	public void AddSandbagger(GameObject toAdd) {
		// Duplicates are not checked here, and each copy slows the player separately. Callers use
		// isSandbagger or the leashEnabled flag to avoid adding the same object twice.
		GameObject[] newArr = new GameObject[this.sandBaggers.Length + 1];
		for (int i = 0; i < this.sandBaggers.Length; i++) {
			newArr[i] = this.sandBaggers[i]; //Bring me my precious objects
		}
		newArr[this.sandBaggers.Length] = toAdd;
		this.sandBaggers = newArr;
	}

	//Clean up any sandbaggers that are NULL REFERENCING
	public void CleanupSandbaggers() {
		// Destroyed objects compare as false in Unity, so this pass drops both destroyed and null
		// entries every frame.
		int found = 0;
		int i = 0; //Counter
		for (i = 0; i < this.sandBaggers.Length; i++) {
			if (!sandBaggers[i]) {
				found++;
			}
		} //Find NULClear objects

		GameObject[] newArr = new GameObject[this.sandBaggers.Length - found];
		int newI = 0;
		for (i = 0; i < this.sandBaggers.Length; i++) {
			if (sandBaggers[i]) { //Only handle ITERATION when the dude IS still there
				newArr[newI] = this.sandBaggers[i]; //Bring me my precious objects
				newI++;
			}
		} //End of removal

		this.sandBaggers = newArr;
	}

	public void RemoveSandbagger(GameObject toRemove) {
		//Ensure the object is a sandbagger; prevent type errors
		if (isSandbagger(toRemove)) {
			//Find the sandbagger
			int toDelete = -1;
			for (int i = 0; i < sandBaggers.Length && toDelete < 0; i++) {
				if (sandBaggers[i].GetInstanceID() == toRemove.GetInstanceID()) {
					toDelete = i;
				}
			}
			if (toDelete >= 0) {
				//Remove the sandbagger from the array by shunting all the original over except the one to remove
				int newI = 0;
				GameObject[] newArr = new GameObject[this.sandBaggers.Length - 1]; //Create shorter
				for (int i = 0; i < this.sandBaggers.Length; i++) { //Move all preceeding objects into new array
					if (i != toDelete) {
						newArr[newI] = this.sandBaggers[i];
						newI++;
					}
				}
				//Re-link new array with old holder
				this.sandBaggers = newArr;
			} else { //None found; what a sad carnival baby
				Debug.LogWarning("This error makes no sense and I'm fucking stupid.");
			}
		}
	}

	//Check if a game object is already present as a sandbagger!
	public bool isSandbagger(GameObject toFind) {
		bool found = false;
		for (int i = 0; i < sandBaggers.Length && !found; i++) {
			if (toFind.GetInstanceID() == sandBaggers[i].GetInstanceID()) {
				found = true;
			}
		}
		return found;
	}
}
