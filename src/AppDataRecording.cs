/*
 * Registers the app with a server by posting its platform, identifier and version, and after a
 * successful reply posts named events to the same address. Each request runs as a coroutine
 * through CoroutineTool, and every reply, whether to registration or to an event, rewrites the
 * shared isRecording flag, so SendEvent posts nothing until Initialization has succeeded and stops
 * after any failed post.
 */
using BeltaVel.Tool;
using System;
using System.Collections;
using UnityEngine;

public class AppDataRecording
{
    static bool isRecording = false;
    public static string url = "";
    static string gameId = Application.identifier;
    /// <summary>
    /// Read once when the class is first used; it holds Application.version via SdkToU3d.
    /// </summary>
    static string ver = SdkToU3d.GetTheVersionNumber();

    public static void Initialization()
    {
        WWWForm form = new WWWForm();
        form.AddField("system", "IOS");
        form.AddField("identifier", Application.identifier);
        form.AddField("version", ver);

        // The caller points url at the analytics server before this runs.
        WWW www = new WWW(url, form);
        CoroutineTool.DoCoroutine(DoRequestWithTag(www, null));
    }
    static IEnumerator DoRequestWithTag(WWW www, Action<bool, object> callBack)
    {
        yield return www;
        bool isSucceed = string.IsNullOrEmpty(www.error);
        string response = isSucceed ? www.text :www.error;
        www.Dispose();
        if (isSucceed)
        {
            Debug.Log("请求成功" +response);
            isRecording = true;
        }
        else
        {
            Debug.Log("请求失败");
            isRecording = false;
        }

        if (callBack != null)
        {
            callBack(isSucceed, response);
        }
    }
    public static void SendEvent(string message)
    {
        if (isRecording)
        {
            WWWForm form = new WWWForm();
            form.AddField("eventName", message);
           

            WWW www = new WWW(url, form);
            CoroutineTool.DoCoroutine(DoRequestWithTag(www, null));
        }
    }
}
