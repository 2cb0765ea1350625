/*
 * Routes each posted JSON request to a handler chosen by its cmd field. Init finds every
 * AbstractService subclass in the calling assembly, gives each a Crypto and registers it under its
 * Protocol, so it must run before Process. Process reads the body, decodes it according to enc,
 * calls Requst and then Process on the handler, and encodes the reply the same way. One handler
 * instance per command serves all requests.
 */
using System.Reflection;
using System.Text.Json;

namespace Server.System
{
    public class ProtocolProcessor
    {
        public static string cryptoData;
        public static string version;
        /// <summary>
        /// Keyed by ProtocolValue; two handlers with the same value make Add throw during Init.
        /// </summary>
        public static Dictionary<Protocol, AbstractService> services = new Dictionary<Protocol, AbstractService>();

        public static void addProtocol(AbstractService abstractService)
        {
            services.Add(abstractService.ProtocolValue(), abstractService);
        }
        public static void Init()
        {
            Type[] types = Assembly.GetCallingAssembly().GetTypes();

            foreach (var type in types)
                if (type.IsSubclassOf(typeof(AbstractService)))
                {
                    // Each handler needs a public parameterless constructor.
                    AbstractService service = Activator.CreateInstance(type) as AbstractService;
                    if (service == null)
                        continue;
                    service.crypto = new Crypto();
                    addProtocol(service);
                }
        }
        public static string Process(HttpContext context)
        {
            var request = context.Request;
            try
            {
                // Buffering lets the body be rewound and read again from position 0.
                request.EnableBuffering();
                // A missing Content-Length makes this cast throw, which returns an error reply; a
                // zero length skips ahead to the null return.
                int byteLength = (int)request.ContentLength;
                request.Body.Position = 0;

                if (byteLength > 0)
                {
                    request.Body.Seek(0, SeekOrigin.Begin);
                    using (var sr = new StreamReader(request.Body))
                    {
                        var buffer = sr.ReadToEndAsync().Result;

                        using JsonDocument document = JsonDocument.Parse(buffer);
                        JsonElement root = document.RootElement;

                        Protocol cmd;
                        ErrorResp err = new ErrorResp(new RuntimeException(Error.notFound, "Protocol is Not found."));

                        // cmd may be a name such as AddUser or a number such as 100. Anything that
                        // does not parse, or has no registered handler, gets a 404 reply.
                        if (!root.TryGetProperty("cmd", out JsonElement jsonElement)
                            || !Protocol.TryParse(jsonElement.GetString(), out cmd))
                            return err.ToJson();

                        if (!services.TryGetValue(cmd, out AbstractService service))
                            return err.ToJson();

                        // enc is required; when it is missing, GetProperty throws and the caller
                        // gets an error reply.
                        string enc = root.GetProperty("enc").GetString();
                        string s = string.Empty;

                        // With S the body is used as is, T reverses Crypto.Encrypt, and any other
                        // value goes through Decrypto.
                        switch (enc)
                        {
                            case "S": break;
                            case "T": s = service.crypto.Decrypt(buffer); break;
                            default: s = service.crypto.Decrypto(buffer); break;
                        }
                        // An empty or failed decode falls back to the raw body, so a plain JSON
                        // body still works under T.
                        if (string.IsNullOrEmpty(s) || s == "success")
                            s = buffer;

                        context.Response.StatusCode = StatusCodes.Status200OK;
                        service.Requst(s);
                        var jsonProcess = service.Process();

                        // The reply is encoded with the same scheme as the request.
                        switch (enc)
                        {
                            case "S": return jsonProcess;
                            case "T": return service.crypto.Encrypt(jsonProcess);
                            default: return service.crypto.Encrypto(jsonProcess);
                        }
                    }
                }
            }
            catch (RuntimeException ex)
            {
                ErrorResp resp = new ErrorResp(ex);
                return resp.ToJson();
            }
            catch (Exception ex)
            {
                ErrorResp resp = new ErrorResp(new RuntimeException(ex));
                return resp.ToJson();
            }
            // An empty body returns null.
            return null;
        }

    }
}
