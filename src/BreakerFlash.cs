/*
 * Flashes the attached camera between its starting background and black with a GrayscaleEffect
 * turned on, starting whenever StartFlashing is called. Update adds frame time and swaps between
 * on and off each time the timer reaches FlashTime.GetValue(). Each turnOff counts one flash.
 * After FlashNum.GetValue() flashes, the sequence stops and both ranges get SetNewValue, so a
 * later StartFlashing can use different timing.
 */
using UnityEngine;

public class BreakerFlash : MonoBehaviour {

    public FloatRange FlashTime = new FloatRange();
    public IntRange FlashNum = new IntRange();

    private Color origBackground = Color.white;
    private bool currentlyOn = false;
    private int currentFlashNum = 0;
    private bool FLASHING = false;

    private float timer = 0f;

    private void Start()
    {
        origBackground = camera.backgroundColor;
        StartFlashing();
    }

    // Update is called once per frame
    private void Update ()
    {
        if( FLASHING )
        {
            timer += Time.deltaTime;
            if( timer >= FlashTime.GetValue() )
            {
                timer = 0f;

                if( currentlyOn )
                {
                    turnOff();
                }
                else
                {
                    turnOn();
                }
            }
        }
    }

    public void StartFlashing()
    {
        FLASHING = true;
    }

    private void turnOff()
    {
        camera.backgroundColor = origBackground;
        gameObject.GetComponent<GrayscaleEffect>().enabled = false;

        // Only the off edge is counted, so one flash is a full black-then-restore cycle.
        currentFlashNum++;

		if( currentFlashNum >= FlashNum.GetValue() )
        {
            FLASHING = false;
            currentFlashNum = 0;
            
            FlashNum.SetNewValue();
            FlashTime.SetNewValue();
        }

        currentlyOn = false;
    }

    private void turnOn()
    {
        camera.backgroundColor = Color.black;
        gameObject.GetComponent<GrayscaleEffect>().enabled = true;
        currentlyOn = true;
    }
}
