// Stand-in for the iTween add-on, which no registry serves: own code written from its one caller.
// MoveTo moves an object to "position" over "time" seconds with a spring ease that overshoots and
// settles.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { spring }

    Vector3 from, to;
    float duration, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.from = target.transform.position;
        tween.to = (Vector3)args["position"];
        tween.duration = Convert.ToSingle(args["time"]);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = duration > 0 ? MathF.Min(elapsed / duration, 1) : 1;
        float eased = 1 - (1 - t) * (1 - t) * MathF.Cos(3 * MathF.PI * t);
        transform.position = from + (to - from) * eased;
        if (t >= 1) enabled = false;
    }
}
