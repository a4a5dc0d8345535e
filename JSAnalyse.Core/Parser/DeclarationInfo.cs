/*
 * Records a parsed identifier together with its line and character, which are wrapped into a new
 * SourceLocation at construction.
 */
namespace JSAnalyse.Core.Parser
{
    internal class DeclarationInfo
    {
        public DeclarationInfo(IdentifierInfo identifier, int line, int character)
        {
            Identifier = identifier;
            MemberSourceLocation = new SourceLocation { Line = line, Character = character };
        }

        public SourceLocation MemberSourceLocation { get; set; }

        public IdentifierInfo Identifier { get; set; }
    }
}
