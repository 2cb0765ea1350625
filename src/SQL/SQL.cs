/*
 * Builds MySQL statement text for a table named after the runtime class, so UserSQL's statements
 * target a table called UserSQL. Values are embedded as quoted literals with single quotes
 * doubled, while names are inserted as given. Each builder trims its trailing separator, so it
 * needs at least one name or condition.
 */
namespace Server.SQL
{
    public class SQL<T>
    {
        public string sqlInsert(T instance)
        {
            // Columns are T's public properties in reflection order. For a User with Id 0,
            // NickName a'b and count null, this gives (Id, NickName, count) VALUES ('0', 'a''b',
            // ''), since a null value prints as empty.
            var sql = $"INSERT INTO {GetType().Name} (";
            string keys = string.Empty;
            foreach (var field in typeof(T).GetProperties())
            {
                keys += $"{field.Name}, ";
            }

            keys = keys.Substring(0, keys.Length - 2) + ") VALUES (";

            foreach (var field in typeof(T).GetProperties())
            {
                keys += $"'{Injection(field.GetValue(instance)?.ToString())}', ";
            }
            keys = keys.Substring(0, keys.Length - 2) + ");";

            sql += keys;

            return sql;
        }
        public string sqlUpdate(string[] names, object[] values, string[] wnames, object[] wvalues)
        {
            var sql = $"UPDATE {GetType().Name} SET ";
            string set = string.Empty;

            for (int i = 0; i < names.Length; i++)
            {
                // A null-or-empty value becomes SQL null. Calling ToString on a null array element
                // throws.
                set += $"{names[i]}={(string.IsNullOrEmpty(values[i].ToString()) ? "null" : $"'{values[i].ToString().Replace("'", "''")}'")}, ";
            }
            set = set.Substring(0, set.Length - 2);
            sql += set;
            sql += " WHERE ";
            string conditions = string.Empty;

            for (int i = 0; i < wnames.Length; i++)
            {
                // An empty condition value becomes IS NULL and any other value an equality.
                // Conditions are joined with AND, and the final five characters, " AND ", are cut
                // off.
                conditions += $"{wnames[i]}{(string.IsNullOrEmpty(wvalues[i].ToString()) ? " IS NULL" : $"='{wvalues[i].ToString().Replace("'", "''")}'")} AND ";
            }
            conditions = conditions.Substring(0, conditions.Length - 5);
            sql += conditions + ";";

            return sql;
        }
        public string sqlSelect(string[] names, string[] wnames, object[] wvalues)
        {
            string sql = $"SELECT ";

            foreach (string name in names)
            {
                sql += $"{name}, ";
            }
            sql = sql.Substring(0, sql.Length - 2);
            sql += $" FROM {GetType().Name} WHERE ";

            string conditions = string.Empty;

            for (int i = 0; i < wnames.Length; i++)
            {
                conditions += $"{wnames[i]}{(string.IsNullOrEmpty(wvalues[i].ToString()) ? " IS NULL" : $"='{wvalues[i].ToString().Replace("'", "''")}'")} AND ";
            }
            conditions = conditions.Substring(0, conditions.Length - 5);
            sql += conditions + ";";

            return sql;
        }
        public string sqlDelete(string[] wnames, object[] wvalues)
        {
            string sql = $"DELETE FROM {GetType().Name} ";

            sql += "WHERE ";

            string conditions = string.Empty;

            for (int i = 0; i < wnames.Length; i++)
            {
                conditions += $"{wnames[i]}{(string.IsNullOrEmpty(wvalues[i].ToString()) ? " IS NULL" : $"='{wvalues[i].ToString().Replace("'", "''")}'")} AND ";
            }
            conditions = conditions.Substring(0, conditions.Length - 5);
            sql += conditions + ";";

            return sql;

        }
        /// <summary>
        /// Doubles single quotes; null and empty input come back unchanged.
        /// </summary>
        public string Injection(string data)
        {
            if (data == null) return data;
            if (data.Length == 0) return data;

            return data.Replace("'", "''");
        }
    }
}
