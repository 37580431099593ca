// Stand-in for the iTween plug-in (not the plug-in, and not its code): the tweens that this
// project's scripts call, written from those calls. A tween is a component on the object it moves,
// run by the host's frames, and it ends with that object.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad,
        easeOutSine
    }

    Vector3 from;
    Vector3 to;
    float time;
    float elapsed;
    EaseType easeType;
    float shakeX;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    // Moves the object to the world position over the time.
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.from = target.transform.position;
        tween.to = (Vector3)args["position"];
        tween.time = (float)args["time"];
        tween.easeType = (EaseType)args["easetype"];
    }

    // Shakes the object along x for the time, then leaves it where it was.
    public static void ShakePosition(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.from = tween.to = target.transform.position;
        tween.time = (float)args["time"];
        tween.shakeX = (float)args["x"];
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = Mathf.Clamp01(elapsed / time);
        float eased = easeType == EaseType.easeInQuad ? t * t : Mathf.Sin(t * Mathf.PI / 2);
        transform.position = Vector3.Lerp(from, to, eased) + Random.Range(-shakeX, shakeX) * (1 - t) * Vector3.right;
        if (t >= 1)
        {
            Destroy(this);
        }
    }

    void OnDisable()
    {
        Destroy(this);
    }
}
