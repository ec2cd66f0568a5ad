/*
 * Each NGGId takes the next value of one static counter shared by all instances, so IDs run 1, 2,
 * 3 in creation order. Each instance also records its local creation time.
 */
using System;
using UnityEngine;

namespace Dranonor
{
    public class NGGId
    {
        private ulong _id;
        private DateTime _date;

        public NGGId()
        {
            _id = NGuIdUtillity.GetNewID();
            _date = DateTime.Now;
        }


        public ulong ID => _id;
        public DateTime CreateDate => _date;

        //a attack b の時　比較関数で（this,other)として渡すこと 
        public bool CompareTo(NGGId other)
        {
            // NGGId has no == overload, so this is reference equality and is true only for the
            // very same instance.
            return other == this;
        }
    }

    public static class NGuIdUtillity
    {
        private static ulong _idCnt = 0;
        public static ulong GetNewID()
        {
            return _idCnt += 1;
        }
    }
}
