/*
 * Holds the settings in SETTINGS, survives scene loads when DontDestroy is set, and fills them in
 * Awake from PlayerPrefs or screen defaults. Setters change memory only; SAVE_SETTINGS writes them
 * and sets the SettingsWritten flag that later Awake calls check.
 */
using UnityEngine;

public class SettingsStorage : MonoBehaviour
{
	public bool DontDestroy = true;
	public bool InitFromPlayerPrefs = true;
	public SettingsData SETTINGS = new SettingsData();

	private ResSwitcherData resStor = new ResSwitcherData();
	private float volPerc = 1.0f;

	private void Awake()
	{
		if(DontDestroy)
		{
			DontDestroyOnLoad(gameObject);
		}

		if(InitFromPlayerPrefs)
		{
			// The flag is stored as bool text, so the "true" from SAVE_SETTINGS parses back, and a
			// missing key defaults to "false".
			if(bool.Parse(PlayerPrefs.GetString("SettingsWritten", "false")))
			{
				SETTINGS.ResData.ResX = PlayerPrefs.GetInt("ResX");
				SETTINGS.ResData.ResY = PlayerPrefs.GetInt("ResY");

				SETTINGS.FullScreen = bool.Parse(PlayerPrefs.GetString("FullScreen"));
				SETTINGS.VolumePerc = PlayerPrefs.GetFloat("Volume");
			}
			else
			{
				// Before any save: the monitor's current resolution, windowed, full volume.
				SETTINGS.ResData.ResX = Screen.currentResolution.width;
				SETTINGS.ResData.ResY = Screen.currentResolution.height;

				SETTINGS.FullScreen = false;
				SETTINGS.VolumePerc = 1.0f;
			}
		}
	}

	public void SetResolutionData(int x, int y, bool fullscreen = false)
	{
		SETTINGS.ResData.ResX = x;
		SETTINGS.ResData.ResY = y;
		SETTINGS.FullScreen = fullscreen;
	}

	/// <summary>
	/// Returns the stored object itself, so changes a caller makes to it change SETTINGS.
	/// </summary>
	public ResSwitcherData GetResolutionData()
	{
		return SETTINGS.ResData;
	}

	public void SetVolPerc(float newVolPerc)
	{
		SETTINGS.VolumePerc = newVolPerc;
	}

	public float GetVolPerc()
	{
		return SETTINGS.VolumePerc;
	}

	public bool GetFullScreen()
	{
		return SETTINGS.FullScreen;
	}

	public void SAVE_SETTINGS()
	{
		PlayerPrefs.SetInt("ResX", SETTINGS.ResData.ResX);
		PlayerPrefs.SetInt("ResY", SETTINGS.ResData.ResY);

		PlayerPrefs.SetString("FullScreen",SETTINGS.FullScreen.ToString());
		PlayerPrefs.SetFloat("Volume", SETTINGS.VolumePerc);

		PlayerPrefs.SetString("SettingsWritten","true");

		Debug.Log("PREFS SAVED");
	}
}
