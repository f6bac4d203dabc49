// Stands in for the TalkingData analytics agent: the game only initialises it. Nothing is sent; the call is logged.
using UnityEngine;

public class DCAgent
{
    static DCAgent ms_instance;

    public static DCAgent getInstance()
    {
        if (ms_instance == null)
        {
            ms_instance = new DCAgent();
        }
        return ms_instance;
    }

    public void initWithAppIdAndChannelId(string appId, string channelId)
    {
        Debug.Log("DCAgent init: app " + appId + ", channel " + channelId);
    }
}
