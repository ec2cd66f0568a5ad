/*
 * Saves and loads JsonUtility data in a relative directory named "save" followed by the static
 * _steamID. Data can optionally be stored as a base64 payload preceded by a salted Hash128 line,
 * which LoadData checks. SteamSaveData and SteamLoadData set _steamID before delegating, and
 * SaveData and LoadData both reset it to empty. An ID therefore applies to one call only, and
 * plain calls use "save".
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Dranonor
{
    /// <summary>
    /// セーブ関係をまとめたクラス
    /// </summary>
    public static class NJsonSave
    {
        private const string SaveSalt = "SAVE_SALT_PLACEHOLDER";

        private static string _steamID = "";

        /// <summary>
        /// With an id of "123" the directory is "save123". The path is relative, so it resolves
        /// against the process working directory.
        /// </summary>
        private static string SaveDirPath
        {
            get { return "save" + _steamID; }
        }
        
        /// <summary>
        /// データのセーブ処理
        /// </summary>
        /// <param name="fileName">Filename.</param>
        /// <param name="saveData">Save data.</param>
        /// <param name="hashFlg">JSON書き込んだ情報データをHASH化するかどうか</param>
        public static void SaveData<T>(string fileName, T saveData, bool hashFlg = true)
        {
            string filePath = SaveDirPath + "/" + fileName;
            // The directory is made before the writer opens, since StreamWriter does not create
            // missing folders.
            NDirectory.SafeCreateDirectory(Path.GetDirectoryName(filePath));

            var json = JsonUtility.ToJson(saveData);
            StreamWriter streamWriter = new StreamWriter(filePath);

            if (hashFlg)
            {
                // Base64 contains no line breaks, so the payload stays on one line and LoadData
                // can split the hash and payload with ReadAllLines.
                json = Convert.ToBase64String(Encoding.UTF8.GetBytes(json));
                json = Hash128.Compute(json + SaveSalt).ToString() + Environment.NewLine + json;
            }

            streamWriter.Write(json);
            streamWriter.Flush();
            streamWriter.Close();

            // Cleared after writing so the id set by SteamSaveData does not carry into later
            // calls.
            _steamID = "";
        }

        /// <summary>
        /// Steam用のデータに保存を行います。
        /// </summary>
        /// <param name="saveData"></param>
        /// <param name="steamId"></param>
        public static void SteamSaveData<T>(string fileName, T saveData, string steamId)
        {
            _steamID = steamId;

            SaveData(fileName, saveData, true);
        }

        public static T LoadData<T>(string fileName, bool hashFlg = true)
        {
            string ReadText(string iPath)
            {
                // FileShare.ReadWrite lets the file be read while another handle has it open for
                // writing.
                using (var fileStream = new FileStream(iPath,
                           FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (var streamReader = new StreamReader(fileStream, Encoding.UTF8))
                    {
                        return streamReader.ReadToEnd();
                    }
                }
            }

            string filePath = SaveDirPath + "/" + fileName;
            // Cleared once the path is built, because the id has already been read into filePath.
            _steamID = "";

            // A file saved with hashFlg false must be loaded with it false. Such a file is a
            // single JSON line, so the hashed branch returns default for it.
            if (!hashFlg && File.Exists(filePath))
            {
                return JsonUtility.FromJson<T>(ReadText(filePath));
            }
            else if (File.Exists(filePath))
            {
                // Lines past the second are ignored. A missing file, an empty file, a single line
                // or a mismatched hash all end in default.
                string[] data = File.ReadAllLines(filePath);
                if (data.Length <= 0) return default;

                if (data.Length > 1)
                {
                    // The salt is appended to the base64 text exactly as in SaveData, so any
                    // change to either line makes the hashes differ.
                    if (Hash128.Compute(data[1] + SaveSalt).ToString() == data[0])
                    {
                        byte[] b = Convert.FromBase64String(data[1]);
                        return JsonUtility.FromJson<T>(Encoding.UTF8.GetString(b));
                    }
                }
            }
            
            return default;
        }

        /// <summary>
        /// Steam用のデータを取得します。
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="steamId"></param>
        /// <returns></returns>
        public static T SteamLoadData<T>(string fileName, string steamId)
        {
            _steamID = steamId;

            return LoadData<T>(fileName);
        }
    }
}
