/*
 * Looks up a live UnityEngine.Object by instance ID by using reflection to invoke
 * UnityEngine.Object's non-public static FindObjectFromInstanceID.
 */
using UnityEngine;
using System;
using System.Reflection;

namespace Dranonor
{
    public static class NDataGet
    {
        /// <summary>
        /// UnityEngine.Object版
        /// </summary>
        public static T FindObjectFromInstanceID<T>(int instanceId)
        {
            try
            {
                var uObjType = typeof(UnityEngine.Object);
                BindingFlags bindFlag = (BindingFlags.NonPublic | BindingFlags.InvokeMethod | BindingFlags.Static);

                var uObj = uObjType.InvokeMember("FindObjectFromInstanceID", bindFlag, null, null, new object[] { instanceId });

                // A null result, or one not of type T, yields default; any reflection or
                // invocation exception is logged and also yields default.
                return uObj is T t ? t : default;
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
            }

            return default;
        }
    }
}
