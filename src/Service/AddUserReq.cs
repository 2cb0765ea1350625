using Server.System;

namespace Server.Service
{
    public class AddUserReq : Req
    {
        public override bool IsReceivedAllField()
        {
            return true;
        }
    }
}
