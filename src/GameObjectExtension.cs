/*
 * Drives one udder. Touches passed to workForTouch turn vertical finger movement into dragRatio.
 * Update then stretches the object's vertical scale by that ratio, kept between its starting
 * height and 1.2. When the height reaches 1.15, a milk blob is shown, the shared milk level on
 * UdderController rises, playFill is called and, in multiplayer, the object's name is sent to the
 * opponent. waitForTouchUp then blocks more stretching and filling until resetValues runs when the
 * touch leaves the Began, Moved and Stationary phases. None of this happens while UdderController
 * reports a pause.
 */
using UnityEngine;


public class GameObjectExtension : MonoBehaviour
{
    public bool beingDragged = false;
    public int fingerId = -1;
    public Vector3 clickedPosition;
    public GameObject milkBlob;
    public float originalMilkBlobY;
    public float dragRatio;
    /// <summary>
    /// Set once a squeeze has counted. While it is true, Update neither stretches nor fills again,
    /// so one touch can produce at most one fill.
    /// </summary>
    bool waitForTouchUp = false;
    Vector3 originalUdderScale;
    /// <summary>
    /// Kept between calls of fixLessThanZero so it can tell that the previous ratio was zero or
    /// negative.
    /// </summary>
    bool lastValueLessThanZero = false;
    bool valuesReset = false;
    float udderAnimationSpeed = 0.8f;

    /// <summary>
    /// The blob's local y and the udder's starting scale are cached here, before any touch can
    /// change them. Both later steps compare against these values.
    /// </summary>
    void Start()
    {
        milkBlob.SetActive(false);
        originalMilkBlobY = milkBlob.transform.localPosition.y;
        originalUdderScale = transform.localScale;
    }

    public void resetValues()
    {
        beingDragged = false;
        dragRatio = 0;
        waitForTouchUp = false;
        fingerId = -1;
        valuesReset = true;
    }

    void Update()
    {
        if (!Camera.main.GetComponent<UdderController>().isPaused)
        {
            if (beingDragged && !waitForTouchUp)
            {
                
                // Only a nonzero ratio changes the scale. A zero ratio leaves the current stretch
                // as it is.
                if (dragRatio > 0 || dragRatio < 0)
                {
                    // Example with a starting height of 1 and a current height of 1.1: a ratio of
                    // 0.15 gives 1.25, which is capped to 1.2; a ratio of -0.3 gives 0.8, which
                    // snaps back to 1.
                    if (dragRatio + transform.localScale.y <= originalUdderScale.y)
                    {
                         transform.localScale = new Vector3(1f, originalUdderScale.y, 0f);
                    }
                    else if (dragRatio + transform.localScale.y > 1.2f)
                    {
                        transform.localScale = new Vector3(1f, 1.2f, 0f);
                    }
                    else
                    {
                    transform.localScale = new Vector3(1f, (dragRatio + transform.localScale.y), 0f);

                    }
                   
                }

            }

            // Without a drag, the udder covers 80% of the remaining distance to its starting scale
            // on each frame, however long the frame took.
            if (!beingDragged)
            {
                transform.localScale = Vector3.Lerp(transform.localScale, originalUdderScale, udderAnimationSpeed);
            }

            // The 1.15 threshold is below the 1.2 cap, so a full stretch always reaches it.
            if (transform.localScale.y >= 1.15f && !waitForTouchUp)
            {
                milkBlob.SetActive(true);
                float milkBlobX = milkBlob.transform.localPosition.x;
                milkBlob.transform.position = new Vector3(milkBlobX, originalMilkBlobY, 0);
                // Each counted squeeze raises the shared milk level by 0.024 and pins its x to 0
                // and z to -1.
                Camera.main.GetComponent<UdderController>().milkLevel.transform.localPosition = new Vector3(0, Camera.main.GetComponent<UdderController>().milkLevel.transform.localPosition.y + 0.024f, -1f);
                Camera.main.GetComponent<UdderController>().playFill();
                waitForTouchUp = true;

                if (MainMenuController.isMultiplayer)
                {
                    // The opponent's RemoteUdderController matches this name by its "Udder" prefix
                    // and its last character, 1 to 4.
                    MainMenuController.sendPacket(this.gameObject.name);
                }

            }
        }
    }

    /// <summary>
    /// After any ratio of zero or less, the first positive ratio that follows is dropped. Example:
    /// ratios -0.1 then 0.2 give -0.1 then 0, and a later 0.2 is kept.
    /// </summary>
    public void fixLessThanZero()
    {
        if (dragRatio <= 0)
        {
            lastValueLessThanZero = true;
        }
        if (lastValueLessThanZero && dragRatio > 0)
        {
            dragRatio = 0;
            lastValueLessThanZero = false;
        }
    }



    /// <summary>
    /// Began records the touch point in world space and snaps a stretched udder back to its
    /// starting scale. Moved and Stationary measure the movement since the previous call. Any other
    /// phase, such as Ended or Canceled, resets the drag state.
    /// </summary>
    public void workForTouch(Touch touch)
    {
        Vector3 position = touch.position;
        valuesReset = false;
        if (touch.phase == TouchPhase.Began)
        {
            clickedPosition = Camera.main.ScreenToWorldPoint(position);
            if (transform.localScale.y > 1)
            {
                transform.localScale = originalUdderScale;
            }
        }
        else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
        {
            // Movement is measured only while the last recorded point lies above y = -10.
            if (clickedPosition.y > -10)
            {
                bool hasTouchMoved = clickedPosition != Camera.main.ScreenToWorldPoint(position);
                // A stationary finger maps to the same world point, so the ratio becomes 0 and no
                // stretch is applied.
                if ((clickedPosition.y > 0 || clickedPosition.y < 0) && hasTouchMoved)
                {
                    // Example: a previous y of 2.0 and a current y of 1.6 give (2.0 - 1.6) / 2 =
                    // 0.2, so moving the finger down stretches the udder.
                    dragRatio = (clickedPosition.y - Camera.main.ScreenToWorldPoint(position).y) / 2;
                    beingDragged = true;
                }
                else
                {
                    dragRatio = 0;
                }
                fixLessThanZero();
            }
            // The reference point is updated on every call, so each ratio is that frame's movement
            // and not the total distance dragged.
            clickedPosition = Camera.main.ScreenToWorldPoint(position);
        }
        else
        {
            resetValues();
        }
    }

}
