/*
 * Inserts one User by running sqlInsert's text on its own MySQL connection, opened and closed per
 * call.
 */
using MySql.Data.MySqlClient;
using Server.System;

namespace Server.SQL
{
    public class UserSQL : SQL<User>
    {
        public void userInsert(User user)
        {
            using (var connection = new MySqlConnection(STATICS.SQL_URL))
            {
                connection.Open();
                new MySqlCommand(sqlInsert(user), connection).ExecuteNonQuery();
            }
        }
    }
}
