/*
 * Reply for AddUser carrying only the base status.
 */
using Server.System;

namespace Server.Service
{
    public class AddUserResp : Resp
    {
        public AddUserResp() {}
    }
}
