/*
 * Shows or hides the pause visuals by renderer, and while paused lets QuitBtn start quitting: the
 * fader fades, the music drops from the level saved at pause to zero over the fade time, and then
 * QuitToScene loads.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour 
{
	public GameObject Fader;
	public GameObject[] AssetList = new GameObject[0];
	public KeyCode QuitBtn = KeyCode.Q;
	public string QuitToScene = "MainMenu";
	public GameObject MusicObj;

	float origVol = 1.0f;

	bool PAUSED = false;
	
	void Awake()
	{
		// Applies the unpaused start state so this menu and AssetList begin hidden.
		SetIsPaused(PAUSED);
	}
	
	float timer = 0;
	float sceneSwapIn = 0;
	bool quitting = false;
	
	void Update () 
	{
		if(PAUSED && !quitting)
		{
			if(Input.GetKeyUp(QuitBtn) == true)
			{
				quitting = true;
				if(Fader)
				{
					Fader.GetComponent<ScreenFader>().Fade();
					// Without a Fader sceneSwapIn stays 0, so the next frame loads the scene at
					// once.
					sceneSwapIn = Fader.GetComponent<ScreenFader>().FadeTime;
				}
			}
		}
		
		if(quitting)
		{
			timer += Time.deltaTime;
            MusicObj.GetComponent<AudioObject>().SetVolToPerc((1.0f - (timer/sceneSwapIn)) * origVol);
			if(timer >= sceneSwapIn)
			{
				Application.LoadLevel(QuitToScene);
			}
			
		}
	}
	
	public void SetIsPaused(bool newState)
	{
		PAUSED = newState;
		
		for(int i = 0; i < AssetList.Length; i++)
		{
			AssetList[i].renderer.enabled = PAUSED;
		}
		renderer.enabled = PAUSED;

		if(PAUSED)
		{
            // Captured on each pause so the quit fade starts from the music level at that moment.
            origVol = MusicObj.GetComponent<AudioObject>().CurrentPerc();
		}
	}
	
	public void TogglePaused()
	{
		SetIsPaused(!PAUSED);
	}
	
	public bool isPaused()
	{
		return PAUSED;
	}
}
