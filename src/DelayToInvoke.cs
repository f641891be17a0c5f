using System;
using System.Collections;
using UnityEngine;

public class DelayToInvoke
{
    /// <summary>
    /// A coroutine that waits delaySeconds, then runs action.
    /// </summary>
    public static IEnumerator DelayToInvokeDo(Action action, float delaySeconds)
    {
        yield return new WaitForSeconds(delaySeconds);
        action();
    }
}
