/*
 * Loads everything a CSV reader holds into a DataTable of string columns. ToDataTable opens the
 * reader, builds one column per reader field, then copies every record until end of file, and
 * closes the reader even if loading throws. Columns must exist before LoadRows runs, because the
 * row loop takes its column-to-field pairs from the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Rt_CsvFile.Interfaces;

namespace FPGA.PinMapper.Helpers
{
    internal static class CsvFileHelper
    {
        private static void CreateColumns(DataTable table, ICsvReader reader)
        {
            var fieldCount = reader.FieldCount();
            for (var i = 0; i < fieldCount; i++)
            {
                var field = reader.Fields(i);
                var column = new DataColumn {DataType = typeof (string), ColumnName = field.GetName(), Caption = field.GetName()};
                table.Columns.Add(column);
            }
        }

        private static void LoadRows(DataTable table, ICsvReader reader)
        {
            // Each column is resolved to its reader field once, before the record loop, and a
            // column name with no matching field stops the load with an exception.
            var columnMap = new List<(DataColumn, ICsvField)>();
            foreach (DataColumn column in table.Columns)
            {
                var field = reader.FieldByName(column.ColumnName);
                if (field == null)
                    throw new NullReferenceException("Invalid Csv file format.");
                columnMap.Add((column, field));
            }
            while (!reader.GetEof())
            {
                var row = table.NewRow();
                foreach (var (column, field) in columnMap)
                    row[column] = field.GetAsString();
                table.Rows.Add(row);
                reader.Next();
            }
        }

        internal static DataTable ToDataTable(this ICsvReader reader)
        {
            reader.Open();
            try
            {
                var table = new DataTable();
                CreateColumns(table, reader);
                LoadRows(table, reader);
                return table;
            }
            finally
            {
                reader.Close();
            }
        }
    }
}
