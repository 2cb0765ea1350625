/*
 * Runs a subclass's script step in the repository folder, then writes workbook data into the
 * database once for each top-level .xlsx file found there. Init is the entry point: it can first
 * launch Server.exe, then calls ChangeScript, lists the files with GetFiles and calls
 * ExcelSQL.DataUpdate once per file.
 */
using System.Diagnostics;
using Server.System;

namespace Server.Git
{
    public abstract class AbstractGit
    {
        public Crypto crypto;

        public string repositoryPath
        {
            get
            {
                return STATICS.remoteUrl;
            }
        }
        public bool isRestart = false;
        public void Init()
        {
            if (isRestart)
                Process.Start(new ProcessStartInfo("Server.exe"));

            string output = ChangeScript();
            Console.WriteLine(output.Length);
            var gitList = GetFiles(repositoryPath, "*.xlsx");
            ExcelSQL excelSQL = new ExcelSQL();

            // A missing folder gives null, so the loop runs zero times. DataUpdate takes no path:
            // each call reads the workbook at STATICS.EXCEL_SQL_URL.
            for (int i = 0; gitList != null && i < gitList.Count; i++) 
            {
                excelSQL.DataUpdate();
            }
        }
        public abstract string ChangeScript();
        public List<string> GetFiles(string directoryPath, string extension)
        {
            var directoryInfo = new DirectoryInfo(directoryPath);
            if (!directoryInfo.Exists)
                return null;

            var result = new List<string>();
            var files = directoryInfo.GetFiles(extension, SearchOption.TopDirectoryOnly);
            foreach (var file in files)
            {
                result.Add(directoryPath + "/" + file.Name);
            }

            return result;
        }
    }
}
