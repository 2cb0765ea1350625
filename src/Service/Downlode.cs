/*
 * Answers the Downlode command with the version that follows the one the client sends, together
 * with a data payload. Requst stores the raw JSON per thread; Process then parses it, picks a case
 * by version, and writes the payload and version into ProtocolProcessor's static fields as well as
 * into the reply.
 */
using Server.SQL;
using Server.System;

namespace Server.Service
{
    public class Downlode : AbstractService
    {
        [ThreadStatic] static string _requst;

        public override string Process()
        {
            var req = AJson.FromJson<DownlodeReq>(_requst);
            var resp = new DownlodeResp();

            // Each case moves one step: an empty version gets 0.0.1 and 0.0.3 gets 0.0.4. Both
            // 0.0.5 and any unknown version get 0.0.6 with the MainGame localization JSON.
            switch (req.version)
            {
                case "": resp.data = 

                    ProtocolProcessor.cryptoData = resp.data; 
                    // The static version is shared by all threads, so the most recent call decides
                    // its value.
                    ProtocolProcessor.version = resp.version = "0.0.1"; 
                    break;

                case "0.0.1": resp.data = 

                    ProtocolProcessor.cryptoData = resp.data; 
                    ProtocolProcessor.version = resp.version = "0.0.2"; 
                    break;

                case "0.0.2": resp.data = 

                    ProtocolProcessor.cryptoData = resp.data; 
                    ProtocolProcessor.version = resp.version = "0.0.3"; 
                    break;
                case "0.0.3": resp.data = 

                    ProtocolProcessor.cryptoData = resp.data; 
                    ProtocolProcessor.version = resp.version = "0.0.4"; 
                    break;

                case "0.0.4": resp.data = "";


                    ProtocolProcessor.cryptoData = resp.data;
                    ProtocolProcessor.version = resp.version = "0.0.5"; 
                    break;
                // Encrypto returns its input unchanged, so the payload is the localization JSON as
                // is.
                case "0.0.5": resp.data = crypto.Encrypto(

                    LOCALIZATION.ToJson(Location.MainGame));

                    ProtocolProcessor.cryptoData = resp.data;
                    ProtocolProcessor.version = resp.version = "0.0.6"; 
                    break;
                default:
                    resp.data = crypto.Encrypto(
                    LOCALIZATION.ToJson(Location.MainGame));

                    ProtocolProcessor.cryptoData = resp.data;
                    ProtocolProcessor.version = resp.version = "0.0.6";
                    break;
            }

            return resp.ToJson();
        }

        public override Protocol ProtocolValue()
        {
            return Protocol.Downlode;
        }

        public override Req Requst(string json)
        {
            // The raw JSON is kept for Process, which runs next on this thread and parses it again.
            return AJson.FromJson<DownlodeReq>(_requst = json);
        }
    }
}
