/*
 * Drives one audio source: volume is set as a clamped fraction of the volume it started with,
 * pitch is rolled from a range, and a lifetime counter grows every frame.
 */
using UnityEngine;

/*
Class used to manipulate a given audio object. Should be attatched to anything with an AudioObj tag.
*/
[System.Serializable]
public class AudioObjectTags {
	public bool Music;
	public bool BackGround;
	public bool SFX;
}

public class AudioObject : MonoBehaviour {
	private float lifetime;

	public AudioObjectTags Tags = new AudioObjectTags();
	public FloatRange VolMod = new FloatRange();
	public FloatRange PitchMod = new FloatRange();

	private float currentPerc = 1f;
	private float baseVol = 1f;
	private float basePitch = 1f;

	void Start() {
		baseVol = audio.volume;
		// Dividing by baseVol makes the final volume equal the rolled value: baseVol 0.5, roll 0.4
		// gives perc 0.8 and volume 0.4.
		SetVolToPerc(VolMod.SetNewValue() / baseVol);

		basePitch = audio.pitch;
		ReRollPitch();
	}

	void Update() {
		lifetime += Time.deltaTime;
	}

	public void SetVolToPerc(float perc) {
		// Percentages outside 0..1 are clamped, so the volume never exceeds baseVol.
		currentPerc = Mathf.Clamp01(perc);
		audio.volume = (baseVol * currentPerc);
	}

	public void ReRollPitch() {
		audio.pitch = PitchMod.SetNewValue();
	}

	//Getters
	public float OriginalVolume() {
		return baseVol;
	}

	public float CurrentPerc() {
		return currentPerc;
	}

	public float LifeTime() {
		return lifetime;
	}
}
