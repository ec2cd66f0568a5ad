/*
 * Dumps a table's cells as tab-separated text, one line per row, and compares two tables row by
 * row by value.
 */
using System.Data;
using System.Linq;
using System.Text;

namespace Dranonor.Extensions
{
  public static class DataTableExtension
  {
    public static string CheckTextData( this DataTable selfDt )
    {
      StringBuilder sb = new StringBuilder();
      foreach ( DataRow dataRow in selfDt.Rows )
      {
        foreach ( DataColumn d in selfDt.Columns )
        {
          // Each cell is followed by a tab, so every line ends with a trailing tab before the
          // newline.
          sb.Append( dataRow[ d ] );
          sb.Append( "\t" );
        }
        sb.AppendLine();
      }
      return sb.ToString();
    }

    public static bool CheckModifiedDt( this DataTable selfDt, DataTable checkDt )
    {
      if ( checkDt == null )
      {
        return false;
      }
      var enu1 = selfDt.AsEnumerable();
      var enu2 = checkDt.AsEnumerable();
      // True only when both tables have the same row count and each row pair, in order, holds
      // equal values; a null checkDt gives false.
      return enu1.SequenceEqual( enu2, DataRowComparer.Default );
    }
  }
}
