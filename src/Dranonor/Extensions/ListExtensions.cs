/*
 * Helpers for List: copying, toggling GameObjects, uniform and weighted random picks, in-place
 * shuffling, rotation by one, and finding a DataTable by name. The uniform pick and the shuffle
 * use Unity's Random; the weighted pick uses a new System.Random each call.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using UnityEngine;

namespace Dranonor.Extensions
{
  public static class ListExtensions
  {
    public static List<T> CopyList<T>( this List<T> list ) => new List<T>( list );

    public static List<GameObject> SetActiveAll( this List<GameObject> list, bool active )
    {
      for ( int i = 0 ; i <= list.Count - 1 ; i++ )
        list[ i ].SetActive(active);
      return list;
    }

    /// <summary>
    /// ListからのRandom抽出
    /// </summary>
    public static T GetRandom<T>( this List<T> list ) => list[ global::UnityEngine.Random.Range(0, list.Count) ];

    /// <summary>
    /// Listからのレート付Random抽出
    /// </summary>
    public static T GetRandom<T>( this List<T> list, List<int> rateList )
    {
      // The rate list is padded at its end with weight 1, or trimmed from its end, until it
      // matches the list length; this changes the caller's rateList.
      while ( list.Count > rateList.Count )
      {
        rateList.Add(1);
      }
      while ( list.Count < rateList.Count )
      {
        rateList.RemoveAt(rateList.Count - 1);
      }

      //確率総和
      int total = 0;
      foreach ( int r in rateList )
        total += r;
      // Example: rates [2,1,3] total 6; a selector of 0 or 1 picks item 0, 2 picks item 1, and 3
      // to 5 picks item 2.
      int selector = new System.Random().Next(total);

      //どの確率内に乱数が入っているか
      int work = 0;
      for ( int i = 0 ; i < rateList.Count ; i++ )
      {
        work += rateList[ i ];
        if ( selector < work )
        {
          return list[ i ];
        }
      }
      // Reached when the selector never falls under the running sum, such as when every weight is
      // zero; the last item is then returned.
      return list[ list.Count - 1 ];
    }

    /// <summary>
    /// Shuffle
    /// </summary>
    public static void Shuffle<T>( this List<T> list )
    {
      int n = list.Count;
      while ( n > 1 )
      {
        n--;
        // Unity's integer Range excludes its max, so r runs from 0 to n inclusive and the current
        // slot may swap with itself.
        int r = global::UnityEngine.Random.Range(0,n + 1);
        T tmp = list[ r ];
        list[ r ] = list[ n ];
        list[ n ] = tmp;
      }
    }

    /// <summary>
    /// Rotates left by one: [a,b,c] becomes [b,c,a].
    /// </summary>
    public static void TopToBtm<T>( this List<T> list )
    {
      if ( list.Count == 0 )
      {
        return;
      }
      T temp = list[ 0 ];
      list.RemoveAt(0);
      list.Add(temp);
    }

    /// <summary>
    /// Rotates right by one: [a,b,c] becomes [c,a,b].
    /// </summary>
    public static void BtmToTop<T>( this List<T> list )
    {
      if ( list.Count == 0 )
      {
        return;
      }
      T temp = list[ list.Count - 1 ];
      list.RemoveAt(list.Count - 1);
      list.Insert(0, temp);
    }


    public static DataTable GetDt_Name( this List<DataTable> selfListDt, string tableName )
    {
      // Returns the first table with exactly that name, or null when none matches.
      return selfListDt.FirstOrDefault(x => x.TableName == tableName);
    }
  }
}
