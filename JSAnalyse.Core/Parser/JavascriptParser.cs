/*
 * Compiles a JavaScript source with Jint and walks the resulting program with a statement visitor
 * to gather declarations and member references.
 */
using Jint;
using Jint.Expressions;

namespace JSAnalyse.Core.Parser
{
    internal class JavascriptParser
    {
        private Program _program;
        private StatementVisitor _visitor = new StatementVisitor();

        public ParserResult Parse(JavascriptFileInfo jsFileInfo)
        {
            return Parse(jsFileInfo.FileContent, jsFileInfo.File);
        }

        private ParserResult Parse(string javascriptContent, string fileName)
        {
            ParserResult parserResult = new ParserResult(fileName);
            _program = JintEngine.Compile(javascriptContent, true);

            // If compilation yields no program, the visitor's current lists are still returned.
            if (_program != null)
            {
                _program.Accept(_visitor);
            }

            // The result holds the visitor's list instances themselves, not copies.
            parserResult.CallDependencies = _visitor.MemberExpressions;
            parserResult.Declarations = _visitor.Declarations;
            return parserResult;
        }
    }
}
