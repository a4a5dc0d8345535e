/*
 * Finds which other files declare what one file references, and which of those links the
 * allowed-dependency rules reject. Analyse loops over the file's call dependencies.
 * SearchDependencies tests each reference against every candidate file, and the results for each
 * reference are merged into one. A reference that matches several files gives one entry per file.
 */
using System.Collections.Generic;
using System.Linq;
using JSAnalyse.Core.Interfaces;

namespace JSAnalyse.Core.Analyser
{
    internal class DependencyAnalyser
    {
        private AnalyserInput _currentFile;
        private List<AnalyserInput> _possibleDependentFiles;
        private IAllowedDependencies _allowedDependencies;

        public DependencyAnalyser(IAllowedDependencies allowedDependencies, AnalyserInput currentFile, List<AnalyserInput> possibleDependentFiles)
        {
            _currentFile = currentFile;
            _possibleDependentFiles = possibleDependentFiles;
            _allowedDependencies = allowedDependencies;
        }

        public DependencyAnalysisResult Analyse()
        {
            var dependencyAnalyserResult = new DependencyAnalysisResult();

            foreach (var item in _currentFile.CallDependencies)
            {
                dependencyAnalyserResult.AppendResult(SearchDependencies(item));
            }

            return dependencyAnalyserResult;
        }

        /// <summary>
        /// Each matching file is recorded in FileDependencies; the same DependencyInfo object also
        /// goes into WrongFileDependencies when the rules deny the pair, so both lists can share
        /// instances.
        /// </summary>
        private DependencyAnalysisResult SearchDependencies(CallDependencyInfo callDependency)
        {
            var result = new DependencyAnalysisResult();

            foreach (var dependentFile in _possibleDependentFiles)
            {
                if (HasDependencies(callDependency, dependentFile))
                {
                    var dependency = new DependencyInfo(dependentFile.SourceFile, callDependency.MemberSourceLocation.Line, callDependency.MemberSourceLocation.Character);
                    result.FileDependencies.Add(dependency);

                    if (!_allowedDependencies.IsAllowed(_currentFile.SourceFile, dependentFile.SourceFile))
                    {
                        result.WrongFileDependencies.Add(dependency);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// A declaration matches when the class names are equal and it either names no member,
        /// which stands for the whole class, or names the same member; for example, a declaration
        /// "Cart" with an empty member matches a call to Cart.add.
        /// </summary>
        private bool HasDependencies(CallDependencyInfo callDependency, AnalyserInput possibleDependencies)
        {
            return possibleDependencies.Declarations.Any(possibleDependency =>
                    possibleDependency.Identifier.ClassName == callDependency.Identifier.ClassName &&
                    (string.IsNullOrEmpty(possibleDependency.Identifier.Member) ||
                    possibleDependency.Identifier.Member == callDependency.Identifier.Member));
        }
    }
}
