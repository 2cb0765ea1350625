/*
 * Base for command handlers; Requst always runs before Process.
 */
namespace Server.System
{
    public abstract class AbstractService
    {
        public Crypto crypto;
        public abstract Protocol ProtocolValue();
        public abstract string Process();
        public abstract Req Requst(string json);

    }
}
