/*
 * Reads JSON into objects with JsonUtility, from either a Resources asset or a file under
 * Application.dataPath. It also writes objects back as indented JSON to such a file.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace Dranonor
{
    public class NJson 
    {
        /// <summary>
        /// リソースフォルダにあるjsonを取得する
        /// </summary>
        public static T ReadJsonResources<T>(string resourcesPath)
        {
            // The path is relative to a Resources folder and has no extension. For a TextAsset,
            // ToString returns its text, which is then parsed.
            var jsonFile = Resources.Load(resourcesPath);
            return JsonUtility.FromJson<T>(jsonFile.ToString());
        }
        
        
        /// <summary>
        /// アプリケーションフォルダにあるjsonを取得する
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public static T ReadJsonAppFile<T>(string filepath)
        {
            // filepath is joined to Application.dataPath with '/', so it must be relative, e.g.
            // "data/config.json".
            FileInfo fileInfo = new FileInfo(Application.dataPath + "/" + filepath);
            string jsonData = "";
            
            try
            {
                using (StreamReader sr = new StreamReader(fileInfo.OpenRead(), Encoding.UTF8))
                {
                    jsonData = sr.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                // On any read failure the message is logged and the JSON form of default(T) is
                // parsed instead of throwing; for a struct T this gives all-default fields.
                Debug.Log(e.Message);
                jsonData = JsonUtility.ToJson(default(T));
            }

            return JsonUtility.FromJson<T>(jsonData);
        }

        /// <summary>
        /// アプリケーションフォルダにjsonを保存する
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="filepath"></param>
        /// <param name="saveData"></param>
        public static void SaveJsonAppFile<T>(string filepath,T saveData)
        {
            string saveFile = Application.dataPath + "/" + filepath;
            string saveDataJson = JsonUtility.ToJson(saveData,true);
            // append is false, so an existing file is overwritten, and the writer is flushed and
            // closed before returning.
            StreamWriter streamWriter = new StreamWriter(saveFile, false);
            streamWriter.Write(saveDataJson);
            streamWriter.Flush();
            streamWriter.Close();
        }
    }
}
