/*
 * Handles the Test command as a liveness check: it answers with a bare success status and does not
 * look at the parsed request.
 */
using Server.System;

namespace Server.Service
{
    public class AwakeTest : AbstractService
    {
        public override string Process()
        {
            var resp = new AwakeTestResp();

            return resp.ToJson();
        }

        public override Protocol ProtocolValue()
        {
            return Protocol.Test;
        }

        public override Req Requst(string json)
        {
            return AJson.FromJson<AwakeTestReq>(json);
        }
    }
}
