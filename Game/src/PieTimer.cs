/*
 * Draws a pie-style dial from an angle passed to SetTimer. Each frame it rotates the rotator by
 * minus that many degrees around Z and swaps the half images at 180. At 355 or more the display
 * hides and the angle resets to 0. Negative angles leave visibility unchanged.
 */
using UnityEngine;

public class PieTimer : MonoBehaviour
{
    public MUIButton squadButton;
    public GameObject rotator;
    public MUIImage rotatorArt;

    public MUIImage hideHalfway;
    public MUIImage showHalfway;
    public GameObject Parent;

    public bool timerActive = false;

    private float rotateDegrees;

    private float Timer;

    private float TempTimer;

    public void SetTimer(float timer)
    {
        // The value is in degrees: 90 shows a quarter turn using the first-half images.
        rotateDegrees = timer;
    }

    private void Start()
    {
        Parent.SetActive(false);
    }

    void Update ()
    {
        if (rotateDegrees >= 355)
        {
            Parent.SetActive(false);
            rotateDegrees = 0;
        }
        else if (rotateDegrees > 180)
        {
            rotatorArt.gameObject.SetActive(true);
            showHalfway.gameObject.SetActive(true);
            hideHalfway.gameObject.SetActive(false);
        }
        else if (rotateDegrees > 0)
        {
            Parent.SetActive(true);
            rotatorArt.gameObject.SetActive(true);
            hideHalfway.gameObject.SetActive(true);
            showHalfway.gameObject.SetActive(false);
        }
        else if(rotateDegrees == 0)
        {
            Parent.SetActive(false);
        }

        rotator.transform.rotation = Quaternion.Euler(0,0,-rotateDegrees);
    }
}
