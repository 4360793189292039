/*
 * MessageTarget sends one named message to one object. MenuButtonBase scales toward HoverScale
 * while hovered and snaps to DownScale on press; a click comes from the mouse or HotKey, on press
 * when OnDown is set and on release when OnUp is set. CLICK can flag a delayed scene load, send
 * every entry of Messages, and ask the MenuManger to switch to TargetMenu.
 */
using UnityEngine;

[System.Serializable]
public class MessageTarget
{
	public GameObject Target;
	public string FunctionName;
	
	public void SEND()
	{
		// DontRequireReceiver lets a target without a matching method be skipped without an error.
		Target.SendMessage(FunctionName, SendMessageOptions.DontRequireReceiver);
	}
}

public class MenuButtonBase : MonoBehaviour 
{
	public GameObject MenuManagerObj;
	public bool GoToMenu = false;
	public bool LoadScene = false;
	public float SceneLoadDelay = 0;
	public bool SendMessages = false;
	public bool OnDown = false;
	public bool OnUp = false;
	public KeyCode HotKey = KeyCode.None;
	
	/// <summary>
	/// Stays null when MenuManagerObj is unset, and CLICK then skips menu changes.
	/// </summary>
	MenuManger mngr;
	
	public string TargetMenu = "";
	public string SceneToLoad = "";
	public MessageTarget[] Messages = new MessageTarget[0];

	// These are to make buttons reactive
	// They're just various colors / sizes for the thing to peform when the button is hovered over / pressed
	// Simply checking if the mouse is within the bounds is not in and of itself reactive
	// It's just good folder organization to keep the hover possibilities here
	public Vector3 HoverScale = Vector3.one;
	public float ScaleSpeed = 2;
	public Vector3 DownScale = Vector3.one;
	
	Vector3 origScale;
	bool HOVER = false;
	bool DOWN = false;
	
	bool loadScene = false;
	float sceneLoadTimer = 0;

    void Start()
    {
        origScale = transform.localScale;
        if (MenuManagerObj)
        {
            mngr = MenuManagerObj.GetComponent<MenuManger>();
        }
        else
        {
            Debug.LogWarning("No menu manager set, will not be able to manipulate menus.");
        }
    }

    void Update()
    {
        // While pressed the scale is left at DownScale; otherwise it moves toward HoverScale or
        // the scale saved in Start at ScaleSpeed units per second.
        if (HOVER == true && !DOWN)
        {
            transform.localScale = Vector3.MoveTowards(transform.localScale, HoverScale, Time.deltaTime * ScaleSpeed);
        }
        else if (!DOWN)
        {
            transform.localScale = Vector3.MoveTowards(transform.localScale, origScale, Time.deltaTime * ScaleSpeed);
        }

        if (Input.GetKeyDown(HotKey) == true)
        {
            if (OnDown == true)
            {
                CLICK();
            }
        }

        if (Input.GetKeyUp(HotKey) == true)
        {
            if (OnUp == true)
            {
                CLICK();
            }
        }

        // The delay counts from the click, e.g. SceneLoadDelay 0.5 loads about half a second after
        // CLICK.
        if (loadScene == true)
        {
            sceneLoadTimer += Time.deltaTime;
            if (sceneLoadTimer >= SceneLoadDelay)
            {
                Application.LoadLevel(SceneToLoad);
            }
        }
    }

    /// <summary>
    /// Scene loading is only flagged here and happens later in Update, so messages and the menu
    /// change run first.
    /// </summary>
    public void CLICK()
    {
        if (LoadScene == true)
        {
            loadScene = true;
        }
        if (SendMessages == true)
        {
            for (int i = 0; i < Messages.Length; i++)
            {
                Messages[i].SEND();
            }
        }
        if (GoToMenu == true && mngr != null)
        {
            mngr.GoToMenu(TargetMenu);
        }
    }

    /// <summary>
    /// Each mouse handler has a twin with a 2D suffix and the same body.
    /// </summary>
    void OnMouseEnter2D()
    {
        HOVER = true;
    }

    void OnMouseEnter()
    {
        HOVER = true;
    }
    
	void OnMouseExit2D()
	{
		// Leaving clears DOWN, so releasing outside the button fires no OnUp click.
		HOVER = false;
		DOWN = false;
	}
	
	void OnMouseExit()
	{
		HOVER = false;
		DOWN = false;
	}
	
	void OnMouseDown2D()
	{
		if(OnDown == true)
		{
			CLICK();
		}
		transform.localScale = DownScale;
		DOWN = true;
	}
	
	void OnMouseDown()
	{
		if(OnDown == true)
		{
			CLICK();
		}
		transform.localScale = DownScale;
		DOWN = true;
	}

    void OnMouseUp2D()
    {
        // Only a press that began on this button and stayed over it counts; the scale jumps to
        // HoverScale since the pointer is still over it.
        if (DOWN == true)
        {
            if(OnUp == true)
            {
                CLICK();
            }
            transform.localScale = HoverScale;
            DOWN = false;
        }
    }

    void OnMouseUp()
    {
        if (DOWN == true)
        {
            if (OnUp == true)
            {
                CLICK();
            }
            transform.localScale = HoverScale;
            DOWN = false;
        }
    }
}
