/*
 * Collects found and rejected file dependencies; AppendResult lets the analyser fold the result
 * for each reference into a running total by appending the other result's lists.
 */
using System.Collections.Generic;

namespace JSAnalyse.Core.Analyser
{
    internal class FileDependency
    {
        public FileDependency()
        {
            FileDependencies = new List<DependencyInfo>();
            WrongFileDependencies = new List<DependencyInfo>();
        }

        public List<DependencyInfo> FileDependencies { get; set; }

        public List<DependencyInfo> WrongFileDependencies { get; set; }
    }

    internal class DependencyAnalysisResult : FileDependency
    {
        public void AppendResult(DependencyAnalysisResult otherResult)
        {
            AppendListData(FileDependencies, otherResult.FileDependencies);
            AppendListData(WrongFileDependencies, otherResult.WrongFileDependencies);
        }

        /// <summary>
        /// Appends items in the order given after the existing entries, and duplicates are kept.
        /// </summary>
        private void AppendListData<T>(List<T> targetListProperty, IEnumerable<T> listToAppend)
        {
            if (targetListProperty == null)
            {
                targetListProperty = new List<T>();
            }

            targetListProperty.AddRange(listToAppend);
        }
    }
}
