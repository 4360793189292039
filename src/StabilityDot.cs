/*
 * Maps an ObjectBase colour to a material: SetColor records the colour and assigns the material of
 * the first MaterialChoices entry with that ColorRecord, leaving the material unchanged when none
 * matches.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MaterialListItem
{
    public ObjectBase.ObjectColor ColorRecord;
    public Material Mat;
}

public class StabilityDot : MonoBehaviour 
{
	public MaterialListItem[] MaterialChoices = new MaterialListItem[0];
	ObjectBase.ObjectColor currentColor;

    public void	SetColor(ObjectBase.ObjectColor newColor)
	{
		currentColor = newColor;
		bool success = false;
		
		for(int i = 0; i < MaterialChoices.Length && !success; i++)
		{
			if(MaterialChoices[i].ColorRecord == newColor)
			{
				success = true;
				gameObject.renderer.material = MaterialChoices[i].Mat;
			}
		}
	}
	
	public ObjectBase.ObjectColor GetColor()
	{
		return currentColor;
	}
}
