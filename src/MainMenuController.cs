/*
 * Runs the main menu. On start it clears multiplayer and rematch state that earlier matches left
 * in static fields, logs the Facebook login status to Google Analytics, hides the new badge when
 * the "MCO" preference is 1, starts the ad SDK, shows a banner and keeps the screen awake. Button
 * handlers switch between the main menu and the pro menu, load scene 1 for single or online play,
 * and reach the persistent ads and social controllers by their object names. The static
 * isMultiplayer flag and sendPacket are shared with the game scripts that relay moves to the
 * opponent.
 */
using System.Runtime.InteropServices;
using Facebook.Unity;
using Telrolin.External;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
    public GameObject proMenu;
    public GameObject newBadge;
    public GameObject mainMenu;
    public GameObject milkTheCowLogo;
    public GameObject rateUsButton;

    public bool isPaid = false;
    public static string moPubBanner;
    public static string moPubFullScreen;
    static bool hasSignInOnce = false;

    /// <summary>
    /// Static, so it survives the scene load. The udder and milk blob scripts in scene 1 read it.
    /// Here only startOnlineGame sets it to true.
    /// </summary>
    public static bool isMultiplayer;
    public static string myAlias;

    public GoogleAnalyticsV4 googleAnalytics;

    private AdsController adsController;

    [DllImport("__Internal")]
    private static extern void _ShowMore();

    public void setMyAlias(string alias)
    {
        myAlias = alias;
    }

    /// <summary>
    /// Hides the menu, the logo and the rate button while the pro menu shows. closeProMenu restores
    /// exactly these four objects.
    /// </summary>
    public void changeCow()
    {
        googleAnalytics.LogScreen("Change cow");
        proMenu.SetActive(true);
        mainMenu.SetActive(false);
        rateUsButton.SetActive(false);
        milkTheCowLogo.SetActive(false);
    }

    void Start()
    {

        adsController = FindObjectOfType<AdsController>();
        // These statics outlive earlier scenes, so they are cleared each time the menu starts.
        UdderController.myAliasSent = false;
        RemoteUdderController.isRematch = false;
        RemoteUdderController.opponentName = string.Empty;


        if (FB.IsLoggedIn)
            googleAnalytics.LogSocial(new SocialHitBuilder()
                .SetSocialNetwork("Facebook")
                .SetCampaignName("Is Logged In"));
        else
            googleAnalytics.LogSocial(new SocialHitBuilder()
                .SetSocialNetwork("Facebook")
                .SetCampaignName("Isn't Logged In"));

        // GetInt returns 0 for a missing key, so the badge stays visible until the preference is
        // set to 1.
        if (PlayerPrefs.GetInt("MCO") == 1)
        {
            newBadge.SetActive(false);
        }
        

        isMultiplayer = false;
        adsController.InitializeSdk();
        adsController.ShowBannerAd(true);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

    }

    void OnInitComplete()
    {
        Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
    }

    void OnHideUnity(bool isGameShown)
    {
        Debug.Log("Is game showing? " + isGameShown);
    }


    void Update()
    {
        // GetKey stays true on every frame the key is held. On Android, the back button is
        // reported as Escape.
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }


	public void startMilking()
    {
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Every packet sent across the game goes to the Java plugin, which holds the match; the
    /// opponent's packets come back through UnitySendMessage to RemoteUdderController.recieveSomeData.
    /// </summary>
    public static void sendPacket(string data)
    {
        NativeAndroidBridge.Instance.SendPacket(data);
    }

    public void rateUs()
    {
        Application.OpenURL("market://details?id=com.telrolino.milkthecowfree");
    }


    public void playMultiplayer()
    {
        googleAnalytics.LogScreen("Multiplayer");
    }

    public void showMoreApps()
    {
        // Works because the persistent AdsController renames itself to this name in Awake.
        GameObject.Find("AdsControllerOriginal").GetComponent<AdsController>().OpenMoreApps();
    }


    /// <summary>
    /// The flag is set before the load so the scripts in scene 1 read true from the start.
    /// </summary>
    public void startOnlineGame()
    {
        isMultiplayer = true;
        SceneManager.LoadScene(1);
    }

    public void showHighScores()
    {
        // Depends on SocialController renaming itself to this name in Awake.
        GameObject.Find("SocialControllerOriginal").GetComponent<SocialController>().Leaderboard();
    }

    public void showGoToPro()
    {
        googleAnalytics.LogEvent(new EventHitBuilder()
            .SetCampaignName("Go to pro clicked"));
        // Unlike changeCow, this shows the pro menu without hiding the main menu, the logo or the
        // rate button.
        proMenu.SetActive(true);
    }


    public void goToPro()
    {
    }

    public void closeProMenu()
    {
        proMenu.SetActive(false);
        mainMenu.SetActive(true);
        rateUsButton.SetActive(true);
        milkTheCowLogo.SetActive(true);
    }

}
