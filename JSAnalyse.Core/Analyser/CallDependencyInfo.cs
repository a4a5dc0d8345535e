/*
 * Pairs a class and member identifier with where it appears in the source, and serves both for
 * declarations and for the references a file makes.
 */
using JSAnalyse.Core;
using JSAnalyse.Core.Parser;

namespace JSAnalyse.Core.Analyser
{
    internal class CallDependencyInfo
    {
        public CallDependencyInfo(IdentifierInfo identifier, SourceLocation sourceLocation)
        {
            Identifier = identifier;
            MemberSourceLocation = sourceLocation;
        }

        public SourceLocation MemberSourceLocation { get; set; }

        public IdentifierInfo Identifier { get; set; }
    }
}
