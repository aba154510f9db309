// Stands in for the iTween library: ValueTo sends a value moving from "from" to "to" over "time" seconds of scaled time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Hashtable args;
    float elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        target.AddComponent<iTween>().args = args;
    }

    void Update()
    {
        float from = Convert.ToSingle(args["from"]), to = Convert.ToSingle(args["to"]), time = Convert.ToSingle(args["time"]);
        elapsed += Time.deltaTime;
        float part = time > 0f ? Mathf.Clamp(elapsed / time, 0f, 1f) : 1f;
        gameObject.SendMessage((string)args["onupdate"], from + (to - from) * part);
        if (part < 1f) return;
        gameObject.SendMessage((string)args["oncomplete"]);
        Destroy(this);
    }
}
