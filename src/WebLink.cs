/*
 * Opens Link with Application.OpenURL on a press if MouseDown is set and on release if MouseUp is
 * set; by default only a release opens it.
 */
using UnityEngine;

public class WebLink : MonoBehaviour
{
	public bool MouseDown = false;
	public string Link = string.Empty;
	public bool MouseUp = true;

	private void OnMouseDown2D()
	{
		if(MouseDown)
		{
			Application.OpenURL(Link);
		}
	}

	private void OnMouseDown()
	{
		if(MouseDown)
		{
			Application.OpenURL(Link);
		}
	}

	private void OnMouseUp2D()
	{
		if(MouseUp)
		{
			Application.OpenURL(Link);
		}
	}

	private void OnMouseUp()
	{
		if(MouseUp)
		{
			Application.OpenURL(Link);
		}
	}
}
