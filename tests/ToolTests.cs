/*
 * Tests the BeltaVel.Tool helpers outside gameplay. It checks AppLog's output, which depends on
 * registration and is coloured by module, and AppDataRecording's registration and event posts to a
 * local HttpListener. It also checks that CoroutineTool's host object is rebuilt after a scene
 * load. Console output is redirected to read what the tools print, and Host.Frame advances frames
 * for their coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading;
using System.Threading.Tasks;
using BeltaVel.Tool;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ToolTests
{
    [Fact]
    public void AppLogPrintsOnceRegisteredInTheColourOfTheModule()
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        string received = null;
        AppLog.Event_AppLogOutput = text => received = text;
        try
        {
            // Before registration, Log prints nothing but Warning does. The registered item names
            // this device, so a "net" log is wrapped in that module's colour ((1, 0.5, 0) prints
            // as #ff8000) at size 14, and it goes to both the console and Event_AppLogOutput.
            AppLog.Log("hidden");
            AppLog.Warning("careful");
            AppLog.Registered(new List<LogRegisteredItem> { new LogRegisteredItem { outputPersonName = "ann", machineCode = SystemInfo.deviceUniqueIdentifier,
                moduleGrouping = new List<string> { "net" }, colorGrouping = new List<Color> { new Color(1, 0.5f, 0) } } }, true);
            AppLog.Log("connected", "net");
            Assert.Equal("<color=#ff8000><size=14>connected</size></color>", received);
            // An explicit size and colour name replace the defaults.
            AppLog.Log("plain", 20, "red");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Equal("careful\n<color=#ff8000><size=14>connected</size></color>\n<color=red><size=20>plain</size></color>\n", printed.ToString());
    }

    [Fact]
    public void AppLogOfADeviceThatNoItemNamesIsDefaultAndWhite()
    {
        // A fresh copy of the library, as AppLog registers once a process.
        Assembly fresh = new AssemblyLoadContext("fresh", true).LoadFromAssemblyPath(typeof(AppLog).Assembly.Location);
        Type appLog = fresh.GetType("AppLog");
        object noItems = Activator.CreateInstance(typeof(List<>).MakeGenericType(fresh.GetType("LogRegisteredItem")));
        // A registration with an empty item list still lets logs through, in white at size 14.
        appLog.GetMethod("Registered").Invoke(null, new[] { noItems, true });
        string received = null;
        appLog.GetField("Event_AppLogOutput").SetValue(null, (Action<string>)(text => received = text));
        appLog.GetMethod("Log", new[] { typeof(object), fresh.GetType("UnityEngine.Object") }).Invoke(null, new object[] { "hello", null });
        Assert.Equal("<color=white><size=14>hello</size></color>", received);
    }

    static int FreePort()
    {
        // Port 0 lets the system choose a free port. The number is read and the listener is
        // released for the test to use.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    static void Frames(Func<bool> done, int most = 1000)
    {
        // Runs up to the given number of frames, 5 ms apart, and stops early once done returns
        // true.
        for (int i = 0; i < most && !done(); i++)
        {
            Host.Frame();
            Thread.Sleep(5);
        }
    }

    [Fact]
    public void AppDataRecordingRegistersThenPostsEventsToTheUrl()
    {
        string server = "http://127.0.0.1:" + FreePort() + "/";
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(server);
        listener.Start();
        List<string> posts = new List<string>();
        Task.Run(() =>
        {
            // Records each request body under the lock and closes the response, so the client's
            // request finishes.
            while (listener.IsListening)
            {
                HttpListenerContext request = listener.GetContext();
                lock (posts)
                {
                    posts.Add(new StreamReader(request.Request.InputStream).ReadToEnd());
                }
                request.Response.Close();
            }
        });
        int Posted() { lock (posts) { return posts.Count; } }
        // Each finished request logs 请求成功 (succeeded) or 请求失败 (failed).
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        int finished = 0;
        // Each call expects one more finished request and runs frames until the console holds that
        // many 请求 markers.
        void Finish()
        {
            finished++;
            Frames(() => printed.ToString().Split("请求").Length - 1 == finished);
        }

        AppDataRecording.url = server;
        // An event sent before any registration is not posted, and neither is one sent after a
        // registration that failed on an empty url.
        AppDataRecording.SendEvent("before registration");
        AppDataRecording.url = "";
        AppDataRecording.Initialization();
        Finish();
        AppDataRecording.url = server;
        AppDataRecording.SendEvent("after a failed registration");
        Frames(() => false, 60);
        Assert.Equal(0, Posted());
        AppDataRecording.Initialization();
        Finish();
        AppDataRecording.SendEvent("won");
        Finish();
        // Registration posts the system, identifier and version fields, and each event posts its
        // name.
        Assert.Equal(new[] { "system=IOS&identifier=com.caps.climb&version=1.0", "eventName=won" }, posts);
        // A fresh port that nothing listens on makes the event fail. After that the next event is
        // not posted, so the count stays 2.
        AppDataRecording.url = "http://127.0.0.1:" + FreePort() + "/";
        AppDataRecording.SendEvent("unreachable");
        Finish();
        AppDataRecording.url = server;
        AppDataRecording.SendEvent("after a failed event");
        Frames(() => false, 60);
        Console.SetOut(console);
        Assert.Equal(2, Posted());
        Assert.Equal("请求失败\n请求成功\n请求成功\n请求失败\n", printed.ToString());
        listener.Stop();
    }

    [Fact]
    public void CoroutineToolMakesItsHostAnewAfterASceneLoad()
    {
        int steps = 0;
        IEnumerator Count()
        {
            // The yield delays the increment to the next frame, so one Host.Frame gives 1.
            yield return null;
            steps++;
        }
        CoroutineTool.DoCoroutine(Count());
        Host.Frame();
        Assert.Equal(1, steps);
        UnityEngine.Object first = UnityEngine.Object.FindObjectOfType(typeof(CoroutineTool));
        Host.scenes["Empty"] = () => { };
        // Loading a registered empty scene destroys the first host. The next DoCoroutine creates a
        // new host and still runs.
        SceneManager.LoadScene("Empty");
        Host.Frame();
        Assert.True(first == null);
        CoroutineTool.DoCoroutine(Count());
        Host.Frame();
        Assert.Equal(2, steps);
        Assert.True(UnityEngine.Object.FindObjectOfType(typeof(CoroutineTool)) != null);
    }
}
