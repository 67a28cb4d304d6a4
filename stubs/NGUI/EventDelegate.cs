// Stand-in for NGUI's EventDelegate (with this game's additions: sExecuteDelegate and the input block):
// a call to a method named on a target (as set in the inspector) or to a Callback.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    public MonoBehaviour target;
    public string methodName;
    public bool oneShot;
    Callback mCallback;

    // The game's addition: told of each button press while set (the tutorials' OnButtonClicked).
    public static MonoBehaviour sExecuteDelegate;
    // The game's addition: while not null, only the object of this name takes taps ("" blocks all).
    static string sInputBlockName;

    // A fresh engine (Player.Reset) starts with no block, no listener and no panel init listeners.
    [ModuleInitializer]
    internal static void HookReset()
    {
        Player.ResetStatics += () =>
        {
            sExecuteDelegate = null;
            sInputBlockName = null;
            UIPanel.ClearInitEvent();
        };
    }

    public EventDelegate() { }
    public EventDelegate(Callback call) { mCallback = call; }
    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

    public bool Execute()
    {
        if (mCallback != null)
        {
            mCallback();
            return true;
        }
        if (target == null || string.IsNullOrEmpty(methodName)) return false;
        MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
        if (method == null)
        {
            Debug.LogError("EventDelegate: " + target.GetType().Name + " has no method " + methodName);
            return false;
        }
        method.Invoke(target, null);
        return true;
    }

    public bool Equals(Callback call) { return mCallback != null && mCallback.Equals(call); }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray())
        {
            if (del == null) continue;
            del.Execute();
            if (del.oneShot) list.Remove(del);
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot = false)
    {
        foreach (EventDelegate del in list)
        {
            if (del != null && del.Equals(callback)) return del;
        }
        EventDelegate added = new EventDelegate(callback);
        added.oneShot = oneShot;
        list.Add(added);
        return added;
    }

    public static void ActiveInputBlock(string name) { sInputBlockName = name ?? string.Empty; }

    public static void DeactiveInputBlock() { sInputBlockName = null; }

    // Whether a tap on this object is kept from its delegates by an active block.
    public static bool IsInputBlocked(GameObject sender)
    {
        return sInputBlockName != null && (sender == null || sender.name != sInputBlockName);
    }

    // Tells sExecuteDelegate that the named object's delegates ran.
    public static void NotifyExecuted(GameObject sender)
    {
        MonoBehaviour listener = sExecuteDelegate;
        if (listener == null) return;
        MethodInfo method = listener.GetType().GetMethod("OnButtonClicked", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof(string) }, null);
        if (method != null) method.Invoke(listener, new object[] { sender.name });
    }
}
