/*
 * Every JitterFreq seconds moves the object to its start position plus a random offset, each axis
 * scaled by JitterMask, and on the frames between snaps it back, so each offset shows for one
 * frame.
 */
using UnityEngine;

public class PositionJitter : MonoBehaviour 
{
	public FloatRange Intensity = new FloatRange();
	public Vector3 JitterMask = new Vector3(1, 1, 0);
	public float JitterFreq = .125f;
	
	Vector3 origPos = Vector3.zero;
	float timer = 0;
	
	bool offset = false;
	
	void Start () 
	{
		origPos = transform.position;
	}
	
	void Update () 
	{
		timer += Time.deltaTime;
		if(timer >= JitterFreq)
		{
			Jitter();
			timer = 0;
		}
		else if(offset)
		{
			transform.position = origPos;
		}
	}
	
	public void Jitter()
	{
		// SetNewValue is called twice per axis, once for each bound of the range.
		Vector3 tempOffset = new Vector3(Random.Range(-Intensity.SetNewValue(), Intensity.SetNewValue()), Random.Range(-Intensity.SetNewValue(), Intensity.SetNewValue()), Random.Range(-Intensity.SetNewValue(), Intensity.SetNewValue()));
		// A mask of (1,1,0) keeps the jitter in the XY plane; 0.5 would halve that axis's offset.
		tempOffset.x = tempOffset.x * JitterMask.x;
		tempOffset.y = tempOffset.y * JitterMask.y;
		tempOffset.z = tempOffset.z * JitterMask.z;
		transform.position = origPos + tempOffset;
		offset = true;
	}
}
