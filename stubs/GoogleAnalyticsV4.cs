// Stand-in for the Google Analytics plugin (GoogleAnalyticsV4 and its hit builders): each hit is
// printed as "analytics: ...", and none is sent.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void LogScreen(string title) => Debug.Log("analytics: screen " + title);

    public void LogSocial(SocialHitBuilder builder) => Debug.Log("analytics: social " + builder.network + " " + builder.campaign);

    public void LogEvent(EventHitBuilder builder) => Debug.Log("analytics: event " + builder.campaign);
}

public class SocialHitBuilder
{
    internal string network, campaign;

    public SocialHitBuilder SetSocialNetwork(string value)
    {
        network = value;
        return this;
    }

    public SocialHitBuilder SetCampaignName(string value)
    {
        campaign = value;
        return this;
    }
}

public class EventHitBuilder
{
    internal string campaign;

    public EventHitBuilder SetCampaignName(string value)
    {
        campaign = value;
        return this;
    }
}
