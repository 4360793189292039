/*
 * Shows a prompt made of its child objects until the player responds, then fades their shared
 * materials to HideColor and deactivates itself. After MinShowTime it tests Keys and MouseButtons,
 * combined according to MouseORKeys, and a MaxShowTime above zero forces the fade when reached.
 */
using UnityEngine;

public class TutorialPrompt : MonoBehaviour 
{
	public float MinShowTime = 2;
	public float MaxShowTime = -1;
	public bool MouseORKeys = true;
	public bool TriggerIfAllKeys = true;
	public KeyCode[] Keys = new KeyCode[0];
	public bool TriggerIfAllButtons = true;
	public int[] MouseButtons = new int[0];
	public float FadeSpeed = 3;
	public Color ShowColor = Color.white;
	public Color HideColor = Color.white;
	
	Color currentVisColor = Color.white;
	GameObject[] visuals;
	
	bool TRIPPED = false;
	float timer = 0;
	
	// Use this for initialization
	void Start () 
	{
		currentVisColor = ShowColor;
		visuals = new GameObject[transform.childCount];
		for(int i = 0; i < transform.childCount; i++)
		{
			visuals[i] = transform.GetChild(i).gameObject;
			// Setting the shared material colour changes every renderer using that material, not
			// just these children.
			visuals[i].renderer.sharedMaterial.color = ShowColor;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!TRIPPED)
		{
			timer += Time.deltaTime;
		
			// MaxShowTime at or below zero turns the timeout off.
			if(MaxShowTime > 0 && timer >= MaxShowTime)
			{
				Tripped();
			}
			else if(timer >= MinShowTime)
			{
				// With TriggerIfAllKeys every listed key must be held, otherwise any held key
				// counts; an empty Keys list never counts, and the mouse loop below follows the
				// same rule.
				bool AllKeysDown = false;
				bool quit = false;
				for(int i = 0; i < Keys.Length && !quit; i++)
				{
					if(Input.GetKey(Keys[i]) == true)
					{
						AllKeysDown = true;
					}
					else if(TriggerIfAllKeys == true)
					{
						AllKeysDown = false;
						quit = true;
					}
				}
				
				if(AllKeysDown == true && MouseORKeys == true)
				{
					Tripped();
				}
				else
				{
					bool AnyButtonDown = false;
					quit = false;
					for(int i = 0; i < MouseButtons.Length && !quit; i++)
					{
						if(Input.GetMouseButton(MouseButtons[i]) == true)
						{
							AnyButtonDown = true;
						}
						else if(TriggerIfAllButtons == true)
						{
							AnyButtonDown = false;
							quit = true;
						}
					}
					if(AnyButtonDown == true && MouseORKeys == true)
					{
						Tripped();
					}
					else if(MouseORKeys == false)
					{
						if(AnyButtonDown == true)
						{
							if(AllKeysDown == true)
							{
								Tripped();
							}
						}
					}
				}
			}
			
		}
		else
		{
			// Moves the colour as a four-part vector at FadeSpeed per second, e.g. FadeSpeed 3
			// covers an alpha change of 1 in about a third of a second.
			currentVisColor = Vector4.MoveTowards(currentVisColor, HideColor, Time.deltaTime * FadeSpeed);
			if(currentVisColor != HideColor)
			{
				for(int i = 0; i < visuals.Length; i++)
				{
					visuals[i].renderer.sharedMaterial.color = currentVisColor;
				}
			}
			else
			{
				// Resets the tripped state and the show colour so the prompt starts over if it is
				// reactivated, as Start does not run again.
				TRIPPED = false;
				currentVisColor = ShowColor;
				for(int i = 0; i < visuals.Length; i++)
				{
					visuals[i].renderer.sharedMaterial.color = ShowColor;
				}
				gameObject.SetActive(false);
			}
		}
	}
	
	public void Tripped()
	{
		// The timer is idle while TRIPPED and counts from zero again if the prompt is re-enabled.
		timer = 0;
		TRIPPED = true;
	}
}
