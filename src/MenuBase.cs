/*
 * Shows or hides a menu by switching its GameObject, every descendant, and each ExtraElements
 * object with its descendants, while isActive records the last request for MenuManger to read.
 */
using UnityEngine;

public class MenuBase : MonoBehaviour 
{
	public string MenuName = "New Menu";
	public GameObject[] ExtraElements = new GameObject[0];
	
	bool isActive = true;
	
	public void ActivateMenu()
	{
		isActive = true;
		SetActiveRecursive(gameObject, true);
		for(int i = 0; i < ExtraElements.Length; i++)
		{
			SetActiveRecursive(ExtraElements[i], true);
		}
	}
	
	public void HideMenu()
	{
		isActive = false;
		SetActiveRecursive(gameObject, false);
		for(int i = 0; i < ExtraElements.Length; i++)
		{
			SetActiveRecursive(ExtraElements[i], false);
		}
	}
	
	void SetActiveRecursive(GameObject toSet, bool active)
	{
		// Children are switched depth first, before their parent.
		for(int i = 0; i < toSet.transform.childCount; i++)
		{
			SetActiveRecursive(toSet.transform.GetChild(i).gameObject, active);
		}
		toSet.SetActive(active);
	}
	
	public bool IsActive()
	{
		return isActive;
	}
}
