/*
 * Command-line entry point that expands each argument into a directory and a file-name pattern,
 * passes the combined file list to DependencyRunner, and prints each wrong dependency it reports
 * to standard error. The exit code is 1 when no arguments are given or any wrong dependency is
 * found, and 0 otherwise.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JSAnalyse.Core;

namespace JSAnalyse.ConsoleApp
{
    public class Program
    {
        static int Main(string[] args)
        {
            if (0 == args.Length)
            {
                Console.Error.WriteLine("ERROR: Please pass the javascript files which should be analysed.\n\n" +
                    "Example:\n" +
                    "JSAnalyse <path>\\*.js");

                return 1;
            }

            var filesToProcess = GetFilesToProcess(args);
            // Set only inside the inner loop, so results with no wrong dependencies leave it
            // false.
            bool anyErrors = false;

            // Each result names its source file and lists its wrong dependencies, each with a
            // line, a character position and the source line text.
            foreach (var dependencyRunnerResult in new DependencyRunner(filesToProcess).Start())
            {
                foreach (var wrongFileDependency in dependencyRunnerResult.WrongFileDependencies)
                {
                    anyErrors = true;
                    string message = string.Format(
                        "File {0} has wrong Dependency to File {1} in Line {2}, Character {3}\nSource: {4}",
                        dependencyRunnerResult.SourceFile,
                        wrongFileDependency.File,
                        wrongFileDependency.DependencySourceLocation.Line,
                        wrongFileDependency.DependencySourceLocation.Character,
                        wrongFileDependency.DependencySourceLocation.SourceLine);
                    Console.Error.WriteLine(message);
                }
            }

            return anyErrors ? 1 : 0;
        }

        static IEnumerable<string> GetFilesToProcess(IEnumerable<string> args)
        {
            var allFiles = new List<string>();

            foreach (var arg in args)
            {
                // Splits a pattern such as scripts\*.js into the directory scripts and the search
                // pattern *.js; a bare *.js has an empty directory, which is replaced below by the
                // current one.
                string path = Path.GetDirectoryName(arg) ?? String.Empty;
                string search = Path.GetFileName(arg) ?? String.Empty;
                if (path.Length == 0)
                {
                    path = ".";
                }

                // Matches from several arguments are appended; a file matched again is dropped
                // below, so each file is checked once, in the order first found.
                allFiles.AddRange(Directory.GetFiles(path, search));
            }

            return allFiles.Distinct();
        }
    }
}
