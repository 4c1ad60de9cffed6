// Stand-in for the Facebook sign-in SDK (Facebook.Unity): nobody is signed in here, and a sign-in
// answers that it is not available.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public interface ILoginResult
    {
        string Error { get; }
        bool Cancelled { get; }
    }

    public static class FB
    {
        public static bool IsLoggedIn => false;

        public static void Init(Action onInitComplete) => onInitComplete();

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions, Action<ILoginResult> callback) => callback(new LoginResult());

        class LoginResult : ILoginResult
        {
            public string Error => "sign-in is not available here";
            public bool Cancelled => false;
        }
    }
}
