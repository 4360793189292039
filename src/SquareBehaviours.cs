/*
 * Square behaviour driven by a BehaviourManager. When the player comes within LookRadius, the
 * square turns its up axis toward the player; otherwise it eases back to the rotation it had at
 * Init. Init also swaps in its own Rigidbody2D mass, and OnDisable puts the saved mass back.
 */
using UnityEngine;


[System.Serializable]
public class SquareBehaviours
{
    public float Mass = 10f;
    public Transform PlayerTrans;
    public float LookRadius = 2f;
    public float TurnSpeed = 3f;

    private float origMass;
    private Vector3 origRot = Vector3.zero;
    private BehaviourManager mngr;

    public void Init()
    { 
        if (GameObject.FindGameObjectWithTag("Player"))
        {
            PlayerTrans = GameObject.FindGameObjectWithTag("Player").transform;
        }

        // SetManager must be called before Init, which reads the manager's transform and body.
        origRot = mngr.transform.eulerAngles;

        origMass = mngr.rigidbody2D.mass;
        mngr.rigidbody2D.mass = Mass;
    }

    public void OnDisable()
    {
        mngr.rigidbody2D.mass = origMass;
    }

    public void Run( bool init = false )
    {
        if( init )
        {
            Init();
        }

        if (Vector3.Distance(mngr.transform.position, PlayerTrans.position) <= LookRadius)
        {
            Vector3 dir = Vector3.Normalize(PlayerTrans.position - mngr.transform.position);
            // Lerping the up vector by deltaTime * TurnSpeed turns it a fraction of the remaining
            // way each frame.
            mngr.transform.up = Vector3.Lerp(mngr.transform.up, dir, Time.deltaTime * TurnSpeed);
        }
        //Return to origin rotation here...
        else if( mngr.transform.eulerAngles != origRot )
        {
            // Turns back the shorter way round at a quarter of TurnSpeed, so the return to rest is
            // slower than turning towards the player.
            mngr.transform.rotation = Quaternion.Slerp(mngr.transform.rotation, Quaternion.Euler(origRot), Time.deltaTime * (TurnSpeed / 4f));
        }
    }

    public void SetManager(BehaviourManager manager)
    {
        mngr = manager;
    }
}
