/*
 * Output of parsing one file: the identifiers it declares and the member references it makes, both
 * starting empty until the parser replaces them.
 */
using System.Collections.Generic;

namespace JSAnalyse.Core.Parser
{
    internal class ParserResult
    {
        public ParserResult(string sourceFile)
        {
            SourceFile = sourceFile;
            Declarations = new List<DeclarationInfo>();
            CallDependencies = new List<DeclarationInfo>();
        }

        public List<DeclarationInfo> Declarations { get; set; }

        public List<DeclarationInfo> CallDependencies { get; set; }

        public string SourceFile { get; set; }
    }
}
