/*
 * Sorting layer name constants; GetList builds a new list on each call, holding only the default
 * layer.
 */
using System.Collections.Generic;

namespace Dranonor
{
    public static class SortingLayerName
    {
        public const string DirPath       = "";
        public const string _Default      = "Default";

        // リスト化
        public static List<string> GetList()
        {
            var list = new List<string>();
            list.Add(_Default);
            return list;
        }
    }
}
