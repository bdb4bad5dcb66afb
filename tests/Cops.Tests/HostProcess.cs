/*
 * Starts the host program as a child dotnet process on one data folder, sends the commands one per
 * line followed by quit, and returns its printed output split into lines with carriage returns
 * removed.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Cops.Tests
{
    /// <summary>Runs the start command's program (stubs/AndroidHost) on a data folder with commands.</summary>
    public static class HostProcess
    {
        public static string[] Run(string dataDirectory, params string[] commands)
        {
            string host = Path.Combine(Path.GetDirectoryName(typeof(HostProcess).Assembly.Location), "AndroidHost.dll");
            var info = new ProcessStartInfo("dotnet", $"\"{host}\" \"{dataDirectory}\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false
            };
            using (var process = Process.Start(info))
            {
                process.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
                process.StandardInput.Close();
                // Output is read to the end before waiting for exit, so a full output pipe cannot
                // stall the child process.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output.Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
            }
        }
    }
}
