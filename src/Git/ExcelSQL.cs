/*
 * Loads the workbook named by STATICS.EXCEL_SQL_URL and writes each data row into the table named
 * after its worksheet, with the first column as the key. Each row is first tried as an UPDATE on
 * that key. When no row changes, it is sent again as an INSERT on the same command. All of this
 * runs over one MySQL connection.
 */
using MySql.Data.MySqlClient;
using Server.System;

namespace Server.Git
{
    public class ExcelSQL
    {
        public void DataUpdate()
        {
            ExcelManager excelManager = new ExcelManager();
            if (excelManager.ExcelLoad(STATICS.EXCEL_SQL_URL))
            {
                excelManager.Play();
                List<sheet> sheets = excelManager.sheets;

                using (var connection = new MySqlConnection(STATICS.SQL_URL))
                {
                    connection.Open();

                    for (int index = 0; index < sheets.Count; index++)
                    {
                        // Every column but the first. For example, columns id, name, hp give names
                        // name, hp. The sheet needs at least two columns, or the trimming
                        // Substring below fails.
                        var names = sheets[index].variable.GetRange(1, sheets[index].variable.Count - 1);
                        var n = string.Empty;
                        foreach  (var name in names) 
                        {
                            n += name + ", ";
                        }
                        // Drops the trailing ", ", so n is the INSERT column list, for example
                        // "name, hp".
                        n = n.Substring(0, n.Length - 2);
                        for (int row = 0; row < sheets[index].rows.Count; row++)
                        {
                            // The values are taken by column name, so a null cell, which the row
                            // dictionary leaves out, is null in its own column.
                            var values = names.Select(name => (object)sheets[index].rows[row].GetValueOrDefault(name)).ToList();

                            var v = string.Empty;
                            for (int i = 0; i < values.Count; i++)
                            {
                                v += $"@v{i}, ";
                            }
                            // v becomes the placeholder list, for example "@v0, @v1" for two
                            // columns.
                            v = v.Substring(0, v.Length - 2);
                            // Table and column names come straight from the sheet name and header
                            // cells; only the values go through parameters.
                            string query = $"UPDATE {sheets[index].name} SET ";

                            for (int i = 0; i < names.Count; i++)
                            {
                                query += $"{names[i]}=@v{i}, ";
                            }
                            query = query.Substring(0, query.Length - 2) + " WHERE ";

                            query += $"{sheets[index].variable[0]}=@key;";

                            MySqlCommand comm = new MySqlCommand(query, connection);
                            for (int i = 0; i < values.Count; i++)
                            {
                                object value = values[i];
                                // A null or empty value is sent as SQL NULL.
                                comm.Parameters.AddWithValue($"@v{i}", string.IsNullOrEmpty(value?.ToString()) ? DBNull.Value : value);
                            }
                            // The key cell must be non-null; otherwise the row dictionary has no
                            // entry for it and this indexer throws.
                            comm.Parameters.AddWithValue("@key", sheets[index].rows[row][sheets[index].variable[0]]);

                            // If no row matched the key, it is inserted instead, with its key, on the
                            // same command and parameters.
                            if (comm.ExecuteNonQuery() == 0)
                            {
                                // For example, sheet item with columns id, name gives INSERT INTO
                                // item (id, name) VALUES (@key, @v0); and reuses the @v parameters
                                // already bound.
                                query = $"INSERT INTO {sheets[index].name} ({sheets[index].variable[0]}, {n}) VALUES (@key, {v});";

                                comm.CommandText = query;
                                comm.ExecuteNonQuery();
                            }
                            comm.Dispose();
                        }
                    }
                }
            }
        }
    }
}
