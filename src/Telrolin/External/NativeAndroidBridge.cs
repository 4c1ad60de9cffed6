/*
 * Wraps a single AndroidJavaObject of the plugin's JNBridge class in a lazily created singleton.
 * Each method calls a Java instance method by name and passes its arguments through. Sign-in,
 * scores, leaderboards, match packets, invites and ad calls all reach the same Java object.
 */
using UnityEngine;

namespace Telrolin.External
{
    public class NativeAndroidBridge
    {
        private static NativeAndroidBridge instance;
        private AndroidJavaObject nativeClass;

        private NativeAndroidBridge()
        {
            // Constructing AndroidJavaObject creates the Java instance through JNI, which works
            // only in an Android player.
            nativeClass = new AndroidJavaObject("com.telrolin.plugin.JNBridge");
        }

        public static NativeAndroidBridge Instance
        {
            get
            {
                // The first access creates the bridge and later ones reuse it, so all callers
                // share one Java object.
                if (instance == null)
                {
                    instance = new NativeAndroidBridge();
                }
                return instance;
            }
        }

        public void BuildGPS()
        {
            nativeClass.Call("BuildGPS");
        }

        public void ConnectToGPS()
        {
            nativeClass.Call("ConnectToGPS");
        }

        public void DisconectFromGPS()
        {
            nativeClass.Call("DisconectFromGPS");
        }

        public void SubmitScore(string boardId, long score)
        {
            // The long maps to a Java long argument.
            nativeClass.Call("SubmitScore", boardId, score);
        }

        public void ShowLeaderboard(string boardId)
        {
            nativeClass.Call("ShowLeaderboard", boardId);
        }

        public void SendPacket(string data)
        {
            nativeClass.Call("SendPacket", data);
        }

        /// <summary>
        /// Generic call to a Java method with no arguments, used by NativeAndroidAdsController with
        /// its method names.
        /// </summary>
        public void Call(string method)
        {
            nativeClass.Call(method);
        }

        public void InviteFriends(string timer)
        {
            nativeClass.Call("InviteFriends", timer);
        }
    }
}
