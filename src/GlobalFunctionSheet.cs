/*
 * Holds serializable integer and float ranges that pick a random value between Min and Max on
 * first read and cache it. GetValue returns the cached value until getNew is true, while
 * SetNewValue always rerolls it.
 */
using UnityEngine;

[System.Serializable]
public class IntRange
{
	public int Min = 0;
	public int Max = 10;

	private int current = 0;
	private bool set = false;

	public int GetValue(bool getNew = false)
	{
		if(!set || getNew)
		{
			SetNewValue();
		}
		
		return current;
	}

	public int SetNewValue()
	{
		if(!set)
			{ set = true; }
		
		// Unity's integer Random.Range excludes Max, so the defaults give 0 to 9; the float
		// version includes Max.
		return current = Random.Range(Min, Max);
	}
}

[System.Serializable]
public class FloatRange
{
	public float Min = 0;
	public float Max = 1.0f;
	
	private float current = 0;
	private bool set = false;
	
	public float GetValue(bool getNew = false)
	{
		if(!set || getNew)
		{
			SetNewValue();
		}
		
		return current;
	}
	
	public float SetNewValue()
	{
		if(!set)
		{ set = true; }
		
		return current = Random.Range(Min, Max);
	}
}
