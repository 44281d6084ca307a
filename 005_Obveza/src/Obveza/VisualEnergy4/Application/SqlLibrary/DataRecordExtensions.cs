/*
 * Adds a case-insensitive column-name check to any IDataRecord by scanning its field names.
 */
using System;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public static class DataRecordExtensions
    {
        public static bool HasColumn(this System.Data.IDataRecord dr, string columnName)
        {
            for (int i = 0; i < dr.FieldCount; i++)
            {
                // Case and culture are ignored, so "id" matches "ID". A record with zero fields,
                // or a null columnName, gives false.
                if (dr.GetName(i).Equals(columnName, StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }
            return false;
        }
    }
}
