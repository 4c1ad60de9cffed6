/*
 * Sets up social services once per app run. The first instance renames itself
 * "SocialControllerOriginal" and survives scene loads, while later copies destroy themselves. Two
 * seconds after start it initializes the Facebook SDK and asks the native bridge to build and
 * connect Play Games services. Facebook login requests publish permission and only logs the
 * result. The leaderboard opens through the native bridge.
 */
using System.Collections;
using Facebook.Unity;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Telrolin.External
{
    public class SocialController : MonoBehaviour
    {
        private bool gpsDone;

        void Awake()
        {
            GameObject go = GameObject.Find("SocialControllerOriginal");
            if (go)
            {
                Destroy(gameObject);
                // The return stops a discarded copy from renaming itself or persisting.
                return;
            }
            DontDestroyOnLoad(gameObject);
            gameObject.name = "SocialControllerOriginal";
        }

        IEnumerator Start()
        {
            // Unity runs an IEnumerator Start as a coroutine. WaitForSeconds counts scaled time,
            // so setup waits 2 game seconds.
            yield return new WaitForSeconds(2);
            Debug.Log("FB INIT CALLED");
            FB.Init(OnFbInitDone);
            NativeAndroidBridge.Instance.BuildGPS();
            NativeAndroidBridge.Instance.ConnectToGPS();
        }

        void ActivateGPS()
        {
            Debug.Log("PLAY SERVICES CALLED");
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
                    .Build();

            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.DebugLogEnabled = true;
            PlayGamesPlatform.Activate();

        }

        void LoginInGPS()
        {
            // The callback sets gpsDone only when authentication succeeds. Failure leaves it false
            // and does nothing else.
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    OnGPSDone();
                }
            });
        }

        void OnGPSDone()
        {
            gpsDone = true;
        }

        void OnFbInitDone()
        {
            Debug.Log("FB Init DONE");
        }

        public void Login()
        {
            Debug.Log("FB LOGIN CALLED");
            FB.LogInWithPublishPermissions(new[] { "publish_actions" }, LoginCallback);


        }

        private void LoginCallback(ILoginResult result)
        {
            // The ?? shows "none" when Error is null.
            Debug.Log("FB LOGIN ERROR: " + (result.Error ?? "none"));
            Debug.Log("FB LOGIN CANCELLED: " + result.Cancelled);
        }

        public void Leaderboard()
        {
            Debug.Log("LEADERBOARD CALLED");
            NativeAndroidBridge.Instance.ShowLeaderboard("YOUR_LEADERBOARD_ID");
        }

        void OpenLeaderboardIfDone(bool success)
        {
            if (success)
            {
                Debug.Log("GPS DONE: now opening leaderboard");
                Social.ShowLeaderboardUI();
            }
            else
            {
                Debug.Log("GPS FAILED: retring login");
                LoginInGPS();
            }
        }
    }
}
