/*
 * Implements ChangeScript by running node index.js through a hidden cmd shell in the repository
 * folder and returning what it printed.
 */
using System.Diagnostics;

namespace Server.Git
{
    public class XlsxToJson : AbstractGit
    {
        public override string ChangeScript()
        {
            using var process = new Process { StartInfo = new ProcessStartInfo("cmd") 
            { 
                CreateNoWindow = true, 
                UseShellExecute = false, 
                RedirectStandardInput = true, 
                RedirectStandardOutput = true, 
                RedirectStandardError = true, 
                WorkingDirectory = repositoryPath 
            } };
            process.Start();
            process.StandardInput.Write("node index.js" + Environment.NewLine);
            // Closing stdin lets the shell exit after the command. All output is then read before
            // WaitForExit, so a full pipe cannot block the wait.
            process.StandardInput.Close();  
            var output = process.StandardOutput.ReadToEnd(); 
            process.WaitForExit();

            return output;
        }
    }
}
