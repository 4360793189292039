/*
 * Opening phase. Init sets the hidden text and its colour, flashes the camera and reads the stored
 * volume. Run fades the music in over MusicFadeTime while spawning one object per frame up to
 * MaxObjs. After FirstPhaseLength seconds, spawns switch to colours other than the player's, and
 * the phase ends once the player's stability reaches zero.
 */
using UnityEngine;

[System.Serializable()]
public class PhaseOne
{
    public float FirstPhaseLength = 20f;
    public string HiddenTextToSay = "Water, water...";
    public GameObject PlayerObj;
    /// <summary>
    /// The grey 50, 50, 50 of 255, at full alpha; Color takes values from 0 to 1.
    /// </summary>
    public Color InitHiddenTextColor = new Color(50f / 255f, 50f / 255f, 50f / 255f, 1f);
    public TextMesh HiddenTextDisp;
    public float MusicFadeTime = 1f;
    public GameObject[] MusicObjs = new GameObject[0];

    private float timer = 0f;
    private bool secondHalf = false;
    private float musicTimer = 0f;
    private float musicVol = 1f;

    private GameManager mngr;
    private ObjectManager objMngr;

    public void Init()
    {
        Debug.LogWarning("Start Phase 1.");
        objMngr = mngr.GetObjMngr();

        if (!PlayerObj)
        {
            if (GameObject.FindGameObjectWithTag("Player"))
            {
                PlayerObj = GameObject.FindGameObjectWithTag("Player");
            }
        }

        if( HiddenTextDisp )
        {
            HiddenTextDisp.text = HiddenTextToSay;
            // sharedMaterial changes the material asset shared by every renderer that uses it, not
            // just this text.
            HiddenTextDisp.renderer.sharedMaterial.color = InitHiddenTextColor;
        }

        Camera.main.GetComponent<BreakerFlash>().StartFlashing();

        musicVol = GameObject.FindGameObjectWithTag("SettingsStorage").GetComponent<SettingsStorage>().GetVolPerc();
        
    }

    public void Run()
    {
        
        // Clamping holds the fade at full once MusicFadeTime has passed; for example, with
        // MusicFadeTime 1 and musicVol 0.8, at 0.5 s the volume is 0.4.
        musicTimer = Mathf.Clamp(musicTimer + Time.deltaTime, 0f, MusicFadeTime);
        for (int ind = 0; ind < MusicObjs.Length; ind++)
        {
            MusicObjs[ind].GetComponent<AudioObject>().SetVolToPerc(musicVol * (musicTimer / MusicFadeTime));
            Debug.Log("Music on " + MusicObjs[ind].name + " set to: " + (musicVol * (musicTimer / MusicFadeTime)) + " / " + (musicTimer / MusicFadeTime) + "%");
        }

        if (!secondHalf)
        {
            // At most one object is spawned per frame while the list is under MaxObjs.
            if (objMngr.SPAWNED_OBJS.Length < objMngr.MaxObjs)
            {
                objMngr.SpawnNewObject();
            }
            timer += Time.deltaTime;

            if (timer >= FirstPhaseLength)
            {
                secondHalf = true;
            }
        }
        else
        {
            if (objMngr.SPAWNED_OBJS.Length < objMngr.MaxObjs)
            {
                // The two slots hold the colours among Blue, Green and Red that differ from the
                // player's; for example, a Green player leaves Blue and Red.
                ObjectBase.ObjectColor[] possible = new ObjectBase.ObjectColor[2];
                int arrNum = 0;
                for (int ind = 0; ind < 3; ind++ )
                {
                    if (ind == 0 && mngr.PlayerObj.GetComponent<ObjectBase>().ObjColor != ObjectBase.ObjectColor.Blue)
                    {
                        possible[arrNum] = ObjectBase.ObjectColor.Blue;
                        arrNum++;
                    }
                    else if (ind == 1 && mngr.PlayerObj.GetComponent<ObjectBase>().ObjColor != ObjectBase.ObjectColor.Green)
                    {
                        possible[arrNum] = ObjectBase.ObjectColor.Green;
                        arrNum++;
                    }
                    else if (ind == 2 && mngr.PlayerObj.GetComponent<ObjectBase>().ObjColor != ObjectBase.ObjectColor.Red)
                    {
                        possible[arrNum] = ObjectBase.ObjectColor.Red;
                        arrNum++;
                    }
                }

                // int Random.Range excludes 2, so one of the two collected colours is chosen.
                objMngr.SpawnNewObject(possible[Random.Range(0, possible.Length)]);
            }
        }


        // This reads the phase's own PlayerObj, while the colour filter above reads
        // GameManager.PlayerObj.
        if (PlayerObj.GetComponent<BehaviourManager>().PlayerBehaviours.CurrentStability <= 0f)
        {
            mngr.IncPhseState();
        }
    }

    public void SetManager( GameManager newMngr )
    {
        mngr = newMngr;
    }

    public void Cleanup()
    {
    }
}
