/*
 * Handles the AddUser command. Requst parses the JSON body into a thread-static field, and Process
 * inserts a user with that nickname and count, then returns a plain success reply.
 */
using Server.SQL;
using Server.System;

namespace Server.Service
{
    public class AddUser : AbstractService
    {
        [ThreadStatic] static AddUserReq _requst;

        public override string Process()
        {
            new UserSQL().userInsert(new User { NickName = _requst.NickName, count = _requst.count });
            var resp = new AddUserResp();

            return resp.ToJson();
        }

        public override Protocol ProtocolValue()
        {
            return Protocol.AddUser;
        }

        public override Req Requst(string json)
        {
            // The parsed request is kept for Process, which runs next on this thread.
            return _requst = AJson.FromJson<AddUserReq>(json);
        }
    }
}
