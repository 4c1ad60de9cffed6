/*
 * Shows the opponent's cow in an online match and handles the string packets the opponent sends. A
 * packet naming an udder shows that udder's blob and sets its dragged flag. Update then stretches
 * that udder toward a height of 1.5, clears the flag once it passes 1.2, and eases it back to 1.
 * The same packet raises the opponent's milk level. Readiness uses a handshake: "Ready" is sent
 * when this object becomes visible, and each "Ready" received is answered with "ReceivedReady".
 * Static fields carry the opponent's name and the rematch state across scene reloads.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class RemoteUdderController : MonoBehaviour
{
    public GameObject[] udderBlobs;
    public GameObject[] udders;
    public GameObject milkLevel;
    /// <summary>
    /// These hold references to the same Transforms as udderBlobs and udders, so reading localScale
    /// or localPosition from them gives the current value.
    /// </summary>
    private Transform[] originalMilkBlobs = new Transform[4];
    private Transform[] originalUdders = new Transform[4];
    public bool udder1Dragged = false;
    public bool udder2Dragged = false;
    public bool udder3Dragged = false;
    public bool udder4Dragged = false;
    private float udderAnimationSpeed;
    public static bool isRematch = false;
    public Text remoteScore;
    public static bool OpponentFinished = false;
    public GoogleAnalyticsV4 googleAnalytics;
    bool milkLevelIsActive = false;
    public bool bothPlayersReady = false;
    bool meReady = false;
    bool opponentReady = false;
    public GameObject youWin;
    public GameObject youLose;
    /// <summary>
    /// Static so it survives a reload. Only the first "Name:" packet that arrives while it is empty
    /// sets it, and MainMenuController.Start clears it.
    /// </summary>
    public static string opponentName = string.Empty;
    public Text opponentNameText;
    bool opponentNameSet = false;
    bool opponentReceivedReady = false;
    /// <summary>
    /// Set by "DoRematch" before the scene reloads, so Update in the reloaded scene sends "Ready"
    /// once.
    /// </summary>
    public static bool isRematchRequested;
    public string remoteScoreString;

    void Start()
    {
        OpponentFinished = false;
        originalMilkBlobs[0] = udderBlobs[0].transform;
        originalMilkBlobs[1] = udderBlobs[1].transform;
        originalMilkBlobs[2] = udderBlobs[2].transform;
        originalMilkBlobs[3] = udderBlobs[3].transform;
        originalUdders[0] = udders[0].transform;
        originalUdders[1] = udders[1].transform;
        originalUdders[2] = udders[2].transform;
        originalUdders[3] = udders[3].transform;
        // Example: a 20-character name shows its first 13 characters followed by "...". Names of
        // 13 characters or fewer appear unchanged.
        if (!opponentName.Equals(string.Empty))
        {
            if (opponentName.Length > 13)
            {
                opponentNameText.text = opponentName.Substring(0, 13)+"...";
            }
            else
            {
                opponentNameText.text = opponentName;
            }
        }
    }

    void Update()
    {
        // At 60 fps this is about 0.67 per frame. At 25 fps or slower it reaches 1, and
        // Vector3.Lerp, which clamps t, then jumps straight to the target.
        udderAnimationSpeed = Time.deltaTime * 40;
        
        if (udder1Dragged)
        {
            // The lerp starts from the udder's current scale, because originalUdders holds the
            // same Transform. The target's z is 0.
            udders[0].transform.localScale = Vector3.Lerp(originalUdders[0].localScale, new Vector3(1f, 1.5f), udderAnimationSpeed);
        }
        else
        {
            udders[0].transform.localScale = Vector3.Lerp(udders[0].transform.localScale, new Vector3(1f, 1f), udderAnimationSpeed);

        }

        if (udder2Dragged)
        {
            udders[1].transform.localScale = Vector3.Lerp(originalUdders[1].localScale, new Vector3(1f, 1.5f), udderAnimationSpeed);
        }
        else
        {
            udders[1].transform.localScale = Vector3.Lerp(udders[1].transform.localScale, new Vector3(1f, 1f), udderAnimationSpeed);

        }

        if (udder3Dragged)
        {
            udders[2].transform.localScale = Vector3.Lerp(originalUdders[2].localScale, new Vector3(1f, 1.5f), udderAnimationSpeed);
        }
        else
        {
            udders[2].transform.localScale = Vector3.Lerp(udders[2].transform.localScale, new Vector3(1f, 1f), udderAnimationSpeed);

        }

        if (udder4Dragged)
        {
            udders[3].transform.localScale = Vector3.Lerp(originalUdders[3].localScale, new Vector3(1f, 1.5f), udderAnimationSpeed);
        }
        else
        {
            udders[3].transform.localScale = Vector3.Lerp(udders[3].transform.localScale, new Vector3(1f, 1f), udderAnimationSpeed);

        }

        // At most one flag is cleared per frame, checked in udder order, and only once that udder
        // is taller than 1.2.
        if (udders[0].transform.localScale.y > 1.2f)
        {
            udder1Dragged = false;
        }
        else if (udders[1].transform.localScale.y > 1.2f)
        {
            udder2Dragged = false;
        }
        else if (udders[2].transform.localScale.y > 1.2f)
        {
            udder3Dragged = false;
        }
        else if (udders[3].transform.localScale.y > 1.2f)
        {
            udder4Dragged = false;
        }
        
        // The milk level is activated once, when it rises above -8.9. After that the flag stops
        // this check.
        if(!milkLevelIsActive)
        {
            if(milkLevel.transform.localPosition.y > -8.9f)
            {
                milkLevel.SetActive(true);
                milkLevelIsActive = true;
            }
        }
        // Checked every fourth frame. It needs this side ready, the opponent's "Ready" and the
        // opponent's acknowledgement of our "Ready".
        if (Time.frameCount % 4 == 0 && !bothPlayersReady && opponentReady && meReady && opponentReceivedReady)
        {
            bothPlayersReady = true;
        }
        // After a rematch reload, "Ready" is resent once, unless the opponent has already
        // acknowledged it.
        if (isRematchRequested && !opponentReceivedReady)
        {
            MainMenuController.sendPacket("Ready");
            isRematchRequested = false;
        }
    }

    /// <summary>
    /// Unity calls this when a renderer on this object becomes visible to any camera. It marks this
    /// side ready and tells the opponent.
    /// </summary>
    void OnBecameVisible()
    {
        meReady = true;

        MainMenuController.sendPacket("Ready");
    }

    /// <summary>
    /// Dispatches on exact strings or prefixes, and a packet that matches nothing is ignored. The
    /// "Name:", "Time:" and "Udder" prefixes are tested in order after the exact matches before
    /// them.
    /// </summary>
    public void recieveSomeData(string data)
    {
        if(data.StartsWith("Name:"))
        {
            if (opponentName.Equals(string.Empty))
            {
                // "Name:" is 5 characters, so "Name:Sam" stores "Sam". Only the first name is
                // acknowledged.
                opponentName = data.Substring(5);
                MainMenuController.sendPacket("AliasReceived");
            }
        }
        else if (data.Equals("AliasReceived"))
        {
            // The opponent confirms that it received our name.
            UdderController.myAliasSent = true;
        }
        else if (data.Equals("Ready"))
        {
            // If this side is already ready, both sides count as ready at once, without waiting
            // for "ReceivedReady". Otherwise Update completes the handshake later.
            if (meReady)
            {
                opponentReady = true;
                bothPlayersReady = true;
            }
            else
            {
                opponentReady = true;
            }
            // Every "Ready" is acknowledged, including repeats.
            MainMenuController.sendPacket("ReceivedReady");
        }
        else if (data.Equals("ReceivedReady"))
        {
            opponentReceivedReady = true;
        }
        else if (data.Equals("DoRematch"))
        {
            // Static state is set before the reload because instance fields start fresh in the
            // reloaded scene.
            isRematch = true;
            isRematchRequested = true;
            MainMenuController.isMultiplayer = true;
            Application.LoadLevel(1);
        }
        else if (data.Equals("RematchRequest"))
        {
        }
        else if (data.StartsWith("Time:"))
        {
            if (!isRematch)
            {
                // The name label is filled on a "Time:" packet only while it is empty and this is
                // not a rematch.
                if(opponentNameText.text.Equals(string.Empty))
                {
                    if (opponentName.Length > 13)
                    {
                        opponentNameText.text = opponentName.Substring(0, 13) + "...";
                    }
                    else
                    {
                        opponentNameText.text = opponentName;
                    }
                }
            }
            // "Time:42" shows "42".
            remoteScoreString = data.Substring(5);
             remoteScore.text = remoteScoreString;
        }
        else if (data.StartsWith("Udder"))
        {
            // Only the last character is tested, so any packet starting with "Udder" picks the
            // udder from its final digit.
            if (data.EndsWith("1"))
            {
                udderBlobs[0].SetActive(true);
                float milkBlobX = udderBlobs[0].transform.localPosition.x;
                udderBlobs[0].transform.localPosition = new Vector3(milkBlobX, -4.77f, originalMilkBlobs[0].localPosition.z);
                udder1Dragged = true;
            }
            else if (data.EndsWith("2"))
            {
                udderBlobs[1].SetActive(true);
                float milkBlobX = udderBlobs[1].transform.localPosition.x;
                udderBlobs[1].transform.localPosition = new Vector3(milkBlobX, -4.83f, originalMilkBlobs[1].localPosition.z); 
                udder2Dragged = true;
            }
            else if (data.EndsWith("3"))
            {
                udderBlobs[2].SetActive(true);
                float milkBlobX = udderBlobs[2].transform.localPosition.x;
                udderBlobs[2].transform.localPosition = new Vector3(milkBlobX, -4.62f, originalMilkBlobs[2].localPosition.z);
                udder3Dragged = true;
            }
            else if (data.EndsWith("4"))
            {
                udderBlobs[3].SetActive(true);
                float milkBlobX = udderBlobs[3].transform.localPosition.x;
                udderBlobs[3].transform.localPosition = new Vector3(milkBlobX, -4.46f, originalMilkBlobs[3].localPosition.z);
                udder4Dragged = true;
            }

            // The milk level rises 0.007 per udder packet while below -7.97, with x and z fixed at
            // 3.36 and -3. Starting from -8.9, it takes 133 packets to reach -7.97.
            if(milkLevel.transform.localPosition.y < -7.97f)
            {
                milkLevel.transform.localPosition = new Vector3(3.36f, milkLevel.transform.localPosition.y + 0.007f, -3f);
            }
        }
        else if (data.Equals("OpponentFinished"))
        {
            if(!UdderController.iWin)
            {
                // The win banner is hidden unless UdderController.iWin is set.
                youWin.SetActive(false);
            }
            OpponentFinished = true;
        }
        else if(data.Equals("FacebookLoggedIn"))
        {
            // Logged only when this player is also signed in to Facebook.
            if (FB.IsLoggedIn)
            {
                googleAnalytics.LogSocial(new SocialHitBuilder()
                    .SetSocialNetwork("Facebook")
                    .SetCampaignName("Both players logged in"));
            }
        }
    }
}
