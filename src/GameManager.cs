/*
 * Drives the game through numbered phases. PhaseState 1 to 5 each call one phase's Run on every
 * unpaused frame, and 6 cleans up the last phase and loads the Credits scene. SetPhaseState is the
 * path between phases: on a change it cleans up the phase numbered one below the new state and
 * initialises the new one. Start gives every phase a back reference so phases can call
 * IncPhseState and GetObjMngr. Escape toggles the pause menu and disables or re-enables all
 * managed objects to match.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
    public GameObject PauseMenuObj;

    public GameObject ObjectManagerObj;
    public GameObject PlayerObj;

    /// <summary>
    /// State 0 runs no phase; Start forces initialisation of whatever value is set here.
    /// </summary>
    public int PhaseState = 0;
    public PhaseOne FIRST_PHASE = new PhaseOne();
    public PhaseTwo SECOND_PHASE = new PhaseTwo();
    public PhaseThree THIRD_PHASE = new PhaseThree();
    public PhaseFour FOURTH_PHASE = new PhaseFour();
    public PhaseFive FIFTH_PHASE = new PhaseFive();

    private PauseMenu pauseMenu;
    private ObjectManager ObjMngr;

	private void Start()
    {
        if( ObjectManagerObj )
        {
            ObjMngr = ObjectManagerObj.GetComponent<ObjectManager>();
        }

        if( PauseMenuObj )
        {
            pauseMenu = PauseMenuObj.GetComponent<PauseMenu>();
        }

        FIRST_PHASE.SetManager(this);
        SECOND_PHASE.SetManager(this);
        THIRD_PHASE.SetManager(this);
        FOURTH_PHASE.SetManager(this);
        FIFTH_PHASE.SetManager(this);

        // forceInit makes the starting phase run Init even though PhaseState already equals it.
        SetPhaseState(PhaseState, true);
    }
    
    // Update is called once per frame
    private void Update ()
    {
        if( !pauseMenu.isPaused() )
        {
            //Debug shiz
            if (Application.isEditor)
            {
                if (Input.GetKeyDown(KeyCode.Comma))
                {
                    // Editor-only keys step the phase by one within 0 to 6. Stepping down from 3
                    // to 2 calls FIRST_PHASE.Cleanup and SECOND_PHASE.Init, because SetPhaseState
                    // always cleans up the phase one below the new state.
                    SetPhaseState(Mathf.Clamp(PhaseState - 1, 0, 6));
                }

                if (Input.GetKeyDown(KeyCode.Period))
                {
                    SetPhaseState(Mathf.Clamp(PhaseState + 1, 0, 6));
                }
            }

            if (PhaseState == 1)
            {
                FIRST_PHASE.Run();
            }
            else if (PhaseState == 2)
            {
                SECOND_PHASE.Run();
            }
            else if (PhaseState == 3)
            {
                THIRD_PHASE.Run();
            }
            else if (PhaseState == 4)
            {
                FOURTH_PHASE.Run();
            }
            else if (PhaseState == 5)
            {
                FIFTH_PHASE.Run();
            }
        }

        // Escape is read even while paused so it can unpause, and the objects' enabled state
        // follows the menu's new paused state.
        if( Input.GetKeyUp( KeyCode.Escape ) )
        {
            pauseMenu.TogglePaused();
            if( pauseMenu.isPaused() )
            {
                ObjMngr.DisableAll();
            }
            else
            {
                ObjMngr.EnableAll();
            }
        }
    }

    public void IncPhseState()
    {
        SetPhaseState(PhaseState + 1);
    }

    public void SetPhaseState(int newState, bool forceInit = false)
    {
        // Setting the same state again does nothing unless forceInit is true.
        if (newState != PhaseState || forceInit)
        {
            PhaseState = newState;

            if (PhaseState == 1)
            {
                FIRST_PHASE.Init();
            }
            else if (PhaseState == 2)
            {
                FIRST_PHASE.Cleanup();
                SECOND_PHASE.Init();
            }

            else if (PhaseState == 3)
            {
                SECOND_PHASE.Cleanup();
                THIRD_PHASE.Init();
            }

            else if (PhaseState == 4)
            {
                THIRD_PHASE.Cleanup();
                FOURTH_PHASE.Init();
            }

            else if (PhaseState == 5)
            {
                FOURTH_PHASE.Cleanup();
                FIFTH_PHASE.Init();
            }

            else if (PhaseState == 6)
            {
                FIFTH_PHASE.Cleanup();
                Application.LoadLevel("Credits");
            }
        }
    }

    public ObjectManager GetObjMngr()
    {
        return ObjMngr;
    }

    public bool isPaused()
    {
        return pauseMenu.isPaused();
    }
}
