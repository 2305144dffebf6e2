using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Enterprise.Tests.Reporting
{
    // Starts a program of the test folder under mono with its own environment, as a user or installer would.
    internal static class Run
    {
        public static string Program(string exe, IDictionary<string, string> env, params string[] args)
        {
            // Every argument is wrapped in double quotes with inner quotes escaped, so an argument
            // with spaces stays one argument.
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) + "\" " + string.Join(" ", args.Select(a => "\"" + a.Replace("\"", "\\\"") + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            foreach (var e in env)
                start.EnvironmentVariables[e.Key] = e.Value;
            using (var process = Process.Start(start))
            {
                // Standard error is read asynchronously while standard output is read to the end,
                // so neither pipe fills and stalls the child.
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // Error text comes after all output, not interleaved with it.
                return output + error.Result;
            }
        }

        /// <summary>
        /// Carriage returns are removed and empty lines dropped, so output compares the same on any
        /// platform.
        /// </summary>
        public static string[] Lines(string output) => output.Replace("\r", "").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
    }
}
