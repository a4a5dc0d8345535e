/*
 * Runs the whole check: each JavaScript file is parsed, its declarations and references are
 * converted into analyser input, and each file is analysed against every other file with the
 * configured rules. Only the rejected dependencies are returned, one result for each input file in
 * input order. Each entry gets its source line text filled in from the depending file.
 */
using JSAnalyse.Core.Analyser;
using JSAnalyse.Core.Approver;
using JSAnalyse.Core.Interfaces;
using JSAnalyse.Core.Parser;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JSAnalyse.Core
{
    public class DependencyRunner
    {
        private readonly List<JavascriptFileInfo> _javascriptFiles;
        private IAllowedDependencies _allowedDependencies;

        public DependencyRunner(IEnumerable<string> javascriptFiles, IAllowedDependencies allowedDependencies)
        {
            _javascriptFiles = ConvertToJavascriptFileInfo(javascriptFiles);
            _allowedDependencies = allowedDependencies;
        }

        /// <summary>
        /// Without explicit rules, dependencies are checked against the XML rule file.
        /// </summary>
        public DependencyRunner(IEnumerable<string> javascriptFiles)
        {
            _javascriptFiles = ConvertToJavascriptFileInfo(javascriptFiles);
            _allowedDependencies = new AllowedDependenciesXmlReader();
        }

        /// <summary>
        /// Accepts file infos that are already built and uses them as given.
        /// </summary>
        public DependencyRunner(List<JavascriptFileInfo> javascriptFiles, IAllowedDependencies allowedDependencies)
        {
            _javascriptFiles = javascriptFiles;
            _allowedDependencies = allowedDependencies;
        }

        public List<DependencyRunnerResult> Start()
        {
            var result = new List<DependencyRunnerResult>();
            // All files are parsed before any analysis, because every file's declarations must
            // exist before another file can be matched against them.
            List<ParserResult> parserResults = ParseAllJavascriptFiles();
            List<AnalyserInput> analyserInputs = ConvertToAnalyserInput(parserResults);
            foreach (var item in analyserInputs)
            {
                // The candidate list excludes the current file by reference, so a file never
                // counts as depending on itself.
                var dependencyAnalyser = new DependencyAnalyser(_allowedDependencies, item, analyserInputs.Where(i => i != item).ToList());
                var dependencyAnalyserResult = dependencyAnalyser.Analyse();
                result.Add(CreateDependencyRunnerResult(item.SourceFile, dependencyAnalyserResult.WrongFileDependencies));
            }

            return result;
        }

        private DependencyRunnerResult CreateDependencyRunnerResult(string sourceFile,
            List<DependencyInfo> wrongFileDependencies)
        {
            DependencyRunnerResult dependencyRunnerResult = new DependencyRunnerResult()
            {
                SourceFile = sourceFile,
                WrongFileDependencies = wrongFileDependencies
            };

            // Looks up the depending file's content to copy the referenced line's text onto each
            // rejected dependency; if no file has that name, SourceLine is left unchanged.
            foreach (var item in dependencyRunnerResult.WrongFileDependencies)
            {
                var fileInfo = _javascriptFiles.FirstOrDefault(i => i.File == sourceFile);
                if (fileInfo != null)
                {
                    item.DependencySourceLocation.SourceLine = ReadLineFromString(fileInfo.FileContent, item.DependencySourceLocation.Line);
                }
            }

            return dependencyRunnerResult;
        }

        private string ReadLineFromString(string content, int lineNumber)
        {
            string retValue = string.Empty;
            using (var reader = new StringReader(content))
            {
                string lineValue;
                int currentLineNumber = 1;
                while ((lineValue = reader.ReadLine()) != null)
                {
                    if (currentLineNumber == lineNumber)
                    {
                        retValue = lineValue;
                        break;
                    }
                    currentLineNumber++;
                }
            }

            return retValue;
        }

        private List<ParserResult> ParseAllJavascriptFiles()
        {
            // A new parser for each file gives each parse its own visitor, whose collected lists
            // become that file's result.
            return _javascriptFiles.Select(file => new JavascriptParser().Parse(file)).ToList();
        }

        private static List<JavascriptFileInfo> ConvertToJavascriptFileInfo(IEnumerable<string> javascriptFiles)
        {
            return javascriptFiles.Select(item => new JavascriptFileInfo(item)).ToList();
        }

        private static List<AnalyserInput> ConvertToAnalyserInput(List<ParserResult> parserResults)
        {
            return parserResults.Select(ConvertToAnalyserInput).ToList();
        }

        /// <summary>
        /// Parser entries are copied into CallDependencyInfo objects that keep the same identifier
        /// and location objects.
        /// </summary>
        private static AnalyserInput ConvertToAnalyserInput(ParserResult parserResult)
        {
            var result = new AnalyserInput(parserResult.SourceFile);

            foreach (var item in parserResult.CallDependencies)
            {
                result.CallDependencies.Add(new CallDependencyInfo(item.Identifier, item.MemberSourceLocation));
            }

            foreach (var item in parserResult.Declarations)
            {
                result.Declarations.Add(new CallDependencyInfo(item.Identifier, item.MemberSourceLocation));
            }

            return result;
        }
    }
}
