using UnityEngine;
using System;

/// <summary>
/// Phase entered after Phase Two. It ends when stability falls to zero or below.
/// </summary>
[System.Serializable]
public class PhaseThree
{
    public string HiddenTextToSay = "Water, water, every where...";
    public TextMesh HiddenTextDisp;
    public GameObject PlayerObj;

    GameManager mngr;
    ObjectManager objMngr;

    public void Init()
    {
        Debug.LogWarning("Now for Phase 3...");
        objMngr = mngr.GetObjMngr();
        if (HiddenTextDisp)
        {
            HiddenTextDisp.text = HiddenTextToSay;
        }
        Camera.main.GetComponent<BreakerFlash>().StartFlashing();
        if (!PlayerObj && GameObject.FindGameObjectWithTag("Player"))
        {
            PlayerObj = GameObject.FindGameObjectWithTag("Player");
        }
        // The player becomes a white hex, which none of the random picks in ConvertObjects can
        // produce.
        PlayerObj.GetComponent<ObjectBase>().SetObject(ObjectBase.ObjectShape.Hex, ObjectBase.ObjectColor.White);
        PlayerObj.GetComponent<BehaviourManager>().PlayerBehaviours.SetDotColor(ObjectBase.ObjectColor.White);
        ConvertObjects();
    }

    public void Run()
    {
        if (objMngr.SPAWNED_OBJS.Length < objMngr.MaxObjs)
        {
            objMngr.SpawnNewObject();
        }

        if (PlayerObj.GetComponent<BehaviourManager>().PlayerBehaviours.CurrentStability <= 0f)
        {
            mngr.IncPhseState();
        }
    }

    public void SetManager(GameManager newMngr)
    {
        mngr = newMngr;
    }

    public void Cleanup()
    {

    }

    public void ConvertObjects()
    {
        for (int i = 0; i < objMngr.SPAWNED_OBJS.Length; i++)
        {
            // Range(int, int) excludes its upper bound, so this yields 0, 1 or 2 and the None
            // fallbacks are never kept.
            int rnd = UnityEngine.Random.Range(0, 3);
            ObjectBase.ObjectColor newColor = ObjectBase.ObjectColor.None;
            if (rnd == 0)
            {
                newColor = ObjectBase.ObjectColor.Blue;
            }
            else if (rnd == 1)
            {
                newColor = ObjectBase.ObjectColor.Green;
            }
            else if (rnd == 2)
            {
                newColor = ObjectBase.ObjectColor.Red;
            }

            int rnd2 = UnityEngine.Random.Range(0, 3);
            ObjectBase.ObjectShape newShape = ObjectBase.ObjectShape.None;
            if (rnd2 == 0)
            {
                newShape = ObjectBase.ObjectShape.Circle;
            }
            else if (rnd2 == 1)
            {
                newShape = ObjectBase.ObjectShape.Square;
            }
            else if (rnd2 == 2)
            {
                newShape = ObjectBase.ObjectShape.Triangle;
            }
            ObjectBase temp = objMngr.SPAWNED_OBJS[i].GetComponent<ObjectBase>();
            temp.SetObject(newShape, newColor);
            // Restores the flee speed from the blank prefab, undoing the Phase Two speed.
            temp.GetComponent<BehaviourManager>().TriangleBehaviour.FleeSpeed = objMngr.ObjectBlank.GetComponent<BehaviourManager>().TriangleBehaviour.FleeSpeed;
            // Unhooks the Phase Two pulse callback so pulses no longer turn objects into
            // triangles.
            temp.SetPulseEvent(null);
        }
    }
}
