/*
 * Loads the scene at build index SceneNum when Change is called.
 */
using UnityEngine;

public class SceneChanger : MonoBehaviour
{
	public int SceneNum;

	public void Change()
	{
		Application.LoadLevel(SceneNum);
	}
}
