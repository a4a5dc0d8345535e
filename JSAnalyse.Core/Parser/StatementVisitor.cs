using System.Collections.Generic;
using System.Linq;
using Jint.Expressions;

namespace JSAnalyse.Core.Parser
{
    /// <summary>
    /// Walks one parsed file and collects its outgoing calls (one per member chain or new
    /// expression) and what it declares.
    /// </summary>
    internal class StatementVisitor : IStatementVisitor
    {
        /// <summary>
        /// How many function bodies enclose the current node; names declared by function, var or
        /// plain assignment count only at the top level.
        /// </summary>
        private int _functionDepth;

        public StatementVisitor()
        {
            MemberExpressions = new List<DeclarationInfo>();
            Declarations = new List<DeclarationInfo>();
        }

        public List<DeclarationInfo> MemberExpressions { get; set; }

        public List<DeclarationInfo> Declarations { get; set; }

        public void Visit(Program program)
        {
            VisitAll(program.Statements);
        }

        public void Visit(BlockStatement blockStatement)
        {
            VisitAll(blockStatement.Statements);
        }

        public void Visit(FunctionDeclarationStatement functionDeclarationStatement)
        {
            AddTopLevelDeclaration(functionDeclarationStatement.Name, functionDeclarationStatement);
            VisitFunctionBody(functionDeclarationStatement.Statement);
        }

        public void Visit(FunctionExpression functionExpression)
        {
            VisitFunctionBody(functionExpression.Statement);
        }

        public void Visit(VariableDeclarationStatement variableDeclarationStatement)
        {
            AddTopLevelDeclaration(variableDeclarationStatement.Identifier, variableDeclarationStatement);
            if (variableDeclarationStatement.Expression != null)
            {
                variableDeclarationStatement.Expression.Accept(this);
            }
        }

        /// <summary>
        /// An assignment to a member chain declares the chain's names anywhere in the file.
        /// </summary>
        public void Visit(AssignmentExpression assignmentExpression)
        {
            if (assignmentExpression.Left is MemberExpression)
            {
                AddEntry(Declarations, GetNames(assignmentExpression.Left), assignmentExpression);
            }
            else if (assignmentExpression.Left is Identifier identifier)
            {
                AddTopLevelDeclaration(identifier.Text, assignmentExpression);
            }

            assignmentExpression.Left.Accept(this);
            assignmentExpression.Right.Accept(this);
        }

        public void Visit(MemberExpression memberExpression)
        {
            VisitChain(memberExpression, memberExpression);
        }

        public void Visit(PropertyExpression propertyExpression)
        {
        }

        public void Visit(MethodCall methodCall)
        {
            VisitAll(methodCall.Arguments);
        }

        public void Visit(Indexer indexer)
        {
            indexer.Index.Accept(this);
        }

        public void Visit(NewExpression newExpression)
        {
            VisitChain(newExpression.Expression, newExpression);
            VisitAll(newExpression.Arguments);
        }

        /// <summary>
        /// A plain identifier, such as a variable passed as an argument, is no call.
        /// </summary>
        public void Visit(Identifier identifier)
        {
        }

        /// <summary>
        /// The whole chain gives one call, located at the given node; calls and indexes inside it
        /// are walked on their own.
        /// </summary>
        private void VisitChain(Statement chain, Statement location)
        {
            AddEntry(MemberExpressions, GetNames(chain), location);
            var links = new List<Expression>();
            GetRoot(chain, links).Accept(this);
            links.ForEach(link => link.Accept(this));
        }

        private void VisitFunctionBody(Statement body)
        {
            _functionDepth++;
            body.Accept(this);
            _functionDepth--;
        }

        private void VisitAll(IEnumerable<Statement> statements)
        {
            foreach (var statement in statements)
            {
                statement.Accept(this);
            }
        }

        private void AddTopLevelDeclaration(string name, Statement location)
        {
            if (_functionDepth == 0)
            {
                AddEntry(Declarations, new List<string> { name }, location);
            }
        }

        /// <summary>
        /// The first name is the class, the second, if any, its member.
        /// </summary>
        private static void AddEntry(List<DeclarationInfo> entries, List<string> names, Statement location)
        {
            if (names.Count > 0)
            {
                var identifier = new IdentifierInfo(names[0], names.Count > 1 ? names[1] : null);
                entries.Add(new DeclarationInfo(identifier, location.Source.Start.Line, location.Source.Start.Char));
            }
        }

        /// <summary>
        /// The root identifier and each property name after it, up to the first call or index. A
        /// leading window, the global object, is dropped. Empty when the root is no identifier.
        /// </summary>
        private static List<string> GetNames(Statement chain)
        {
            var links = new List<Expression>();
            var names = new List<string>();
            if (GetRoot(chain, links) is Identifier root)
            {
                names.Add(root.Text);
                names.AddRange(links.TakeWhile(link => link is PropertyExpression).Select(link => ((PropertyExpression)link).Text));
            }

            if (names.Count > 0 && names[0] == Keyword.Window)
            {
                names.RemoveAt(0);
            }

            return names;
        }

        /// <summary>
        /// Returns the start of the chain and fills links with its members from left to right.
        /// </summary>
        private static Statement GetRoot(Statement chain, List<Expression> links)
        {
            while (chain is MemberExpression memberExpression)
            {
                links.Insert(0, memberExpression.Member);
                chain = memberExpression.Previous;
            }

            return chain;
        }
    }
}
