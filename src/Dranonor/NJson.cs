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
            FileInfo f1 = new FileInfo(Application.dataPath + "/" + filepath);
            string SavejsonData = "";
            
            try
            {
                using (StreamReader sr = new StreamReader(f1.OpenRead(), Encoding.UTF8))
                {
                    SavejsonData = sr.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
                SavejsonData = JsonUtility.ToJson(default(T));
            }

            return JsonUtility.FromJson<T>(SavejsonData);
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
            StreamWriter streamWriter = new StreamWriter(saveFile, false);
            streamWriter.Write(saveDataJson);
            streamWriter.Flush();
            streamWriter.Close();
        }
    }
}
