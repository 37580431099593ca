/*
 * Static entry points the game calls for platform features such as purchases, sharing, ratings,
 * score reporting and page tracking. Every void method here has an empty body, so calls return
 * without effect, and each value method returns a fixed or pass-through result: empty strings for
 * the ad code and device language, "CN" for the country, the given host for the IPv6 lookup, false
 * for the comment button, and Application.version for the version number.
 */
using UnityEngine;

public static class SdkToU3d
{
    public static void GetFacebookHeadUrlInfo(string userId)
    {
    }
    public static void ShowPost()
    {
    }
    public static void ShowHelp()
    {
    }
    public static void ShowSugges(string userId)
    {
    }

    public static void GetBuyPrice(string phpHost)
    {
    }
    public static void ReportScore(int score)
    {

    }
    public static void SendEmail()
    {

    }

    /// <summary>
    /// Optional arguments default to an empty product name and a pay type of "DEFAULT"; the body is
    /// empty, so nothing is bought.
    /// </summary>
    public static void Buy(int productIndex, string level, string productname = "", string payTpye = "DEFAULT")
    {

    }
    public static void ActivityPurchase(int activityId, string level, string productname = "", string payTpye = "DEFAULT")
    {

    }
    public static void EnterGame(string uid, string level, bool isDebugMode, string phpHost)
    {

    }
    public static void FacebookLogin()
    {

    }
    public static void FacebookShare()
    {

    }
    public static void FacebookShareCapture(string filePath)
    {

    }
    public static void GetFaceBookFriendList(string userId)
    {

    }
    public static void RateUs()
    {

    }
    public static string GetADCode()
    {
        return "";
    }
    public static string GetCountryAbbreviation()
    {
        return "CN";
    }
    public static string GetEquipmentLanguage()
    {
        return "";
    }
    public static void GetGameCenterName()
    {

    }
    public static void OpenGameCenter()
    {

    }
    public static string GetIPV6Address(string host)
    {
        return host;
    }
    /// <summary>
    /// AppDataRecording reads this once into its static ver field and posts it as the version
    /// field.
    /// </summary>
    public static string GetTheVersionNumber()
    {
        return Application.version;
    }
    public static void SaveAccountImage(string filePath)
    {
    }
    public static void TrackPageBeginWithName(string pageName)
    {
    }
    public static void TrackPageEndWithName(string pageName)
    {
    }
    public static void TrackButtonActionWithName(string buttonName)
    {
    }
    public static void MobileVibrate()
    {
    }
    public static void ReportScoreByGameMode(int gameMode, int score)
    {
    }
    public static void Share()
    {
    }
    public static void WeChatShare()
    {
    }
    public static void WeChatShareWithScore(int score)
    {
    }
    public static void FacebookInviteFriends()
    {
    }
    public static void ShowUnityAds()
    {
    }
    public static bool GetIfHaveACommentButton()
    {
        return false;
    }
}
