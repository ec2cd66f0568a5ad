/*
 * WaitFixedTime yields one frame at a time until the summed Time.deltaTime reaches sec. It uses
 * scaled time, so it stalls while Time.timeScale is 0, and a sec of zero or less ends without
 * yielding.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Dranonor
{

    public static class NCoroutine
    {

        public static IEnumerator WaitFixedTime(float sec)
        {
            float ckTime = 0;
            while (ckTime < sec)
            {
                ckTime += Time.deltaTime;
                yield return null;
            }
        }
    }
}
