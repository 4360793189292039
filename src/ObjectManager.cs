/*
 * Owns the list of spawned shape objects: it instantiates them from ObjectBlank, picks random
 * shapes, colours and positions, and removes them on despawn. SPAWNED_OBJS is a plain array that
 * is replaced by a copy one slot larger or smaller on each add or remove, so its Length is read
 * elsewhere as the live count. Positions come from GetPossibleSpawnLoc, which scatters the initial
 * batch inside the border box and places later spawns just outside it around the player.
 * DisableAll and EnableAll switch every tracked object and the player together when the game
 * pauses.
 */
using UnityEngine;

public class ObjectManager : MonoBehaviour {
    public GameObject[] SPAWNED_OBJS = new GameObject[0];
    public GameObject ObjectBlank;
    public Vector2 SpawnBorder = new Vector2(16f,9f);
    public GameObject PlayerObj;
    public IntRange InitSpawn = new IntRange();
    public float SpawnBorderThickness = 2f;
    public int MaxObjs = 60;

    /// <summary>
    /// True only while InitialSpawn runs; GetPossibleSpawnLoc uses it to choose the inside-the-box
    /// layout.
    /// </summary>
    private bool initSpawning = false;
    
	private void Awake ()
    {
        if (!PlayerObj)
        {
            if (GameObject.FindGameObjectWithTag("Player"))
            {
                PlayerObj = GameObject.FindGameObjectWithTag("Player");
            }
        }

        // Awake runs before any Start, so the initial batch exists by the time other components
        // start.
        InitialSpawn();
    }

    public void InitialSpawn()
    {
        initSpawning = true;
        // Asks InitSpawn for a new value before the loop reads it with GetValue(false).
        InitSpawn.SetNewValue();

        for (int ind = 0; ind < InitSpawn.GetValue(false); ind++)
        {
            SpawnNewObject();
        }
        initSpawning = false;
    }
	
    public GameObject SpawnNewObject()
    {
        // Random.Range with int bounds excludes the upper bound, so 0 to 2 picks one of three
        // shapes and None is never chosen.
        int rand = Random.Range( 0, 3 );
        ObjectBase.ObjectShape newShape = ObjectBase.ObjectShape.None;

        switch(rand)
        {
            case 0:
                newShape = ObjectBase.ObjectShape.Circle;
                break;
            case 1:
                newShape = ObjectBase.ObjectShape.Square;
                break;
            case 2:
                newShape = ObjectBase.ObjectShape.Triangle;
                break;
        }

        rand = Random.Range(0, 3);
        ObjectBase.ObjectColor newColor = ObjectBase.ObjectColor.None;

        switch (rand)
        {
            case 0:
                newColor = ObjectBase.ObjectColor.Blue;
                break;
            case 1:
                newColor = ObjectBase.ObjectColor.Green;
                break;
            case 2:
                newColor = ObjectBase.ObjectColor.Red;
                break;
        }

        return SpawnNewObject(newShape, newColor);
    }

    public GameObject SpawnNewObject(ObjectBase.ObjectColor objColor)
    {
        int rand = Random.Range(0, 3);
        ObjectBase.ObjectShape newShape = ObjectBase.ObjectShape.None;

        switch (rand)
        {
            case 0:
                newShape = ObjectBase.ObjectShape.Circle;
                break;
            case 1:
                newShape = ObjectBase.ObjectShape.Square;
                break;
            case 2:
                newShape = ObjectBase.ObjectShape.Triangle;
                break;
        }

        return SpawnNewObject(newShape, objColor);
    }

    public GameObject SpawnNewObject(ObjectBase.ObjectShape objShape)
    {
        int rand = Random.Range(0, 3);
        ObjectBase.ObjectColor newColor = ObjectBase.ObjectColor.None;

        switch (rand)
        {
            case 0:
                newColor = ObjectBase.ObjectColor.Blue;
                break;
            case 1:
                newColor = ObjectBase.ObjectColor.Green;
                break;
            case 2:
                newColor = ObjectBase.ObjectColor.Red;
                break;
        }

		return SpawnNewObject(objShape, newColor);
    }

	public GameObject SpawnNewObject(ObjectBase.ObjectShape objShape, ObjectBase.ObjectColor objColor)
	{
		GameObject obj = null;

		if(ObjectBlank)
		{
			Vector3 spawnLoc = GetPossibleSpawnLoc();
			
			// The clone keeps the blank's rotation, and is later named like Square_Red and
			// parented under this manager.
			obj = Instantiate(ObjectBlank, spawnLoc, ObjectBlank.transform.rotation) as GameObject;
			obj.GetComponent<ObjectBase>().SetObject(objShape, objColor);
			AddObjectToList(obj);
			
			obj.name = objShape + "_" + objColor;
			obj.transform.parent = transform;
		}
		else
		{
			// Without a blank the method returns null and nothing is tracked.
			Debug.LogWarning("No object blank to instance... Not spawning 'nuthin.");
		}

		return obj;
	}

    public void AddObjectToList( GameObject toAdd )
    {
        // Copies into a new array one slot longer, so each add costs a full copy of the list.
        GameObject[] addedArray = new GameObject[SPAWNED_OBJS.Length + 1];
        for( int ind=0; ind < SPAWNED_OBJS.Length; ind++ )
        {
            addedArray[ind] = SPAWNED_OBJS[ind];
        }
        addedArray[SPAWNED_OBJS.Length] = toAdd;

        SPAWNED_OBJS = addedArray;
    }

