/*
 * Creates an extra empty scene for manager objects and moves objects into it on request.
 * CreateManagerScene is a coroutine: it creates the scene, waits until it is loaded, makes the
 * previously active scene active again, sets IsLoaded and then runs the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dranonor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Serialization;


namespace Dranonor
{
    public static class GameManager
    {
        private static bool isLoaded;

        public static bool IsLoaded
        {
            get { return isLoaded; }
        }

        internal static IEnumerator CreateManagerScene(Action onCompleate)
        {
            var current = SceneManager.GetActiveScene();
            _scene = SceneManager.CreateScene("Manager_Scene");
            yield return new WaitWhile(() => _scene.isLoaded == false);
            // Keeps the scene that was active before the call as the active scene, so scene
            // lookups elsewhere still find the content scene.
            SceneManager.SetActiveScene(current);
            isLoaded = true;
            onCompleate?.Invoke();
        }

        private static Scene _scene;
        internal static void Set(GameObject gameObject)
        {
            // Before CreateManagerScene has finished, isLoaded is false and the object stays in
            // its current scene.
            if (_scene != null && _scene.isLoaded)
            SceneManager.MoveGameObjectToScene(gameObject, _scene);
        }
        
        
    }
}
