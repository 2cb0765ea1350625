/// <summary>
/// Error codes used as reply status values, plus settings read once from environment variables: the
/// SQL connection string with a local MySQL fallback, the workbook path, and the repository folder,
/// which defaults to empty.
/// </summary>
public enum Error
{
    RuntimeException = -1,
    None = 0,
    success = 200,
    notFound = 404,
    unknown = 500,
    crypto = 800,
    nodata = 900,
}

namespace Server.System
{
    public static class STATICS
    {
        public static readonly string SQL_URL = Environment.GetEnvironmentVariable("SQL_URL") ?? "server=localhost;port=3306;database=moon_close;user=root;password=<password>;";
        /// <summary>
        /// This is null unless the environment variable EXCEL_SQL_URL is set.
        /// </summary>
        public static readonly string EXCEL_SQL_URL = Environment.GetEnvironmentVariable("EXCEL_SQL_URL");
        public static readonly string remoteUrl = Environment.GetEnvironmentVariable("remoteUrl") ?? "";
        public static readonly string URL = "http://localhost:8080";
        public static readonly string PATTERN = "\\d{3}";

    }
}
