/*
 * Random helpers and delayed calls for any MonoBehaviour; the random ones ignore the behaviour.
 */
using System.Collections;
using UnityEngine;

public static class MonoBehaviourExtension
{
    public static int RandomRange(this MonoBehaviour behaviour, int min, int max)
    {
        // The int Range excludes max, while the float one includes it.
        return Random.Range(min, max);
    }

    public static float RandomRange(this MonoBehaviour behaviour, float min, float max)
    {
        return Random.Range(min, max);
    }

    public static void DelayInvoke(this MonoBehaviour behaviour, float seconds, System.Action action)
    {
        // Runs as a coroutine on the behaviour, so deactivating or destroying it drops the call.
        behaviour.StartCoroutine(DelayInvokeRoutine(seconds, action));
    }

    private static IEnumerator DelayInvokeRoutine(float seconds, System.Action action)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }
}
