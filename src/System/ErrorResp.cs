/*
 * Reply with a message; the parameterless form carries success status 200.
 */
namespace Server.System
{
    public class ErrorResp : Resp
    {
        public string message;
        public ErrorResp(RuntimeException ex)
        {
            message = ex.Message;
            status = (int)ex.status;
        }

        public ErrorResp() { }
    }
}
