/*
 * Request body for AddUser; the field check always passes.
 */
using Server.System;

namespace Server.Service
{
    public class AddUserReq : Req
    {
        public string NickName;
        public string count;
        public override bool IsReceivedAllField()
        {
            return true;
        }
    }
}
