/*
 * Triangle behaviour driven by a BehaviourManager. While the player is within FleeRadius, the
 * triangle moves along its own up axis at FleeSpeed per second and turns that axis away from the
 * player.
 */
using UnityEngine;

[System.Serializable]
public class TriangleBehaviours
{
    public Transform PlayerTrans;
    public float FleeRadius = 3f;
    public float FleeSpeed = 0.0075f;
    public float TurnSpeed = 2f;

    private BehaviourManager mngr;

    public void Init()
    {
        if (GameObject.FindGameObjectWithTag("Player"))
        {
            PlayerTrans = GameObject.FindGameObjectWithTag("Player").transform;
        }
    }

    public void OnDisable()
    {
    }

    public void Run( bool init = false )
    {
        if (init)
        {
            Init();
        }

        if (Vector3.Distance(mngr.transform.position, PlayerTrans.position) <= FleeRadius)
        {
            // Moving before turning means each step uses the previous frame's heading, which
            // gradually swings to point away from the player.
            mngr.transform.position += mngr.transform.up * FleeSpeed * Time.deltaTime;
            
            Vector3 dir = Vector3.Normalize( mngr.transform.position - PlayerTrans.position);
            mngr.transform.up = Vector3.Lerp(mngr.transform.up, dir, Time.deltaTime * TurnSpeed);
        }
    }

    public void SetManager(BehaviourManager manager)
    {
        mngr = manager;
    }
}
