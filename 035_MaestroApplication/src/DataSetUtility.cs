/*
 * Compares the Current and Original versions of a DataRow's values to tell which columns were
 * edited. GetModifiedColumns runs HasColumnChanged over every column of the row's table.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Maestro.Application
{
    public static class DataSetUtility
    {
        //
        // METHODS
        //
        public static bool HasColumnChanged(DataRow row, string columnName)
        {
            object current = row[columnName, DataRowVersion.Current];
            object original = row[columnName, DataRowVersion.Original];
            // Equals on boxed values compares by value, so an int 5 edited and set back to 5
            // counts as unchanged.
            return (!current.Equals(original));
        }

        public static List<string> GetModifiedColumns(DataRow row)
        {
            List<string> result = new List<string>();

            foreach(DataColumn column in row.Table.Columns)
            {
                if(HasColumnChanged(row, column.ColumnName))
                {
                    result.Add(column.ColumnName);
                }
            }

            return result;
        }

    }
}
