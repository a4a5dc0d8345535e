using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace JSAnalyse.Tests
{
    public class ConsoleAppTests
    {
        private const string AllowNothing = "<AllowedDependencies />";

        private const string WrongDependency = "File ./a.js has wrong Dependency to File ./lib.js in Line 2, Character 4\n" +
            "Source:     Lib.run();\n";

        /// <summary>
        /// Exit code 1 comes with a reported link or with the usage error when no argument is
        /// passed. A clean run gives 0 and empty error output.
        /// </summary>
        [Theory]
        [InlineData(AllowNothing, "*.js", WrongDependency, 1)]
        // Overlapping patterns check each file once, so nothing is reported twice or against itself.
        [InlineData(AllowNothing, "*.js a.js lib.js", WrongDependency, 1)]
        // Names match as case-insensitive suffixes of the paths.
        [InlineData("<AllowedDependencies><file name=\"A.JS\"><dependency>Lib.Js</dependency></file></AllowedDependencies>", "*.js", "", 0)]
        [InlineData(AllowNothing, "", "ERROR: Please pass the javascript files which should be analysed.\n\nExample:\nJSAnalyse <path>\\*.js\n", 1)]
        public void ReportsTheLinksThatAllowedDependenciesXmlDoesNotAllow(string xml, string arguments, string expectedError, int expectedExitCode)
        {
            // A unique empty folder per run, so the patterns match only the three files written
            // below.
            string folder = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(folder, "a.js"), "function go() {\n    Lib.run();\n}\n");
            File.WriteAllText(Path.Combine(folder, "lib.js"), "var Lib = {};\nLib.run = function () {};\n");
            File.WriteAllText(Path.Combine(folder, "AllowedDependencies.xml"), xml);

            // The working directory is the temp folder, so "*.js" and the bare names resolve
            // there, and the expected messages show the files as ./a.js and ./lib.js.
            var startInfo = new ProcessStartInfo("dotnet") { WorkingDirectory = folder, RedirectStandardError = true, RedirectStandardOutput = true };
            startInfo.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "JSAnalyse.dll"));
            // Splitting with RemoveEmptyEntries turns the empty argument string of the usage case
            // into no arguments at all.
            foreach (var argument in arguments.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                startInfo.ArgumentList.Add(argument);
            }

            using (var process = Process.Start(startInfo))
            {
                // Both redirected streams are read to their end before WaitForExit, so the full
                // output is in hand when it is compared.
                string error = process.StandardError.ReadToEnd();
                Assert.Equal("", process.StandardOutput.ReadToEnd());
                process.WaitForExit();
                Assert.Equal(expectedError, error);
                Assert.Equal(expectedExitCode, process.ExitCode);
            }

            Directory.Delete(folder, true);
        }
    }
}
