using UnityEngine;

/// <summary>
/// Turns a vertical swipe of the touch into swipeUp or swipeDown. The flags stay set until the
/// player consumes them.
/// </summary>
public class InputController : MonoBehaviour
{
    public bool swipeUp;
    public bool swipeDown;
    public float minSwipeDistance = 50f;
    Vector3 touchStart;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            touchStart = Input.mousePosition;
        }

        if (Input.GetMouseButtonUp(0))
        {
            Vector3 swipe = Input.mousePosition - touchStart;
            if (Mathf.Abs(swipe.y) > Mathf.Abs(swipe.x) && Mathf.Abs(swipe.y) > minSwipeDistance)
            {
                swipeUp = swipe.y > 0;
                swipeDown = swipe.y < 0;
            }
        }
    }
}
