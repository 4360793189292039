/*
 * On mouse press copies the audio manager's master volume, the switcher's selected resolution or
 * else the monitor's current one, and the live fullscreen state into SettingsStorage, then writes
 * it to PlayerPrefs.
 */
using UnityEngine;

public class SettingsSaveButton : MonoBehaviour {
	public GameObject ResSwapperObj;
	
	void OnMouseDown()
	{
		SettingsStorage Storage = GameObject.FindGameObjectWithTag("SettingsStorage").GetComponent<SettingsStorage>();
		
		Storage.SetVolPerc(GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>().MasterPerc());
		
		if(ResSwapperObj)
		{
			ResSwitcherData cRes = ResSwapperObj.GetComponent<ResolutionSwitcher>().GetCurrent();
			Storage.SetResolutionData(cRes.ResX, cRes.ResY, Screen.fullScreen);
		}
		else
		{
			Storage.SetResolutionData(Screen.currentResolution.width, Screen.currentResolution.height, Screen.fullScreen);
		}
		
		Storage.SAVE_SETTINGS();
	}
}
