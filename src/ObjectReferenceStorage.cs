/*
 * Lookup table filled in the Inspector that maps each shape to a sprite, and each colour of that
 * shape to a material. GetParts turns a shape and colour into an ObjectParts bundle for
 * ObjectBase.SetObject.
 */
using UnityEngine;

[System.Serializable()]
public class ColorStorage
{
    public ObjectBase.ObjectColor COLOR;
    public Material MATERIAL;
}

[System.Serializable()]
public class ShapeStorage
{
    public ObjectBase.ObjectShape SHAPE;
    public Sprite SPRITE;
    public ColorStorage[] COLORS = new ColorStorage[0];
}

[System.Serializable()]
public class ObjectParts
{
    public ObjectBase.ObjectShape SHAPE;
    public Sprite SPRITE;
    public Material MATERIAL;
}

public class ObjectReferenceStorage : MonoBehaviour {
    public ShapeStorage[] PARTS_STORAGE = new ShapeStorage[0];
    public Material BaseMat;

    public ObjectParts GetParts( ObjectBase.ObjectShape objShape, ObjectBase.ObjectColor objColor )
    {
        int shapeLoc = -1;
        ObjectParts ret = new ObjectParts();
        ret.SHAPE = objShape;

        // The first entry with the shape wins, and the loop stops once shapeLoc is set.
        for( int ind=0; ind < PARTS_STORAGE.Length && shapeLoc < 0; ind++ )
        {
            if (PARTS_STORAGE[ind].SHAPE == objShape)
            {
                shapeLoc = ind;
            }
        }

        // If the shape exists but the colour doesn't, SPRITE and MATERIAL both stay null, because
        // the sprite is only filled together with a matching colour.
        bool found = false;
        if( shapeLoc >= 0 )
        {
            for( int ind=0; ind < PARTS_STORAGE[shapeLoc].COLORS.Length && !found; ind++ )
            {
				if(PARTS_STORAGE[shapeLoc].COLORS[ind].COLOR == objColor )
				{
					found = true;

                    ret.MATERIAL = PARTS_STORAGE[shapeLoc].COLORS[ind].MATERIAL;
                    ret.SPRITE = PARTS_STORAGE[shapeLoc].SPRITE;
				}
            }
        }
        else
        {
            // A missing shape logs a warning and returns parts with only SHAPE set.
            Debug.LogWarning("BOOOP");
        }

        return ret;
    }
}
