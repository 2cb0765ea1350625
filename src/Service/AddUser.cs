using Server.System;

namespace Server.Service
{
    public class AddUser : AbstractService
    {
        public override string Process()
        {
            var resp = new AddUserResp();

            return resp.ToJson();
        }

        public override Protocol ProtocolValue()
        {
            return Protocol.AddUser;
        }

        public override Req Requst(string json)
        {
            // The parsed request is returned but not kept.
            return AJson.FromJson<AddUserReq>(json);
        }
    }
}
