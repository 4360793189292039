using UnityEngine;

/// <summary>
/// Holds every index in AudioObjects whose name matches; dupe is true once at least one index is
/// recorded, so a name always matches itself.
/// </summary>
public class dupesInfo {
	public bool dupe;
	public string name = string.Empty;
	public int[] dupes = new int[0];

	public dupesInfo(){}

	/// <summary>
	/// Grows the array by one on every call, copying the old entries, so adding n indices costs O(n
	/// squared) copies.
	/// </summary>
	public void AddDupe(int newDupe) {
		int[] newDupes = new int[dupes.Length + 1];
		for (int i = 0; i < dupes.Length; i++) {
			newDupes[i] = dupes[i];
		} //Keep all dupes

		newDupes[dupes.Length] = newDupe; //Add new dupe
		dupes = newDupes; //Set as new dupes
	}
}

//Vitally important class that manages all fading of volume for an audio object.
//Used for both music fading and transition lowering.
public class AudioManager : MonoBehaviour {
	/// <summary>
	/// Fade state: fading is true while a fade runs, and fadingUp and fadingDown pick the
	/// direction. fadingDown starts true so the first Fade() call turns into a fade up.
	/// </summary>
	private float timer;
	private bool fading;
	private bool fadingUp;

	public float FadeTime = 1f; //Seconds it takes to fade
	public bool FadeOnStart = true;
	public bool CheckForDupesOnStart = true;
	private GameObject[] AudioObjects = new GameObject[0]; //Cached audio obects we're managing

	private float masterPerc = 1f; //Used when unfading up, resets volume to a master percentage (used in setting preferences)
	private bool fadingDown = true;

