/*
 * One clickable bar of a volume control. Hovering enlarges it, and a click hands it to the
 * VolumeBarMngr on Master, which then calls SetSelected to swap its material.
 */
using UnityEngine;

public class VolumeBar : MonoBehaviour
{
	public GameObject Master;
	public Material OnMat, OffMat;
	public Vector3 HoverScaleAdd = new Vector3(0.125f, 0.25f, 0.125f);

	private bool currentlyActive = true;
	private Vector3 origScale = Vector3.one;

	private void Start()
	{
		// Kept so leaving the bar undoes the hover growth.
		origScale = transform.localScale;
	}

	private void OnMouseEnter()
	{
		transform.localScale = transform.localScale + HoverScaleAdd;

		// Entering with the left button held selects the bar, so a drag sweeps the level.
		if(Input.GetMouseButton(0))
		{
			MasterCall();
		}
	}

	private void OnMouseExit()
	{
		transform.localScale = origScale;
	}

	private void OnMouseDown()
	{
		MasterCall();
	}

	public void MasterCall()
	{
		Master.GetComponent<VolumeBarMngr>().SetBar(gameObject);
	}

	public void SetSelected(bool active)
	{
		currentlyActive = active;
		if(currentlyActive)
			{ renderer.material = OnMat; }
		else
			{ renderer.material = OffMat; }
	}
}
