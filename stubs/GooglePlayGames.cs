// Stand-in for the Play Games sign-in SDK (GooglePlayGames, GooglePlayGames.BasicApi): its
// configuration and activation do nothing here.
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}

namespace GooglePlayGames
{
    public static class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
        }

        public static void Activate()
        {
        }
    }
}
