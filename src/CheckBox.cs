/*
 * Holds an on/off state and shows it by switching CheckObj's renderer; Start applies DefaultState
 * so the mark matches from the first frame.
 */
using UnityEngine;

public class CheckBox : MonoBehaviour 
{
	public bool DefaultState = false;
	public GameObject CheckObj;
	bool currentState = false;
	
	void Start()
	{
		SetState(DefaultState);
	}
	
	public void SetState(bool newState)
	{
		currentState = newState;
		if(CheckObj)
		{
			CheckObj.renderer.enabled = currentState;
		}
	}
	
	public bool GetState()
	{
		return currentState;
	}

    public void ToggleState()
    {
        SetState(!currentState);
    }
}
