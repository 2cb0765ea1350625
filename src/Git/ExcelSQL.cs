using MySql.Data.MySqlClient;
using Server.System;

namespace Server.Git
{
    public class ExcelSQL
    {
        /// <summary>
        /// Every sheet is upserted into the table that has the sheet's name, using its first column
        /// as the key.
        /// </summary>
        public void DataUpdate()
        {
            ExcelManager excelManager = new ExcelManager();
            if (excelManager.ExcelLoad($"{STATICS.EXCEL_SQL_URL}"))
            {
                excelManager.Play();
                List<sheet> s = excelManager.sheets;

                int ROW = 0;
                int indexOf = 0;

                var stats = $"{STATICS.SQL_URL};";

                using (var connection = new MySqlConnection(stats))
                {
                    connection.Open();

                    for (indexOf = 0; indexOf < s.Count; indexOf++)
                    {
                        // Column 0 is the key, so only the remaining columns are written.
                        var names = s[indexOf].variable.GetRange(1, s[indexOf].variable.Count - 1);
                        var n = string.Empty;
                        foreach  (var name in names) 
                        {
                            n += name + ", ";
                        }
                        n = n.Substring(0, n.Length - 2);
                        for (ROW = 0; ROW < s[indexOf].dicViewer.Count; ROW++)
                        {
                            // The values are taken by column name, so a null cell, which the row
                            // dictionary leaves out, is null in its own column.
                            var values = names.Select(name => (object)s[indexOf].dicViewer[ROW].GetValueOrDefault(name)).ToList();

                            var v = string.Empty;
                            for (int i = 0; i < values.Count; i++)
                            {
                                v += $"@v{i}, ";
                            }
                            v = v.Substring(0, v.Length - 2);
                            MySqlCommand comm;
                            string query;

                            query = $"UPDATE {s[indexOf].name} SET ";

                            for (int i = 0; i < names.Count; i++)
                            {
                                query += $"{names[i]}=@v{i}, ";
                            }
                            query = query.Substring(0, query.Length - 2) + " WHERE ";

                            query += $"{s[indexOf].variable[0]}=@key;";

                            comm = new MySqlCommand(query, connection);
                            for (int i = 0; i < values.Count; i++)
                            {
                                object value = values[i];
                                // Empty strings are stored as NULL.
                                comm.Parameters.AddWithValue($"@v{i}", string.IsNullOrEmpty(value?.ToString()) ? DBNull.Value : value);
                            }
                            comm.Parameters.AddWithValue("@key", s[indexOf].dicViewer[ROW][s[indexOf].variable[0]]);

                            // If no row matched the key, it is inserted instead, with its key.
                            if (comm.ExecuteNonQuery() == 0)
                            {
                                query = $"INSERT INTO {s[indexOf].name} ({s[indexOf].variable[0]}, {n}) VALUES (@key, {v});";

                                comm = new MySqlCommand(query, connection);
                                comm.Parameters.AddWithValue("@key", s[indexOf].dicViewer[ROW][s[indexOf].variable[0]]);
                                for (int i = 0; i < values.Count; i++)
                                {
                                    object value = values[i];
                                    comm.Parameters.AddWithValue($"@v{i}", string.IsNullOrEmpty(value?.ToString()) ? DBNull.Value : value);
                                }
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
