/*
 * Opens a connection per call, queries LOCALIZATION filtered by one Location value, and copies
 * each reader row into a dictionary keyed by column name before serializing the whole list.
 */
using MySql.Data.MySqlClient;
using Server.System;
using System.Text.Json;

namespace Server.SQL
{
    public class LOCALIZATION
    {
        /// <summary>
        /// The rows of the location, in id order, as a JSON array of column name to value.
        /// </summary>
        public static string ToJson(Location location)
        {
            var rows = new List<Dictionary<string, object>>();

            using (var connection = new MySqlConnection(STATICS.SQL_URL))
            {
                connection.Open();

                // The table name comes from the class name through nameof, while the location is a
                // bound parameter holding the enum's name, such as "MainGame".
                var comm = new MySqlCommand($"SELECT * FROM {nameof(LOCALIZATION)} WHERE location=@location ORDER BY id;", connection);
                comm.Parameters.AddWithValue("@location", location.ToString());
                using var reader = comm.ExecuteReader();
                while (reader.Read())
                {
                    var row = new Dictionary<string, object>();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        // A database NULL is stored as null, so it serializes as JSON null rather
                        // than being skipped.
                        row.Add(reader.GetName(i), reader.IsDBNull(i) ? null : reader.GetValue(i));
                    }
                    rows.Add(row);
                }
            }
            // With no matching rows this returns "[]".
            return JsonSerializer.Serialize(rows);
        }
    }
}
