/*
 * Fades the _MainColor of this object's material between FadeFrom and FadeTo over FadeTime. Each
 * Fade call reverses direction and starts blending; with FadeDown it starts at FadeFrom and the
 * first fade goes to FadeTo, otherwise it starts at FadeTo and goes toward FadeFrom.
 */
using UnityEngine;

public class ScreenFader : MonoBehaviour 
{
	public float FadeTime = 1.0f;
	public Color FadeFrom = Color.black;
	public Color FadeTo = new Color(0, 0, 0, 0);
	public bool FadeOnStart = true;
	public bool FadeDown = true;
	public bool UseSharedMat = true;
	
	Material targetMat;
	
	Color currentColor = new Color(0, 0, 0, 255);
	
	float timer = 0;
	bool FADING = false;
	bool fadeUp = true;
	
	void Start () 
	{
		if(UseSharedMat == true)
		{
			// The shared material changes every renderer that uses it; renderer.material gives
			// this object its own instance.
			targetMat = renderer.sharedMaterial;
		}
		else
		{
			targetMat = renderer.material;
		}
		
		if(FadeDown == true)
		{
			currentColor = FadeFrom;
		}
		else
		{
			currentColor = FadeTo;
			fadeUp = false;
		}
		
		if(FadeOnStart == true)
		{
			Fade();
		}
		
		targetMat.SetColor("_MainColor", currentColor);
	}
	
	void Update () 
	{
		if(FADING == true)
		{
			timer += Time.deltaTime;
			
			float timePerc = Mathf.Clamp01(timer / FadeTime);
			
			if(fadeUp == false)
			{
				currentColor = FadeFrom * (1 - timePerc) + FadeTo * (timePerc);
			}
			else
			{
				currentColor = FadeTo * (1 - timePerc) + FadeFrom * (timePerc);
			}
			
			targetMat.SetColor("_MainColor", currentColor);
			
			// Fade does not reset timer, so calling it mid-fade continues from the elapsed
			// fraction in the new direction.
			if(timer >= FadeTime)
			{
				FADING = false;
				timer = 0;
			}
		}
	}
	
	public void Fade()
	{
		fadeUp = !fadeUp;
		FADING = true;
	}
}
