/*
 * Row shape whose properties SQL<User> writes as insert columns.
 */
namespace Server.SQL
{
    public class User
    {
        public int Id { get; set; }
        public string NickName { get; set; }

        public string count { get; set; }
    }
}
