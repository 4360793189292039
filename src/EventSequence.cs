/*
 * Runs a list of timed messages: each messageEvent adds up frame time and, once past TimeStamp,
 * sends Message by SendMessage to every Target, then never fires again. EventSequence feeds frame
 * time to all events only while active, and with AllowSkip any key press fires every remaining
 * event at once.
 */
using UnityEngine;

[System.Serializable]
public class messageEvent
{
    public float TimeStamp = 0;
    public string Message = "Function Name";
    private bool fired = false;
    private float timer = 0;

    public GameObject[] Targets = new GameObject[0];

    public void Update(float dTime = 0)
    {
        if(!fired)
        {
            // All events get the same frame times from the same start, so TimeStamp is seconds
            // since the sequence became active, e.g. 2.5 fires two and a half seconds in.
            timer += dTime;

            if(timer >= TimeStamp)
            {
                FireEvent();
            }
        }
    }

    public void FireEvent()
    {
        Debug.Log("Fireing Event: '" + Message + "'");
        for(int i = 0; i < Targets.Length; i++)
        {
            Debug.Log("    - " + Targets[i].name);
            Targets[i].SendMessage(Message);
        }

        fired = true;
    }

    public bool HasFired()
    {
        return fired;
    }
}

public class EventSequence : MonoBehaviour 
{
	public messageEvent[] Events = new messageEvent[0];
    public bool AllowSkip = true;
	public bool StartEnabled = true;
	
	bool active = false;
	
	void Start()
	{
		active = StartEnabled;
	}
	
	void Update () 
	{
		if(active)
		{
			// A skip fires that frame every event that has not fired yet.
			if(AllowSkip && Input.anyKeyDown)
			{
				Debug.LogWarning("EVENT SEQUENCE SKIP FIRED.");
				for(int i = 0; enabled && i < Events.Length; i++)
				{
					if(!Events[i].HasFired())
					{
						Events[i].FireEvent();
					}
				}
			}
			
			for(int i = 0; i < Events.Length; i++)
			{
				Events[i].Update(Time.deltaTime);
			}
		}
	}
	
	public void SetEnabled(bool newState = true)
	{
		active = true;
	}
}
