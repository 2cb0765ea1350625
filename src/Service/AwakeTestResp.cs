using Server.System;

namespace Server.Service
{
    /// <summary>
    /// Reply for Test holding only the status field.
    /// </summary>
    public class AwakeTestResp : Resp
    {
        public AwakeTestResp() {}
    }
}
