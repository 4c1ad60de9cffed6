// The start: does the Unity host's part for the game's scripts and no more. It builds what scenes
// 0 (the menu) and 1 (the game) would hold, loads scene 0, then reads commands, one a line:
//   send OBJECT METHOD [TEXT]   a button tap, or the Java plugin's UnitySendMessage
//   touch FINGER PHASE X Y      a touch in screen pixels for the next frame
//   key NAME                    a key held for the next frame
//   frames [N]                  runs N frames (one when N is left out)
//   show                        a line for each active object
using System;
using System.Globalization;
using System.Linq;
using Telrolin.External;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        Start();
        string line;
        while (!Player.HasQuit && (line = Console.ReadLine()) != null)
        {
            Do(line);
        }
    }

    /// <summary>Registers both scenes, loads the menu and runs its first frame.</summary>
    public static void Start()
    {
        Player.Register(0, BuildMenu);
        Player.Register(1, BuildGame);
        SceneManager.LoadScene(0);
        Player.Frame();
    }

    public static void Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "send":
                GameObject target = GameObject.Find(words[1]);
                if (target)
                {
                    target.SendMessage(words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
                }
                else
                {
                    Console.WriteLine(words[1] + " not found");
                }
                break;
            case "touch":
                Player.Give(new Touch
                {
                    fingerId = int.Parse(words[1]),
                    phase = Enum.Parse<TouchPhase>(words[2]),
                    position = new Vector2(float.Parse(words[3], CultureInfo.InvariantCulture), float.Parse(words[4], CultureInfo.InvariantCulture)),
                });
                break;
            case "key":
                Player.Give(Enum.Parse<KeyCode>(words[1]));
                break;
            case "frames":
                for (int n = words.Length > 1 ? int.Parse(words[1]) : 1; n > 0; n--)
                {
                    Player.Frame();
                }
                break;
            case "show":
                foreach (GameObject o in Player.Objects.Where(o => o.activeSelf))
                {
                    Text text = o.GetComponent<Text>();
                    Console.WriteLine(o.name + " at " + o.transform.position + " scale " + o.transform.localScale + (text ? " \"" + text.text + "\"" : ""));
                }
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    static GameObject Place(string name, float x, float y, float z = 0, bool shown = true)
    {
        GameObject o = new GameObject(name);
        o.transform.position = new Vector3(x, y, z);
        o.SetActive(shown);
        return o;
    }

    /// <summary>Scene 0, the menu.</summary>
    static void BuildMenu()
    {
        Place("Main Camera", 0, 0).AddComponent<Camera>();
        GameObject holder = Place("MainMenuController", 0, 0);
        MainMenuController menu = holder.AddComponent<MainMenuController>();
        menu.googleAnalytics = holder.AddComponent<GoogleAnalyticsV4>();
        menu.mainMenu = Place("MainMenu", 0, 0);
        menu.proMenu = Place("ProMenu", 0, 0, shown: false);
        menu.newBadge = Place("NewBadge", 2, 1);
        menu.milkTheCowLogo = Place("Logo", 0, 3);
        menu.rateUsButton = Place("RateUsButton", 0, -4);
        Place("AdsController", 0, 0).AddComponent<AdsController>();
        Place("SocialController", 0, 0).AddComponent<SocialController>();
    }

    /// <summary>
    /// Scene 1, the game: four udders side by side, each over its milk blob, the bucket's level,
    /// and the opponent's half, hidden until UdderController shows it in a match.
    /// </summary>
    static void BuildGame()
    {
        GameObject camera = Place("Main Camera", 0, 0);
        camera.AddComponent<Camera>();
        UdderController game = camera.AddComponent<UdderController>();
        game.fillSound = camera.AddComponent<AudioSource>();
        game.milkLevel = Place("MilkLevel", 0, -6, -1);
        // Each squeeze raises the level 0.024, so ten fill the bucket.
        game.fullMilkLevel = -5.765f;
        game.udders = new GameObjectExtension[4];
        for (int i = 0; i < 4; i++)
        {
            float x = -2.4f + 1.6f * i;
            game.udders[i] = Place("Udder" + (i + 1), x, 2).AddComponent<GameObjectExtension>();
            game.udders[i].milkBlob = Place("MilkBlob" + (i + 1), x, 1);
            game.udders[i].milkBlob.AddComponent<MilkBlobControl>();
        }

        GameObject remoteHolder = Place("RemoteUdderController", 0, 0, shown: false);
        RemoteUdderController remote = remoteHolder.AddComponent<RemoteUdderController>();
        game.remoteUdderController = remote;
        remote.googleAnalytics = remoteHolder.AddComponent<GoogleAnalyticsV4>();
        remote.udders = new GameObject[4];
        remote.udderBlobs = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            float x = 1.2f + 0.5f * i;
            remote.udders[i] = Place("RemoteUdder" + (i + 1), x, 4.5f);
            remote.udderBlobs[i] = Place("RemoteMilkBlob" + (i + 1), x, -4.5f, shown: false);
            remote.udderBlobs[i].AddComponent<MilkBlobControl>().fakeMultiplayer = true;
        }
        remote.milkLevel = Place("RemoteMilkLevel", 3.36f, -8.905f, -3, shown: false);
        remote.remoteScore = Place("RemoteScore", 2, 3.5f).AddComponent<Text>();
        remote.opponentNameText = Place("OpponentName", 2, 3).AddComponent<Text>();
        remote.youWin = Place("YouWin", 0, 0, shown: false);
        remote.youLose = Place("YouLose", 0, 0, shown: false);
    }
}
