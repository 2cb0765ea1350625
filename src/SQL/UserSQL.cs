namespace Server.SQL
{
    public class UserSQL : SQL<User>
    {
        public void userInsert(User user)
        {
            // The generated SQL is discarded here and not executed.
            sqlInsert(user);
        }
    }
}
