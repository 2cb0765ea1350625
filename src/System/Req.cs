/*
 * Base request; IsReceivedAllField defaults to false.
 */
namespace Server.System
{
    public abstract class Req
    {
        public Protocol cmd;
        public virtual bool IsReceivedAllField()
        {
            return false;
        }
    }
}
