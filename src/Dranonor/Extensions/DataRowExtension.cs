/*
 * Reads one named column of a DataRow as a string, int, float or bool. A missing column or
 * unparsable text gives a default ("", 0, 0.0f or false) instead of an exception. Each reader
 * first checks the table's column index, then converts the cell's ToString text.
 */
using System.Data;

namespace Dranonor.Extensions
{
  public static class DataRowExtension
  {
    public static string GetDataString( this DataRow row, string colName )
    {
      if ( row.Table.Columns.IndexOf( colName ) == -1 )
      {
        return "";
      }
      return row[ colName ].ToString();
    }

    public static int GetDataInt( this DataRow row, string colName )
    {
      if ( row.Table.Columns.IndexOf( colName ) == -1 )
      {
        return 0;
      }
      // TryParse uses the current culture, so text such as "3.5" or "abc" yields 0 rather than
      // throwing.
      if ( !int.TryParse( row[ colName ].ToString(), out var temp ) )
      {
        return 0;
      }
      return temp;
    }

    public static float GetDataFloat( this DataRow row, string colName )
    {
      if ( row.Table.Columns.IndexOf( colName ) == -1 )
      {
        return 0.0f;
      }
      if ( !float.TryParse( row[ colName ].ToString(), out var temp ) )
      {
        return 0.0f;
      }
      return temp;
    }

    public static bool GetDataBool( this DataRow row, string colName )
    {
      if ( row.Table.Columns.IndexOf( colName ) == -1 )
      {
        return false;
      }
      // Lowercased first, so "True", "ON" and "1" count as true; any other text, such as "yes",
      // gives false.
      string str = row[ colName ].ToString().ToLower();
      if ( str == "true" || str == "on" || str == "1" )
      {
        return true;
      }
      return false;
    }
  }
}
