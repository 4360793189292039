/*
 * Runs the intro: the music ramps up over MusicFadeTime while the screen fader's first fade plays,
 * the screen then holds for HoldTime, fades again, and when that fade ends the MainMenu scene
 * loads.
 */
using UnityEngine;

public class IntroSequence : MonoBehaviour 
{
	public GameObject FadeScreen;
	public GameObject MusicObj;
	
	public float HoldTime = 1.0f;
	public float MusicFadeTime = 1.0f;
	
	float timer = 0;
	bool fadingUp = true;
	bool fadingDown = false;
	
	float volPerc = 1.0f;
	
	float musicTimer = 0;
	
	ScreenFader fader;
	
	void Start () 
	{
		fader = FadeScreen.GetComponent<ScreenFader>();
		volPerc = GameObject.FindGameObjectWithTag("SettingsStorage").GetComponent<SettingsStorage>().GetVolPerc();
	}
	
	void Update () 
	{
		musicTimer = Mathf.Clamp(musicTimer + Time.deltaTime, 0, MusicFadeTime);
		MusicObj.GetComponent<AudioObject>().SetVolToPerc(volPerc * (musicTimer / MusicFadeTime));
		timer += Time.deltaTime;
		// The timer is reset at each stage change so every stage measures its own time, e.g.
		// FadeTime 1 and HoldTime 2 load the menu about 4 seconds in.
		if(fadingUp && timer >= fader.FadeTime)
		{
			fadingUp = false;
			timer = 0;
		}
		else if(fadingDown && timer >= fader.FadeTime)
		{
			Application.LoadLevel("MainMenu");
		}
		else if(!(fadingUp) && !(fadingDown) && timer >= HoldTime)
		{
			fadingDown = true;
			fader.Fade();
			timer = 0;
		}
	}
}
