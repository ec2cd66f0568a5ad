/*
 * Holds a tree of directory names, stored as PathData nodes serialized as "PathDatas", "Name" and
 * "Files", and resolves slash-separated directory paths against it. GetPaths walks down the tree
 * one segment at a time through nodes that have children. It then returns dirPath + "/" + each
 * child name of the final node. AddResoucesPathData grafts another tree's top level under a new
 * root name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Dranonor._DataBase
{
    [Serializable]
    public class ResoucesPathDatas
    {
        [DataMember(Name = "PathDatas")]
        public List<PathData> PathDatas = new List<PathData>();

        /// <summary>
        /// Pathを取得
        /// </summary>
        /// <param name="dirPath"></param>
        /// <returns></returns>
        public List<string> GetPaths(string dirPath)
        {
            List<string> paths = new List<string>();

            string[] dirs = dirPath.Split("/");

            // The first segment is matched only among top-level nodes that have children.
            var pathData = PathDatas.FirstOrDefault(x => x.Name == dirs[0] && x.PathDatas.Count != 0);

            //パスが見つかりませんでした！読み込みなおしてください！
            if (pathData == null)
            {
                return paths;
            }

            // Starts at the second segment, so a one-segment path returns an empty list. Example:
            // "Audio/BGM" with Audio→BGM→[a, b] yields "Audio/BGM/a" and "Audio/BGM/b".
            for (int i = 1; i < dirs.Length; i++)
            {
                var pathData2 = pathData.PathDatas.FirstOrDefault(x => x.Name == dirs[i] && x.PathDatas.Count != 0);


                //パスが見つけられなかったら中断
                if (pathData2 == null)
                {
                    // A missing or childless segment ends the walk before anything is added, so
                    // the result is empty.
                    break;
                }

                //末端なら登録して終了
                if (i == dirs.Length - 1)
                {
                    // Lists every child of the last node, both leaves and subdirectories.
                    foreach (var item in pathData2.PathDatas)
                    {
                        paths.Add(dirPath + "/" + item.Name);
                    }
                }
                //末端じゃなかったら次の階層へ
                else
                {
                    pathData = pathData2;
                }
            }

            return paths;
        }

        /// <summary>
        /// LogからLoad用のパスを作成せなあかんとき
        /// </summary>
        /// <param name="addResoucesPathDatas"></param>
        /// <param name="name"></param>
        public void AddResoucesPathData(ResoucesPathDatas addResoucesPathDatas, string name)
        {
            var pathData = new PathData();
            pathData.Name = name;
            // Shares the other object's list rather than copying it, so later changes to either
            // list show in both.
            pathData.PathDatas = addResoucesPathDatas.PathDatas;

            PathDatas.Add(pathData);
        }
    }

    [Serializable]
    public class PathData
    {
        [DataMember(Name = "Name")]
        public string Name;

        [DataMember(Name = "Files")]
        public List<PathData> PathDatas = new List<PathData>();

        /// <summary>
        /// ディレクトリパスから該当する末端ディレクトリのデータを取得．
        /// 末端のディレクトリでなくなった場合nullを返す．
        /// </summary>
        /// <param name="dirName"></param>
        /// <returns></returns>
        public PathData GetDirPathData(string dirName)
        {
            // Returns only a leaf (an entry with no children); a same-named entry that has
            // children gives null.
            return PathDatas.FirstOrDefault((x) => x.Name == dirName && x.PathDatas.Count == 0);
        }
    }
}
