/*
 * Loads a scene additively only when no loaded scene has the same name. The loop stops at the
 * first match. Scene.name carries no path or extension, so scenes sharing a file name in different
 * folders count as the same.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Dranonor
{
    public static class NSceneManager
    {
        /// <summary>
        /// シーンが存在するかチェック
        /// </summary>
        public static void LoadSceneIfNotAlreadyLoaded(string sceneName)
        {
            bool sceneFound = false;
            for (int i = 0; i < SceneManager.sceneCount; i++)
            {
                if (SceneManager.GetSceneAt(i).name == sceneName)
                {
                    sceneFound = true;
                    break;
                }
            }

            if (!sceneFound)
            {
                SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
            }
        }
    }
}
