// Stand-in for the Unity engine (not the engine, and not its code): the components, assets, saved
// values, scenes, UI and web requests that this project's scripts call, written from those calls.
// Art and sound are blank placeholders named by their path; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Camera : Component
    {
        public static Camera main => Object.FindObjectOfType(typeof(Camera)) as Camera;

        public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioSource : Component
    {
        public bool isPlaying;

        public void Play() => isPlaying = true;

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public class ParticleSystem : Component
    {
        public Color startColor;
    }

    public class Animator : Component
    {
        // A stand-in animation is instant: it ends at once with the animation event of its own name.
        public void SetTrigger(string name) => gameObject.SendMessage(name);
    }

    public static class Resources
    {
        // A prefab that the host holds under the path, else a blank placeholder named by the path.
        public static T Load<T>(string path) where T : Object
        {
            if (!Host.assets.ContainsKey(path))
            {
                if (typeof(T) == typeof(GameObject))
                {
                    Host.Asset(path, new GameObject(path));
                }
                else
                {
                    Host.assets[path] = Activator.CreateInstance<T>();
                    Host.assets[path].name = path;
                }
            }
            return (T)Host.assets[path];
        }
    }

    // Saved values, kept in a file in the working folder so they last between runs.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static readonly Dictionary<string, int> values = File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int value) ? value : defaultValue;

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        static void Save() => File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    // Posts the form over HTTP for real; error is null on success, text is the answer. Dispose
    // releases the answer.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task request;
        HttpResponseMessage response;

        public string text { get; private set; }
        public string error { get; private set; }

        public WWW(string url, WWWForm form)
        {
            request = Task.Run(async () =>
            {
                try
                {
                    response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                    text = await response.Content.ReadAsStringAsync();
                    error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception exception)
                {
                    error = exception.Message;
                }
            });
        }

        public override bool keepWaiting => !request.IsCompleted;

        public void Dispose() => response?.Dispose();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Ends the current scene's objects (not DontDestroyOnLoad ones) and builds the named scene
        // that the host holds, at the end of this frame.
        public static void LoadScene(string sceneName) => Host.nextScene = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}
