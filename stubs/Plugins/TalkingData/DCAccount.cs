// Stands in for TalkingData's DCAccount: the account logged in to the analytics. Nothing is sent; the calls are logged.
using UnityEngine;

public static class DCAccount
{
    public static void login(string accountId)
    {
        Debug.Log("DCAccount login: " + accountId);
    }

    public static void logout()
    {
        Debug.Log("DCAccount logout");
    }
}
