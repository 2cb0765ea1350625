using Server.Git;

namespace Server.System
{
    public class GItWebhook
    {
        /// <summary>
        /// This flag is set while an update runs, so a call during it starts no second thread.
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
                    try
                    {
                        new XlsxToJson().Init();
                    }
                    catch (Exception ex)
                    {
                        // A failed update is written out, and the server goes on.
                        Console.WriteLine(ex.ToString());
                    }
                    isUpdate = false;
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
