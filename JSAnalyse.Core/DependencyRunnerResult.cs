/*
 * Reports one input file and the dependencies the rules rejected for it.
 */
using System.Collections.Generic;

namespace JSAnalyse.Core
{
    public class DependencyRunnerResult
    {
        public string SourceFile { get; set; }

        public List<DependencyInfo> WrongFileDependencies { get; set; }
    }
}
