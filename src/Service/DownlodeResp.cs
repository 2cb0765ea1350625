/*
 * Reply holding the payload and the client's next version.
 */
using Server.System;

namespace Server.Service
{
    public class DownlodeResp : Resp
    {
        public string data;
        public string version;
    }
}
