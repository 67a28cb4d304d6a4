// Stands in for the Java half of the Android plug-in: its answers reach the C# side a frame later, as Unity
// delivers a plug-in's message on the main thread after the call that asked for it has returned.
using System;
using System.Collections;
using UnityEngine;

internal static class AN_Java
{
    public static void Answer(MonoBehaviour host, Action answer)
    {
        host.StartCoroutine(AnswerNextFrame(answer));
    }

    private static IEnumerator AnswerNextFrame(Action answer)
    {
        yield return null;
        answer();
    }
}