	// Use this for initialization
	void Start () {
		AudioObjects = GameObject.FindGameObjectsWithTag("AudioObj");
		if (CheckForDupesOnStart) {
			CheckForDupes();
		}
		// Drops every object to silence before the first fade so that a fade up starts from zero
		// instead of jumping from full volume.
		if (fadingDown && FadeOnStart) {
			for (int i = 0; i < AudioObjects.Length; i++) {
				AudioObjects[i].GetComponent<AudioObject>().SetVolToPerc(0f);
			}
		}

		//Override master volume percent by settings
		if (GameObject.FindGameObjectWithTag("SettingsStorage")) {
			// This must run before Fade() on start, because the fade scales its target by
			// masterPerc.
			masterPerc = GameObject.FindGameObjectWithTag("SettingsStorage").GetComponent<SettingsStorage>().GetVolPerc();
		}

		if (FadeOnStart) {
			Fade();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (fading) {
			timer += Time.deltaTime;
			// Counts how many objects have reached the end of the fade. The fade stops only when
			// every object is done, so one object that never reaches the limit keeps it running.
			int done = 0;

			for (int i = 0; i < AudioObjects.Length; i++) {
				AudioObject audioObj = AudioObjects[i].GetComponent<AudioObject>();
				if (fadingDown) {
					// Example: with FadeTime 2 and timer 0.5, the result is (1 - 0.25) *
					// masterPerc. The value becomes negative past FadeTime and SetVolToPerc clamps
					// it to 0.
					audioObj.SetVolToPerc((1f - (timer / FadeTime)) * masterPerc);
					if (audioObj.CurrentPerc() <= 0f) {
						done++;
					}
				} else if (fadingUp) {
					// Fading up is done once the volume reaches masterPerc, and goes no higher.
					audioObj.SetVolToPerc(Mathf.Clamp01(timer / FadeTime) * masterPerc);
					if (audioObj.CurrentPerc() >= masterPerc) {
						done++;
					}
				}
			}

			if (done >= AudioObjects.Length) {
				fading = false;
			}
		}
	}

	/// <summary>
	/// Ignored while a fade runs, because the fade would overwrite the value on the next frame.
	/// </summary>
	public void SetVolumePerc(float newPerc) {
		if (!fading) {
			masterPerc = newPerc;
			for (int i = 0; i < AudioObjects.Length; i++) {
				AudioObjects[i].GetComponent<AudioObject>().SetVolToPerc(masterPerc);
			}
		} else {
			Debug.LogWarning("Attempted to set master volume perc while fading down. Knock that shit off. It's weird. Prick.");
		}
	}

	 // Fade from one state to another
	public void FadeUp() {
		fading = true;
		fadingUp = true;
		fadingDown = false;
		this.timer = 0f;
	}

	public void FadeDown() {
		fading = true;
		fadingUp = false;
		fadingDown = true;
		this.timer = 0f;
	}

	/// <summary>
	/// Reverses the current direction; calling it twice in a row cancels out to the original
	/// direction.
	/// </summary>
	public void Fade() {
		fading = true; //Prime that shit, yo
		if (fadingDown) { //Were fading down, get the fuck up now
			fadingDown = false;
			fadingUp = true;
		} else { //Were not fading down, get the fuck down now
			fadingDown = true;
			fadingUp = false;
		}
		this.timer = 0f; //Reset timer
	}

	public float MasterPerc() {
		return this.masterPerc;
	}

	//Call on initialization
	public void CheckForDupes() {
		// Each duplicate group is collapsed into the oldest member, which is the one with the
		// largest LifeTime. The array is replaced as soon as a group is handled, so the indices
		// found later refer to the new array.
		for (int i = 0; i < AudioObjects.Length; i++) { //Check all objects
			dupesInfo tempInfo = GetDupeInfo(AudioObjects[i].gameObject.name); //Grab all objects with same name
			if (tempInfo.dupe) {
				for (int x = 0; x < tempInfo.dupes.Length; x++) { //Find longest living object
					// The keeper starts at the first object of this name, so if every duplicate has a
					// lifetime of 0 the first one is kept.
					float longest = 0;
					int keeper = tempInfo.dupes[0];
					for (int i2 = 0; i2 < tempInfo.dupes.Length; i2++) {
						if (AudioObjects[tempInfo.dupes[i2]].GetComponent<AudioObject>().LifeTime() > longest) {
							longest = AudioObjects[tempInfo.dupes[i2]].GetComponent<AudioObject>().LifeTime();
							keeper = tempInfo.dupes[i2];
						} //Longer life than current longest
					} //Loop through all dupes.

					//Construct new audio objects
					GameObject[] newObjs = new GameObject[AudioObjects.Length - (tempInfo.dupes.Length - 1)]; //Set proper amount of space
					int newI = 0;
					Debug.LogWarning("DUPE AUDIO OBJ FOUND: [" + tempInfo.name + "]");
					for (int i2 = 0; i2 < AudioObjects.Length; i2++) { //Move on new objects
						if ((tempInfo.name == AudioObjects[i2].name && i2 == keeper) || tempInfo.name != AudioObjects[i2].name) {
							Debug.Log ("  KEEPING: " + AudioObjects[i2].gameObject.name);
							newObjs[newI] = AudioObjects[i2];
							newI++;
						} else {
							Debug.Log("    Removing: " + AudioObjects[i2].gameObject.name);
							Destroy(AudioObjects[i2]);
						}
					}

					AudioObjects = newObjs; //Overwrite old array that contained duped objects
					// The outer x loop runs only once because the array it indexes was just
					// rebuilt.
					break;
				}
			}
		}
	}

	//Grab information about a speculated duped gameobject
	private dupesInfo GetDupeInfo(string name) {
		dupesInfo tempInfo = new dupesInfo();
		tempInfo.name = name;
		for (int i = 0; i < AudioObjects.Length; i++) {
			if (AudioObjects[i].gameObject.name == name) {
				if (!tempInfo.dupe) {
					tempInfo.dupe = true;
				}
				tempInfo.AddDupe(i);
			}
		}
		return tempInfo;
	}
}
