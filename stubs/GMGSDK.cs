// Stand-in for the GMGSDK ad and analytics SDK (a service, not rebuilt): the logs go to Debug.Log,
// and a video or screen ad "plays" at once and reports watched to the end, unless a test sets
// videoFails.
using System;
using UnityEngine;

public enum PushType
{
    Video
}

public enum AdPlayResultCode
{
    Success,
    Failed
}

public static class GMGSDK
{
    /// <summary>Set by a test to make the next videos end unwatched.</summary>
    public static bool videoFails;

    public static void SendPageLog(bool isEvent, string from, string to, string extra)
    {
        Debug.Log("GMGSDK page " + from + " -> " + to + " " + extra);
    }

    public static void SendConsumeLog(bool paid, int amount, int count, int price, int item)
    {
        Debug.Log("GMGSDK consume " + paid + " " + amount + " " + count + " " + price + " " + item);
    }

    public static void SetIsVIP(bool isVip)
    {
        Debug.Log("GMGSDK vip " + isVip);
    }

    public static void ShowAdAndVideo(int pos, Action<bool, PushType, AdPlayResultCode, int> onEnd)
    {
        Debug.Log("GMGSDK video at " + pos);
        onEnd(!videoFails, PushType.Video, videoFails ? AdPlayResultCode.Failed : AdPlayResultCode.Success, 0);
    }
}
