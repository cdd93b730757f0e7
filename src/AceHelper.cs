using System.Collections;
using UnityEngine;

public static class AceHelper
{
    public static T GetOneFromArray<T>(T[] array)
    {
        return array[Random.Range(0, array.Length)];
    }

    /// <summary>
    /// A coroutine that waits the given seconds of scaled time, then calls back.
    /// </summary>
    public static IEnumerator waitThenCallback(float seconds, System.Action callback)
    {
        yield return new WaitForSeconds(seconds);
        callback();
    }
}
