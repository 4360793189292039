/*
 * Final phase, run by GameManager at state 5. Init respawns an initial batch and turns every
 * object into a white hex. Run then waits for the player's stability to reach 1, reveals the
 * hidden text, waits TimeUntilFade seconds, fades the screen and music over FadeOutTime, and
 * advances to the credits state. secondHalf and fadingOut form a three-step sequence that only
 * moves forward.
 */
using UnityEngine;

[System.Serializable()]
public class PhaseFive
{
    public GameObject FadeScreen;
    public GameObject MusicObj;
    public TextMesh HiddenTextDisp;

    public string ToSay_LineOne = "a spring of love gush'd from my";
    public string ToSay_LineTwo = "heart and I bless'd them unaware";
	public float TimeUntilFade = 30f;
    public Color HiddenTextReveilColor = Color.white;
    public float FadeOutTime = 4f;

    private ScreenFader fader;
    private float timer = 0f;
    private bool secondHalf = false;
    private bool fadingOut = false;
    private float baseVol = 1f;
    
    private BehaviourManager plyrBehMngr;
    private GameManager mngr;
    private ObjectManager objMngr;

    public void Init()
    {
        Debug.LogWarning("5th phase...");
        objMngr = mngr.GetObjMngr();

        if (HiddenTextDisp)
        {
            HiddenTextDisp.text = ToSay_LineOne + "\n " + ToSay_LineTwo;
        }

        Camera.main.GetComponent<BreakerFlash>().StartFlashing();

        plyrBehMngr = GameObject.FindGameObjectWithTag("Player").GetComponent<BehaviourManager>();

        fader = FadeScreen.GetComponent<ScreenFader>();

        objMngr.InitialSpawn();
        ConvertObjects();

        // The music's current level is the starting point, so the fade goes from wherever the
        // volume was down to silence.
        baseVol = MusicObj.GetComponent<AudioObject>().CurrentPerc();
    }

    public void Run()
    {
        if (!secondHalf)
        {
            if (plyrBehMngr.PlayerBehaviours.CurrentStability >= 1)
            {
                plyrBehMngr.PlayerBehaviours.StabilityDrain = 0f;
                
                secondHalf = true;
                Camera.main.GetComponent<BreakerFlash>().StartFlashing();

                if (HiddenTextDisp)
                {
                    HiddenTextDisp.renderer.material.color = HiddenTextReveilColor;
                }
            }
        }
        else if (secondHalf && !fadingOut)
        {
            timer += Time.deltaTime;

            if (timer >= TimeUntilFade)
            {
                fader.FadeTime = FadeOutTime;
                fader.Fade();
                fadingOut = true;
                timer = 0f;
            }
        }
        else if (fadingOut)
        {
            timer += Time.deltaTime;

            // Volume falls linearly from baseVol to zero; for example, with FadeOutTime 4 and
            // baseVol 0.8, at timer 1 it is 0.75 * 0.8 = 0.6.
            MusicObj.GetComponent<AudioObject>().SetVolToPerc((1f - (timer / FadeOutTime)) * baseVol);

            if (timer >= FadeOutTime)
            {
                // Moving to state 6 stops GameManager calling Run and loads the Credits scene.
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

    public void ConvertObjects()
    {
        for( int ind=0; ind < objMngr.SPAWNED_OBJS.Length; ind++ )
        {
            // Hex objects ignore the player's pings, so the converted objects are never popped by
            // pinging.
            objMngr.SPAWNED_OBJS[ind].GetComponent<ObjectBase>().SetObject(ObjectBase.ObjectShape.Hex, ObjectBase.ObjectColor.White);
        }
    }
}
