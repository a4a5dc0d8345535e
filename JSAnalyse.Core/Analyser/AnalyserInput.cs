/*
 * Carries one source file's declarations and the member references it makes, in the shape the
 * dependency analyser compares; both lists start empty and the runner fills them.
 */
using System.Collections.Generic;

namespace JSAnalyse.Core.Analyser
{
    internal class AnalyserInput
    {
        public AnalyserInput(string sourceFile)
        {
            SourceFile = sourceFile;
            Declarations = new List<CallDependencyInfo>();
            CallDependencies = new List<CallDependencyInfo>();
        }

        public List<CallDependencyInfo> Declarations { get; set; }

        public List<CallDependencyInfo> CallDependencies { get; set; }

        public string SourceFile { get; set; }
    }
}
