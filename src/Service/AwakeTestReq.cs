/*
 * Empty request for Test, accepted whatever fields arrive.
 */
using Server.System;

namespace Server.Service
{
    public class AwakeTestReq : Req
    {
        public override bool IsReceivedAllField()
        {
            return true;
        }
    }
}
