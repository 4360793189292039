/*
 * Quits the application on mouse release over the object; OnUp is never changed from true, so the
 * press handlers do nothing.
 */
using UnityEngine;

public class QuitButton : MonoBehaviour 
{
	bool OnUp = true;
	
	void OnMouseDown2D()
	{
		if(!OnUp)
		{
			Application.Quit();
		}
	}
	
	void OnMouseDown()
	{
		if(!OnUp)
		{
			Application.Quit();
		}
	}
	
	void OnMouseUp2D()
	{
		if(OnUp)
		{
			Application.Quit();
		}
	}
	
	void OnMouseUp()
	{
		if(OnUp)
		{
			Application.Quit();
		}
	}
}
