// Stand-in for the tween library: MoveTo puts the object at its target at once (world or local,
// "x" alone included); MoveBy and RotateBy are only looped by the scripts, which leaves no lasting
// change, so they change nothing here.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
    public enum EaseType
    {
        linear,
        easeOutQuint
    }

    public enum LoopType
    {
        pingPong
    }

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        bool local = args.ContainsKey("islocal") && (bool)args["islocal"];
        Vector3 to = local ? target.transform.localPosition : target.transform.position;
        if (args.ContainsKey("position"))
        {
            to = (Vector3)args["position"];
        }
        if (args.ContainsKey("x"))
        {
            to.x = Convert.ToSingle(args["x"]);
        }
        if (local)
        {
            target.transform.localPosition = to;
        }
        else
        {
            target.transform.position = to;
        }
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
    }

    public static void RotateBy(GameObject target, Hashtable args)
    {
    }
}