    public void DespawnObject( GameObject toDespawn )
    {
        // Builds an array one slot shorter and copies every entry except the match; for example,
        // removing B from A,B,C gives A,C.
        GameObject[] removedArray = new GameObject[SPAWNED_OBJS.Length - 1];
        bool found = false;

        for (int ind = 0; ind < SPAWNED_OBJS.Length; ind++)
        {
            // Entries before the match keep their index, and entries after it move down to
            // index-1.
            if (SPAWNED_OBJS[ind].GetInstanceID() == toDespawn.GetInstanceID())
            {
                found = true;
            }
            else if( !found && ind < removedArray.Length)
            {
                removedArray[ind] = SPAWNED_OBJS[ind];
            }
            else if (found && ind > 0 && (ind - 1) < removedArray.Length)
            {
                removedArray[ind-1] = SPAWNED_OBJS[ind];
            }
        }

        if (found)
        {
            SPAWNED_OBJS = removedArray;
            // The GameObject is destroyed only if it was in the list; otherwise a warning is
            // logged and the list is unchanged.
            Destroy(toDespawn);
        }
        else
        {
            Debug.LogWarning("Attempted despawn of object not in spawned list. Despawn failed? I guess? I mean, I dont know what you want me to tell you...");
        }
    }

    /// <summary>
    /// Normal spawns land in a band SpawnBorderThickness wide just outside the SpawnBorder box
    /// around the player. For example, decider 2 with x=0.75 gives y=-(9+t) and x=-8, then shifted
    /// by the player's position.
    /// </summary>
    public Vector3 GetPossibleSpawnLoc()
    {
        Vector3 newSpawnLoc = Vector3.zero;
        // Deciders 0 and 2 use the top and bottom bands, and 1 and 3 use the right and left bands;
        // 2 and 3 are the mirrored copies made by negating the vector.
        int decider = Random.Range(0, 4);
        float x = Random.Range(0f, 1f);
        float y = Random.Range(0f, 1f);

        // With no player outside the initial spawn, neither branch runs and the object spawns at
        // the world origin.
        if (!PlayerObj && !initSpawning)
        {
            Debug.LogWarning("No player object found for spawning location reference. Defaulting to world origin...");
        }

        if (!initSpawning && PlayerObj)
        {
            if( decider == 0 || decider == 2 )
            {
                newSpawnLoc.y = SpawnBorder.y + Random.Range(0f, SpawnBorderThickness);
                // x runs over the whole edge, -SpawnBorder.x to SpawnBorder.x.
                newSpawnLoc.x = SpawnBorder.x * (x * 2f - 1f);
            }
            else if ( decider == 1 || decider == 3)
            {
                // y spans -SpawnBorder.y to SpawnBorder.y along the side band.
                newSpawnLoc.y = SpawnBorder.y * (y * 2f - 1f);
                newSpawnLoc.x = SpawnBorder.x + Random.Range(0f, SpawnBorderThickness);
            }

            if( decider == 2 || decider == 3)
            {
                // Negating the whole vector moves a top spawn to the bottom and a right spawn to
                // the left; for example, (5, 10) becomes (-5, -10).
                newSpawnLoc *= -1;
            }

            newSpawnLoc += PlayerObj.transform.position;
        }
        //Just find a square to spawn the object!
        else if( initSpawning )
        {
            newSpawnLoc.x = Random.Range(-SpawnBorder.x, SpawnBorder.x);
            newSpawnLoc.y = Random.Range(-SpawnBorder.y, SpawnBorder.y);

            // With no player the box is around the world origin.
            if (PlayerObj)
            {
                newSpawnLoc += PlayerObj.transform.position;
            }
        }

        return newSpawnLoc;
    }
    
    /// <summary>
    /// Two passes: the first counts matches to size the result exactly, and the second fills it in
    /// list order. The distance includes z.
    /// </summary>
    public GameObject[] GetObjectsWithinRadius( Vector3 loc, float rad )
    {
        int arrSize = 0;

        for( int ind = 0; ind < SPAWNED_OBJS.Length; ind++ )
        {
            if( Vector3.Distance( SPAWNED_OBJS[ind].transform.position, loc ) <= rad )
            {
                arrSize++;
            }
        }

        GameObject[] retObjs = new GameObject[arrSize];
        arrSize = 0;

        for (int ind = 0; ind < SPAWNED_OBJS.Length; ind++)
        {
            if (Vector3.Distance(SPAWNED_OBJS[ind].transform.position, loc) <= rad)
            {
                retObjs[arrSize] = SPAWNED_OBJS[ind];
                arrSize++;
            }
        }

        return retObjs;
    }

    public void DisableAll()
    {
        for (int ind = 0; ind < SPAWNED_OBJS.Length; ind++)
        {
            SPAWNED_OBJS[ind].GetComponent<ObjectBase>().SetEnabled(false);
        }
        // PlayerObj must carry an ObjectBase, since it is paused along with the spawned objects.
        PlayerObj.GetComponent<ObjectBase>().SetEnabled(false);
    }

    public void EnableAll()
    {
        for (int ind = 0; ind < SPAWNED_OBJS.Length; ind++)
        {
            SPAWNED_OBJS[ind].GetComponent<ObjectBase>().SetEnabled(true);
        }
        PlayerObj.GetComponent<ObjectBase>().SetEnabled(true);
    }
}
