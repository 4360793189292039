/*
 * Lets a settings menu cycle through SupportedResolutions and toggle fullscreen. Each time it is
 * enabled it reads the stored settings, applies the stored fullscreen flag to the screen and the
 * CheckBox, and selects the entry matching the stored size. NextRes and PrevRes wrap around the
 * list, apply the new size with the current fullscreen flag and update the label, and GetCurrent
 * hands the selection to the save button.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ResSwitcherData
{
	public int ResX = 1280;
	public int ResY = 720;
}

public class ResolutionSwitcher : MonoBehaviour 
{
	public TextMesh ResDisp;
	public GameObject FullScreenToggle;

	public ResSwitcherData[] SupportedResolutions = new ResSwitcherData[0];
	
	int currentRes = 0;
	bool fullScreen = false;
	
	void OnEnable () 
	{
		//Read SettingsStorage and set it's data accordingly
		SettingsStorage Storage = GameObject.FindGameObjectWithTag("SettingsStorage").GetComponent<SettingsStorage>();
		
		ResSwitcherData storedRes = Storage.GetResolutionData();
		
		FullScreenToggle.GetComponent<CheckBox>().SetState(Storage.GetFullScreen());
		SetFullScreen(Storage.GetFullScreen());
		// If no entry matches the stored size, currentRes keeps its previous value, 0 on first
		// enable, and the label is not updated.
		bool foundRes = false;
		for(int i = 0; i < SupportedResolutions.Length && !foundRes; i++)
		{
			if(SupportedResolutions[i].ResX == storedRes.ResX && SupportedResolutions[i].ResY == storedRes.ResY)
			{
				foundRes = true;
				currentRes = i;
				if(ResDisp)
				{
					ResDisp.text = SupportedResolutions[currentRes].ResX.ToString() + " x " + SupportedResolutions[currentRes].ResY.ToString();
				}
			}
		}
	}
	
	public void NextRes()
	{
		currentRes++;
		// Wraps at the ends, e.g. with three entries index 2 goes to 0, and PrevRes takes 0 to 2.
		if(currentRes >= SupportedResolutions.Length)
		{
			currentRes = 0;
		}
		
		Screen.SetResolution(SupportedResolutions[currentRes].ResX, SupportedResolutions[currentRes].ResY, fullScreen);

        if (ResDisp)
        {
            ResDisp.text = SupportedResolutions[currentRes].ResX.ToString() + " x " + SupportedResolutions[currentRes].ResY.ToString();
        }
	}
	
	public void PrevRes()
	{
		currentRes--;
		if(currentRes < 0)
		{
			currentRes = SupportedResolutions.Length - 1;
		}
		
		Screen.SetResolution(SupportedResolutions[currentRes].ResX, SupportedResolutions[currentRes].ResY, fullScreen);

        if (ResDisp)
        {
            ResDisp.text = SupportedResolutions[currentRes].ResX.ToString() + " x " + SupportedResolutions[currentRes].ResY.ToString();
        }
	}
	
	public void SetFullScreen(bool fs)
	{
		// Writes Screen.fullScreen only when it differs, but always records the flag for later
		// SetResolution calls.
		if(Screen.fullScreen != fs)
		{
			Screen.fullScreen = fs;
		}
		fullScreen = fs;
	}
	
	public void ToggleFullscreen()
	{
		// Flips and applies the flag directly; the CheckBox is not updated here.
		fullScreen = !fullScreen;
		Screen.fullScreen = fullScreen;
	}
	
	public ResSwitcherData GetCurrent()
	{
		return SupportedResolutions[currentRes];
	}
}
