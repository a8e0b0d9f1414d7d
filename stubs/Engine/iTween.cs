// Stand-in for the iTween animation script: ScaleTo sets the scale it is given at once.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
    public enum EaseType { easeOutExpo }

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        var scale = target.transform.localScale;
        target.transform.localScale = new Vector3(Get(args, "x", scale.x), Get(args, "y", scale.y), Get(args, "z", scale.z));
    }

    static float Get(Hashtable args, string key, float current) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : current;
}
