/*
 * Carries an Error code for ErrorResp. Wrapping another exception keeps only its message and sets
 * status -1.
 */
namespace Server.System
{
    public class RuntimeException : Exception
    {
        public Error status;

        public RuntimeException(Error status, string message) : base(message)
        {
            this.status = status;
        }

        public RuntimeException(Exception ex) : base(ex.Message)
        {
            status = Error.RuntimeException;
        }
    }
}
