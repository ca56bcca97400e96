/*
 * Drives a car's dashboard visuals. The indicator images play or rewind their DOTweenAnimation,
 * and the speed and RPM needles turn about their z axis using values from the RCC_CarControllerV3
 * on the same GameObject. The controller is looked up lazily on a needle's first call.
 */
using UnityEngine;
using DG.Tweening;

public class CarDashboardObjects : MonoBehaviour {
    public GameObject LeftIndicatorImage;
    public GameObject RightIndicatorImage;
    public GameObject WindShieldImage;

    public GameObject KMHNeedle;
    public GameObject RPMNeedle;

    RCC_CarControllerV3 carController;

    public void LeftIndicator(bool on)
    {
        if (on)
        {
            LeftIndicatorImage.GetComponent<DOTweenAnimation>().DOPlay();
        }
        else
        {
            // DORewind sends the blink animation back to its first frame, so the image stops in
            // its initial state.
            LeftIndicatorImage.GetComponent<DOTweenAnimation>().DORewind();
        }
    }

    public void RightIndicator(bool on)
    {
        if (on)
        {
            RightIndicatorImage.GetComponent<DOTweenAnimation>().DOPlay();
        }
        else
        {
            RightIndicatorImage.GetComponent<DOTweenAnimation>().DORewind();
        }
    }

    public void DoubleIndicator(bool on)
    {
        RightIndicator(on);
        LeftIndicator(on);
    }

    public void WindshieldWiper()
    {

    }

    public void CruiseControl()
    {

    }

    public void SportsMode()
    {

    }

    public void RPMNeedleRotation()
    {
        // The first call only fetches the controller and leaves the needle as it is; rotation
        // starts on the next call.
        if (carController == null)
        {
            carController = GetComponent<RCC_CarControllerV3>();
        }
        else
        {
            // The z angle is minus the RPM divided by 50, so 3000 RPM gives -60 degrees; x and y
            // keep their current values.
            RPMNeedle.transform.rotation = Quaternion.Euler(RPMNeedle.transform.eulerAngles.x, RPMNeedle.transform.eulerAngles.y, -carController.engineRPM / 50f);
        }

    }

    public void KMHNeedleRotation()
    {

        if (carController == null)
        {
            carController = GetComponent<RCC_CarControllerV3>();
        }
        else
        {
            // One degree per unit of speed: a speed of 90 sets z to -90.
            KMHNeedle.transform.rotation = Quaternion.Euler(KMHNeedle.transform.eulerAngles.x, KMHNeedle.transform.eulerAngles.y, -carController.speed);
        }
    }


}
