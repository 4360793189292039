/*
 * Fades the AudioObject on this GameObject from silence up to the stored settings volume over
 * FadeTime; FadeDown restarts the timer so it fades back out.
 */
using UnityEngine;

public class CreditsMusic : MonoBehaviour 
{
	public float FadeTime = 1.00f;
	float volScale = 1.0f;
	
	float timer = 0;
	AudioObject Aobj;
	bool fadingDown = false;
	
	void Start () 
	{
		Aobj = gameObject.GetComponent<AudioObject>();
		// The stored volume fraction scales both fades, e.g. 0.5 makes the fade-in peak at half
		// volume.
		volScale = GameObject.FindGameObjectWithTag("SettingsStorage").GetComponent<SettingsStorage>().GetVolPerc();
	}
	
	void Update () 
	{
		if(timer < FadeTime)
		{
			timer = Mathf.Clamp(timer + Time.deltaTime, 0, FadeTime);
			if(fadingDown)
			{
				Aobj.SetVolToPerc((1.0f - (timer/FadeTime)) * volScale);
			}
			else
			{
				Aobj.SetVolToPerc((timer/FadeTime) * volScale);
			}
		}
	}

	public void FadeDown()
	{
		fadingDown = true;
		timer = 0;
	}
}
