namespace Server.System
{
    public class RuntimeException : Exception
    {
        public Error status;
    }
}
