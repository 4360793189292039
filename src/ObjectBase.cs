/*
 * Shared component on spawned shapes and the player. It records shape and colour, swaps sprite and
 * material using ObjectReferenceStorage, and passes work to sibling components through SendMessage
 * (InitObj, UpdateObj, Despawning, ReturnPing). PingObj is how one object reacts to another's
 * ping: it answers the sender with whether their colours match, counts down pings from the player,
 * and hands itself to ObjectManager for removal when the count runs out. Objects at DespawnDist or
 * more from the player are despawned, and the flag set by ObjectManager on pause stops both
 * updates and distance checks.
 */
using UnityEngine;

public class ObjectBase : MonoBehaviour {
    public enum ObjectShape { None, Square, Triangle, Circle, Hex}
    public enum ObjectColor { None, Red, Green, Blue, White }

    public ObjectShape ObjShape = ObjectShape.None;
    public ObjectColor ObjColor = ObjectColor.None;
    public float DespawnDist = 10f;
    public IntRange PingsBeforePop = new IntRange();
    public GameObject ObjectRefObj;
    public GameObject SpriteObj;
    public GameObject PopFX;

    private Transform playerTrans;
    private ObjectReferenceStorage refStorage;
    /// <summary>
    /// Toggled by SetEnabled during pause; when false, Update sends no UpdateObj and skips the
    /// despawn distance check.
    /// </summary>
    private bool enabled = true;
    private ObjectManager mngr;
    private int pingsRemaining = 1;
    private PhaseTwo PhaseTwoReturner;

    private void Start()
    {
        if (gameObject.tag != "Player")
        {
            if (GameObject.FindGameObjectWithTag("Player"))
            {
                playerTrans = GameObject.FindGameObjectWithTag("Player").transform;
            }
        }

        if (GameObject.FindGameObjectWithTag("ObjectManager"))
        {
            mngr = GameObject.FindGameObjectWithTag("ObjectManager").GetComponent<ObjectManager>();
        }

        if( !refStorage )
        {
            refStorage = ObjectRefObj.GetComponent<ObjectReferenceStorage>();
        }

        gameObject.SendMessage("InitObj", SendMessageOptions.DontRequireReceiver);

        // The count is drawn once per object from PingsBeforePop.
        pingsRemaining = PingsBeforePop.SetNewValue();
    }

    private void Update()
    {
        if (enabled)
        {
            gameObject.SendMessage("UpdateObj", SendMessageOptions.DontRequireReceiver);

            if (playerTrans)
            {
                if (Vector3.Distance(transform.position, playerTrans.position) >= DespawnDist)
                {
                    Despawn();
                }
            }
        }
    }

    public void PingObj(GameObject sender)
    {
        // An object ignores its own pings, and one with no pings remaining reacts to nothing.
        if( gameObject.GetInstanceID() != sender.GetInstanceID() && pingsRemaining > 0 )
        {
            // Only pings from the player wear an object down, and Hex objects never lose pings, so
            // they are never popped this way.
            if (sender.tag == "Player" && ObjShape != ObjectShape.Hex)
            {
                pingsRemaining--;
            }

            // A non-player answers the sender with true when colours match; for example, a Red
            // object pinged by a Red sender returns true. The player answers itself with true.
            if(gameObject.tag != "Player" )
            {
                if (ObjColor == sender.GetComponent<ObjectBase>().ObjColor)
                {
                    sender.SendMessage("ReturnPing", true, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    sender.SendMessage("ReturnPing", false, SendMessageOptions.DontRequireReceiver);
                }
            }
            else
            {
                gameObject.SendMessage("ReturnPing", true, SendMessageOptions.DontRequireReceiver);
            }

            if(pingsRemaining <= 0)
            {
                if (PopFX)
                {
                    Instantiate(PopFX, transform.position, transform.rotation);
                }
                mngr.DespawnObject(gameObject);
            }
            
            if( PhaseTwoReturner != null )
            {
                PhaseTwoReturner.ObjPulsed(this);
            }
        }
    }

    public void SetObject( ObjectShape newShape, ObjectColor newColor )
    {
        if( !refStorage )
        {
            refStorage = ObjectRefObj.GetComponent<ObjectReferenceStorage>();
        }

        // On a shape change, the BehaviourManager first runs its disable event for the old shape's
        // behaviour.
        if( ObjShape != newShape )
        {
            gameObject.GetComponent<BehaviourManager>().RunOnDisableEvent();
            ObjShape = newShape;
        }

		ObjColor = newColor;

        ObjectParts newParts = refStorage.GetParts(newShape, newColor);
        
		SpriteObj.GetComponent<SpriteRenderer>().sharedMaterial = newParts.MATERIAL;
        SpriteObj.GetComponent<SpriteRenderer>().sprite = newParts.SPRITE;
    }

    public void SetPulseEvent(PhaseTwo phaseReturn)
    {
        PhaseTwoReturner = phaseReturn;
    }

    public void Despawn()
    {
        gameObject.SendMessage("Despawning", SendMessageOptions.DontRequireReceiver);
        mngr.DespawnObject(gameObject);
    }

    public void SetEnabled( bool newState = true )
    {
        enabled = newState;
    }

    public bool isEnabled()
    {
        return enabled;
    }
}
