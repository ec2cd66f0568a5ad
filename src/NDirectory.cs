/*
 * Creates a directory only when none exists at the path, so callers get a DirectoryInfo only for
 * folders made by this call.
 */
using System.IO;
using UnityEngine;

public static class NDirectory
{
    /// <summary>
    /// 安全にディレクトリ作成を行います
    /// </summary>
    /// <returns>既に存在した場合はnull</returns>
    public static DirectoryInfo SafeCreateDirectory(string path)
    {
        if (Directory.Exists(path))
        {
            return null;
        }
        return Directory.CreateDirectory(path);
    }
}
