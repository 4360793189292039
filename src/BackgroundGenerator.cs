using UnityEngine;

/*
Simple class used to generate background objects and manage them.
Spawns in objects off-camera. Just an asset that we can use to make that part of the map look 
semi-convincing. But the objects have to be procedurally generated, so we can just put in some 
procedural art (circles, and shit) and a crap load of references to those.
Thus, this script will be home to that shit.
*/
public class BackgroundGenerator : MonoBehaviour {
	private Transform PlayerTrans; //Used to reference spawn locations for background objects
	private bool initSpawning; //Used when init-spawning visible background objects

	public GameObject[] PrefabLibrary = new GameObject[0]; //Set of prefabs we can pull from
	public int MaxElements = 5; //Total amount of spawned elements on an active basis
	public FloatRange ScaleRange = new FloatRange();
	public FloatRange DepthRange = new FloatRange();
	public Vector2 SpawnBorder = new Vector2(30,25); //X/Y distance from player that will be the max possble spawn border
	public float SpawnBorderThickness = 20f;
	public IntRange InitSpawnNum = new IntRange(); //How many objects we want to have spawned in on-scene at game start

	/// <summary>
	/// Every element here is a child of this object and is registered via SetManager, because
	/// RemoveElement finds entries by instance ID.
	/// </summary>
	public GameObject[] SPAWNED_ELEMENTS = new GameObject[0]; //Instantiated gameobjects we've spawned into the world for background use!

	void Start () {
		if (GameObject.FindGameObjectWithTag("Player")) {
			PlayerTrans = GameObject.FindGameObjectWithTag("Player").transform; //Cache player trans.
		}
		InitSpawn(); //Pop those fuckers open at init
	}
	
	// Update is called once per frame
	void Update () {
		// Adds at most one element per frame until MaxElements is reached. Elements from InitSpawn
		// count toward this limit.
		if (SPAWNED_ELEMENTS.Length < MaxElements) {
			SpawnNewElement();
		}
	}

	//Used early on to spawn in objects for visible display at initial game start
	public void InitSpawn() {
		int spawnNum = InitSpawnNum.SetNewValue();
		SPAWNED_ELEMENTS = new GameObject[spawnNum];
		// This flag makes GetPossibleSpawnLoc scatter spawns around the world origin instead of
		// the off-screen band around the player. It must be cleared afterwards.
		initSpawning = true;
		for (int i = 0; i < spawnNum; i++) {
			Vector3 spawnLoc = GetPossibleSpawnLoc();
			SPAWNED_ELEMENTS[i] = Instantiate(PrefabLibrary[UnityEngine.Random.Range(0,PrefabLibrary.Length)],spawnLoc,
				Quaternion.Euler(new Vector3(0f,0f,UnityEngine.Random.Range(0f,360f)))) as GameObject;
			SPAWNED_ELEMENTS[i].transform.localScale = Vector3.one * ScaleRange.SetNewValue();
			SPAWNED_ELEMENTS[i].GetComponent<BackgroundElement>().SetManager(this);
			SPAWNED_ELEMENTS[i].transform.parent = this.transform; //Set parent to this transform
		}
		initSpawning = false;
	}

	//Used to spawn in new ones (after being destroyed)
	public void SpawnNewElement() {
		//Create the new fucker before shunting it into the array
		Vector3 spawnLoc = GetPossibleSpawnLoc();

		GameObject temp = Instantiate(PrefabLibrary[UnityEngine.Random.Range(0,PrefabLibrary.Length)],spawnLoc,
				Quaternion.Euler(new Vector3(0f,0f,UnityEngine.Random.Range(0f,360f)))) as GameObject;
		temp.transform.localScale = Vector3.one * ScaleRange.SetNewValue();

		//Shunt new element into existing array
		GameObject[] tempArr = new GameObject[SPAWNED_ELEMENTS.Length + 1];
		for (int i = 0; i < SPAWNED_ELEMENTS.Length; i++) {
			tempArr[i] = SPAWNED_ELEMENTS[i];
		}
		tempArr[SPAWNED_ELEMENTS.Length] = temp;
		temp.transform.parent = this.transform; //Set temp objects parent to the background generator it's spawning under
		temp.GetComponent<BackgroundElement>().SetManager(this);
		SPAWNED_ELEMENTS = tempArr;
	}

