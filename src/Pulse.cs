/*
 * Grows an object from zero scale to ExpandedSize over ExpansionTime, then spawns PopFX if set and
 * destroys itself. Each object whose 2D trigger it touches while growing gets a single PingObj
 * message carrying Sender, tracked by instance ID in PingList.
 */
using UnityEngine;

public class Pulse : MonoBehaviour 
{
	public float ExpandedSize = 4.0f;
	public float ExpansionTime = 1.0f;
	public GameObject Sender;
	public GameObject PopFX;
	public int[] PingList = new int[0];
	float timer = 0;
	
	
	public void Init(GameObject sender)
	{
		Sender = sender;
		transform.localScale = Vector3.zero;
	}
	
	void Update () 
	{
		timer += Time.deltaTime;
		
		// Scale grows linearly, e.g. halfway through ExpansionTime with ExpandedSize 4 it is 2.
		transform.localScale = Vector3.one * (timer/ExpansionTime) * ExpandedSize;
		
		if(timer >= ExpansionTime)
		{
			Kill();
		}
	}
	
	public void Kill()
	{
		if(PopFX)
		{
			Instantiate(PopFX, transform.position, transform.rotation);
		}
		Destroy(gameObject);
	}
	
	void OnTriggerEnter2D(Collider2D col)
	{
		if(!HasAlreadyBeenPinged(col.gameObject.GetInstanceID()))
		{
			AddToPingList(col.gameObject.GetInstanceID());
			col.gameObject.SendMessage("PingObj", Sender, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void AddToPingList(int toAdd)
	{
		// Grows the array by one and copies it, so each new ID costs a copy of the whole list.
		int[] temp = new int[PingList.Length + 1];
		for(int i = 0; i < PingList.Length; i++)
		{
			temp[i] = PingList[i];
		}
		temp[PingList.Length] = toAdd;
		
		PingList = temp;
	}
	
	public bool HasAlreadyBeenPinged(int toCheck)
	{
		bool success = false;
		
		for(int i = 0; i < PingList.Length && !success; i++)
		{
			if(PingList[i] == toCheck)
			{
				success = true;
			}
		}
		
		return success;
	}
}
