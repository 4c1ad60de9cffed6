using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game scene's controller on the main camera: hands each touch to its udder and ends the round
/// when the bucket is full. In an online match it also sends this side of the text protocol that
/// RemoteUdderController reads on the opponent's phone.
/// </summary>
public class UdderController : MonoBehaviour
{
    public bool isPaused = false;
    public GameObject milkLevel;
    /// <summary>
    /// The bucket is full once milkLevel's y reaches this.
    /// </summary>
    public float fullMilkLevel;
    public GameObjectExtension[] udders;
    public AudioSource fillSound;
    public RemoteUdderController remoteUdderController;
    public static bool myAliasSent = false;
    public static bool iWin = false;
    bool roundOver = false;
    float playingTime = 0;

    void Start()
    {
        iWin = false;
        // The opponent's half shows only in a match, so single play sends no Ready.
        remoteUdderController.gameObject.SetActive(MainMenuController.isMultiplayer);
    }

    void Update()
    {
        bool isMatch = MainMenuController.isMultiplayer;
        if (isMatch && !myAliasSent && Time.frameCount % 4 == 0)
        {
            MainMenuController.sendPacket("Name:" + MainMenuController.myAlias);
        }
        // In a match the udders stay paused until both players are ready.
        isPaused = roundOver || (isMatch && !remoteUdderController.bothPlayersReady);
        if (isPaused)
        {
            return;
        }
        if (milkLevel.transform.localPosition.y >= fullMilkLevel)
        {
            endRound();
            return;
        }
        playingTime += Time.deltaTime;
        if (isMatch && Time.frameCount % 4 == 0)
        {
            sendTime();
        }
        foreach (Touch touch in Input.touches)
        {
            handOn(touch);
        }
    }

    /// <summary>
    /// A touch that begins goes to the free udder nearest in x, which takes its finger; every later
    /// phase of that finger goes to the udder holding it, which frees it when the touch ends.
    /// </summary>
    void handOn(Touch touch)
    {
        GameObjectExtension udder;
        if (touch.phase == TouchPhase.Began)
        {
            float x = Camera.main.ScreenToWorldPoint(touch.position).x;
            udder = udders.Where(u => u.fingerId == -1).OrderBy(u => Math.Abs(u.transform.position.x - x)).FirstOrDefault();
            if (udder != null)
            {
                udder.fingerId = touch.fingerId;
            }
        }
        else
        {
            udder = Array.Find(udders, u => u.fingerId == touch.fingerId);
        }
        if (udder != null)
        {
            udder.workForTouch(touch);
        }
    }

    /// <summary>
    /// In a match the last time goes out, then OpponentFinished; whoever finished first wins.
    /// </summary>
    void endRound()
    {
        roundOver = true;
        isPaused = true;
        if (MainMenuController.isMultiplayer)
        {
            sendTime();
            MainMenuController.sendPacket("OpponentFinished");
            iWin = !RemoteUdderController.OpponentFinished;
            (iWin ? remoteUdderController.youWin : remoteUdderController.youLose).SetActive(true);
        }
    }

    void sendTime()
    {
        MainMenuController.sendPacket("Time:" + playingTime.ToString("0.00", CultureInfo.InvariantCulture));
    }

    public void playFill()
    {
        fillSound.Play();
    }
}
