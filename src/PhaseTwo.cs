/*
 * Second game phase, driven by GameManager; SetManager must come before Init, which reads the
 * object manager through it. Init shows the hidden text, starts BreakerFlash on the main camera,
 * finds the player if unset, changes its interaction gain and clears its sandBaggers, then
 * recolours all spawned objects. Each Run call spawns at most one object in the player's colour
 * while under MaxObjs and advances the phase once the player's stability reaches 1. Objects are
 * given this as their pulse event, and ObjPulsed turns the sender into a Triangle keeping its
 * colour.
 */
using UnityEngine;
using System;

[System.Serializable]
public class PhaseTwo
{
    public float newInteractionGain = 0.05f;
    public float newTriangleSpeed = 0.05f;
    public string HiddenTextToSay = "The albatross did follow.";
    public TextMesh HiddenTextDisp;
    public GameObject PlayerObj;

    GameManager mngr;
    ObjectManager objMngr;

    public void Init()
    {
        Debug.LogWarning("And we're on to Phase 2...");
        objMngr = mngr.GetObjMngr();
        if (HiddenTextDisp)
        {
            HiddenTextDisp.text = HiddenTextToSay;
        }
        Camera.main.GetComponent<BreakerFlash>().StartFlashing();
        // Falls back to the Player-tagged object only when PlayerObj is unassigned.
        if(!PlayerObj && GameObject.FindGameObjectWithTag("Player"))
        {
            PlayerObj = GameObject.FindGameObjectWithTag("Player");
        }
        PlayerObj.GetComponent<BehaviourManager>().PlayerBehaviours.InteractionGain = newInteractionGain;
        PlayerObj.GetComponent<BehaviourManager>().PlayerBehaviours.sandBaggers = new GameObject[0];
        ConvertObjects();
    }

    public void Run()
    {
        // One spawn per call, so the count climbs back to MaxObjs over successive calls.
        if(objMngr.SPAWNED_OBJS.Length < objMngr.MaxObjs)
        {
            GameObject temp = objMngr.SpawnNewObject(PlayerObj.GetComponent<ObjectBase>().ObjColor);
            temp.GetComponent<ObjectBase>().SetPulseEvent(this);
            temp.GetComponent<BehaviourManager>().TriangleBehaviour.FleeSpeed = newTriangleSpeed;
        }

        if (PlayerObj.GetComponent<BehaviourManager>().PlayerBehaviours.CurrentStability >= 1f)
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
            ObjectBase temp = objMngr.SPAWNED_OBJS[i].GetComponent<ObjectBase>();
            // Keeps each object's shape but gives it the player's colour, with the same pulse
            // target and flee speed that new spawns get in Run.
            temp.SetObject(temp.ObjShape, PlayerObj.GetComponent<ObjectBase>().ObjColor);
            temp.SetPulseEvent(this);

            temp.GetComponent<BehaviourManager>().TriangleBehaviour.FleeSpeed = newTriangleSpeed;
        }
    }

    public void ObjPulsed(ObjectBase sender)
    {
        sender.SetObject(ObjectBase.ObjectShape.Triangle, sender.ObjColor);
    }
}
