// Stand-in for iTween, the tweening library: Hash and ValueTo with the keys the menu uses. As in the
// library, the tween is a script added to its target, so the player loop runs it frame by frame.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInOutExpo }

    Hashtable args;
    float elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>
    /// Moves a value from "from" to "to" over "time" seconds, sending each value to the target's
    /// "onupdate" method and calling "oncomplete" once at the end.
    /// </summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        target.AddComponent<iTween>().args = args;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float from = (float)args["from"], to = (float)args["to"];
        float t = Math.Min(elapsed / (float)args["time"], 1);
        gameObject.SendMessage((string)args["onupdate"], t < 1 ? EaseInOutExpo(from, to, t) : to);
        if (t < 1)
            return;
        gameObject.SendMessage((string)args["oncomplete"], null);
        Destroy(this);
    }

    static float EaseInOutExpo(float from, float to, float t)
    {
        float half = (to - from) / 2;
        return t < 0.5f
            ? from + half * (float)Math.Pow(2, 20 * t - 10)
            : from + half * (2 - (float)Math.Pow(2, 10 - 20 * t));
    }
}
