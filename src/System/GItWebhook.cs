namespace Server.System
{
    public class GItWebhook
    {
        /// <summary>
        /// This flag is never reset, so only the first call ever starts a thread.
        /// </summary>
        public static bool isUpdate = false;
        public static Thread thread;
        public static ErrorResp successResp;
        public static string Process(HttpContext context)
        {
            if (!isUpdate)
            {
                isUpdate = true;
                thread = new Thread(()=> 
                {
                });
                thread.Start();
            }

            // successResp is null until Init has run.
            return successResp.ToJson();
        }
        public static void Init()
        {
            successResp = new ErrorResp();
        }
    }
}
