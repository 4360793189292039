/*
 * Runs a row of VolumeBar objects as a volume slider. On enable it selects the bar nearest the
 * AudioManager's master level. Each SetBar lights the bars up to the chosen index, sends the
 * rounded level to the manager, and shows it if PercDisp is set.
 */
using UnityEngine;

public class VolumeBarMngr : MonoBehaviour
{
	public GameObject[] Bars = new GameObject[0];
	public TextMesh PercDisp;

	private GameObject[] audioObjs = new GameObject[0];
	private AudioManager manager;
	private int currentBar = 0;

	private void OnEnable()
	{
		audioObjs = GameObject.FindGameObjectsWithTag("AudioObj");
		manager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
		// On the scale GetPerc uses: a master of 0.6 with 10 bars gives index 5, which shows 60%;
		// a master of 1 gives 9.
		SetBar(Mathf.RoundToInt(manager.MasterPerc() * (Bars.Length-1)));
	}

	private void Update()
	{
	}

	public void SetBar(GameObject newSelection)
	{
		bool found = false;
		// Matches by instance ID and stops at the first hit; an object not in Bars changes
		// nothing.
		for(int i = 0; i < Bars.Length && !found; i++)
		{
			if(newSelection.GetInstanceID() == Bars[i].GetInstanceID())
			{
				SetBar(i);
				found = true;
			}
		}
	}

	public void SetBar(int newSelection)
	{
		currentBar = Mathf.Clamp(newSelection, 0, Bars.Length-1);
		for(int i = 0; i < Bars.Length; i++)
		{
			if(i <= newSelection)
				{ Bars[i].GetComponent<VolumeBar>().SetSelected(true); }
			else
				{ Bars[i].GetComponent<VolumeBar>().SetSelected(false); }
		}

		manager.SetVolumePerc(GetPerc());

		if(PercDisp)
		{
			PercDisp.text = Mathf.RoundToInt(GetPerc()*100) + "%";
		}
	}

	public float GetPerc()
	{
		// Rounds to the nearest tenth. With 10 bars, index 4 gives 4/9 = 0.444; times 10 that
		// rounds to 4, so the result is 0.4.
		return (Mathf.RoundToInt(((float)currentBar/(Bars.Length-1))*10)*10)/100.0f;
	}
}
