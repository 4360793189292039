/*
 * Phase 4 shows its hidden line, then waits until the spawned-object list is empty. From then it
 * flashes the camera once and, after SecondHalfTime seconds, advances the game phase.
 */
using UnityEngine;

[System.Serializable()]
public class PhaseFour
{
    public string HiddenTextToSay = "Nor any drop to drink.";
    public float SecondHalfTime = 60f;
    public TextMesh HiddenTextDisp;
    private bool flashed = false;

    private float timer = 0f;
    private GameManager mngr;
    private ObjectManager objMngr;

    public void Init()
    {
        Debug.LogWarning("And so, the 4th phase hath come.");
        if (HiddenTextDisp)
        {
            HiddenTextDisp.text = HiddenTextToSay;
        }

        objMngr = mngr.GetObjMngr();
    }

    public void Run()
    {
        // Nothing here spawns, so the phase only moves on once objects are popped or despawned
        // down to zero.
        if (objMngr.SPAWNED_OBJS.Length == 0)
        {
            if (!flashed)
            {
                Camera.main.GetComponent<BreakerFlash>().StartFlashing();
                flashed = true;
            }

            timer += Time.deltaTime;

            if (timer >= SecondHalfTime)
            {
                mngr.IncPhseState();
            }
        }
    }

    public void SetManager(GameManager newMngr)
    {
        mngr = newMngr;
    }

    public void Cleanup()
    {
    }
}
