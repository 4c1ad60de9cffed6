/*
 * Makes a shown milk blob fall by moving it 1.25 units down on each frame. In single player it
 * stops once its world y is -5 or lower and stays active. In multiplayer, or with fakeMultiplayer,
 * it falls until its local y is -8 or lower and is then deactivated, so the next fill can show it
 * again.
 */
using UnityEngine;

public class MilkBlobControl : MonoBehaviour
{
    public bool fakeMultiplayer;

    void Start()
    {
    }

    void Update()
    {
        if (!MainMenuController.isMultiplayer && !fakeMultiplayer)
        {
            if (transform.position.y > -5)
            {
                // Lerp at 0.25 toward a point 5 units lower moves 1.25 units per frame, however
                // long the frame took.
                transform.position = Vector3.Lerp(transform.position, transform.position + Vector3.down * 5, 0.25f);
            }
        }
        else
        {
            if (transform.localPosition.y > -8)
            {
                transform.localPosition = Vector3.Lerp(transform.localPosition, transform.localPosition + Vector3.down * 5, 0.25f);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
