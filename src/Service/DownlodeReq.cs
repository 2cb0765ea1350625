/*
 * Carries the client's current version; empty starts at the first step.
 */
using Server.System;

namespace Server.Service
{
    public class DownlodeReq : Req
    {
        public string version;
        public override bool IsReceivedAllField()
        {
            return true;
        }
    }
}