	//Destroy a BackgroundElement no longer within screen bounds.
	public bool RemoveElement(GameObject toRemove) {
		bool removed = false;
		int location = -1;

		//Attempt to find compare by instanceID the GameObject in that array
		//IE: Some stupid ass tried to remove from me, when they dont actually exist in my array
		bool found = false;
		// The search stops at the first match. A null entry or a null toRemove makes GetInstanceID
		// throw after the warning is logged.
		for (int i = 0; i < SPAWNED_ELEMENTS.Length && !found; i++) {
			if (!SPAWNED_ELEMENTS[i]) {
				Debug.LogWarning("FUCK");
			}
			if (!toRemove) {
				Debug.LogWarning("I HATE YOU");
			}
			if (SPAWNED_ELEMENTS[i].GetInstanceID() == toRemove.GetInstanceID()) {
				found = true;
				location = i; //Replace at this dumb ass location yo
			}
		}

		if (found) {
			// The array is rebuilt one slot shorter. The GameObject is destroyed only after it
			// leaves the list, so the list never holds a destroyed entry.
			GameObject[] temp = new GameObject[SPAWNED_ELEMENTS.Length - 1];
			int newI = 0;
			for (int i = 0; i < SPAWNED_ELEMENTS.Length; i++) { 
				if (i != location) { //If it's not the bad guy, keep that foo!!1
					temp[newI] = SPAWNED_ELEMENTS[i];
					newI++;
				}
			}

			SPAWNED_ELEMENTS = temp; //Update list of good dudes!
			removed = true; //We removed a dude; set that shit!
			Destroy(toRemove);
		} else {
			Debug.LogWarning("Attempted to remove GameObject " + toRemove.name + " but it was not found within the spawned objects... thats not allowed. Stop it.");
		}

		return removed;
	} //End of RemoveElement

	//Grab a new spawning location for an element based on a preset max desired range
	public Vector3 GetPossibleSpawnLoc() {
		Vector3 newSpawn = Vector3.zero;

		//Figure out where the fuck we're spawning things at!
		int decider = UnityEngine.Random.Range(0,4);
		float RandX = UnityEngine.Random.Range (0f, 1f);
		float RandY = UnityEngine.Random.Range (0f, 1f);
		//See if we have to go negative on our spawn area as well!
		if (!PlayerTrans && !initSpawning) {
			Debug.LogWarning("No player object found for spawning location reference. Defaulting to world origin...");
		}
		
		if (!initSpawning && PlayerTrans) {
			//Handle upper/lower
			if (decider == 0 || decider == 2) {
				// Example: with a SpawnBorder y of 25 and a thickness of 20, y lies in 25..45
				// above the player, and x lies in -30..30.
				newSpawn.y = SpawnBorder.y + (UnityEngine.Random.Range(0f, SpawnBorderThickness));
				newSpawn.x = (SpawnBorder.x * (RandX * 2f - 1f)); //Set X to a random value within the limitss
				
			} //Handle left/right
			else if (decider == 1 || decider == 3) {
				newSpawn.y = SpawnBorder.y * (RandY * 2f - 1f);
				newSpawn.x = SpawnBorder.x + (UnityEngine.Random.Range(0f, SpawnBorderThickness));
			}
			if (decider == 2 || decider == 3) {
				// This multiplies z as well, but z is set straight after, so depth is never
				// negated.
				newSpawn *= -1f;
			}
			newSpawn.z = DepthRange.SetNewValue();
			// The offset is relative to the player. With no player and no init spawn, the spawn
			// stays at the world origin.
			newSpawn += PlayerTrans.position;
		}

		//We need to initialize spawn a set of objects. No player exists yet, so randomly throw the objects in the world
		else if (initSpawning) {
			newSpawn.x = UnityEngine.Random.Range(-this.SpawnBorder.x, this.SpawnBorder.x);
			newSpawn.y = UnityEngine.Random.Range(-this.SpawnBorder.y, this.SpawnBorder.y);
			newSpawn.z = DepthRange.SetNewValue();
		}
		return newSpawn;
	}
}
