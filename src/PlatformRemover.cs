using UnityEngine;

/// <summary>
/// Deactivates its object on builds for any platform whose flag is cleared. In the editor the
/// object always stays active.
/// </summary>
public class PlatformRemover : MonoBehaviour 
{
	public bool Standalone = true;
	public bool Web = true;
	public bool Mobile = true;
	bool shouldBeInactive = false;
	
	
	
	// Use this for initialization
	void Start () 
	{
		//This should FIRST Check if were even doing a build -
		//Happens at the beginning so that our other code doesn't screw anything up if we're just messing in the editor
		if(!Application.isEditor)
		{
			//Then contenue on to check for removal rules
			//Remove what to remove
			if(!Standalone)
			{
				if(Application.platform == RuntimePlatform.LinuxPlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer)
				{
					shouldBeInactive = true;
				}
			}
			if(!Web)
			{
				if(Application.isWebPlayer == true)
				{
					shouldBeInactive = true;
				}
			}
			if(!Mobile)
			{
				if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
				{
					shouldBeInactive = true;
				}
			}
		}
		
		// Runs even in the editor, where shouldBeInactive stays false, so the object is always
		// enabled there.
		gameObject.SetActive(!shouldBeInactive);
	}
	
	void Update () {
		//If we are still active and should be -
		//Because platform code lacks an onEnable function
		if((shouldBeInactive == true) && (gameObject.activeSelf == true))
		{
			gameObject.SetActive(false);
		}
	}
}
