// Stand-in for the old Jint parser API: Compile turns a script into the Jint.Expressions tree,
// handing the parsing itself on to Acornima.
using System.Collections.Generic;
using System.Linq;
using Jint.Expressions;
using Ast = Acornima.Ast;

namespace Jint
{
    public class JintEngine
    {
        /// <summary>
        /// A syntax error propagates as Acornima's exception.
        /// </summary>
        public static Program Compile(string source, bool debugInformation)
        {
            Ast.Script script = new Acornima.Parser().ParseScript(source);
            return At(new Program { Statements = ConvertAll(script.ChildNodes) }, script);
        }

        /// <summary>
        /// Calls and member accesses become chains built from the left: Foo.bar(1) is
        /// MemberExpression(MethodCall, MemberExpression(PropertyExpression bar, Identifier Foo)).
        /// Nodes the tree has no class for become a BlockStatement of their children.
        /// </summary>
        private static Statement Convert(Ast.Node node)
        {
            switch (node)
            {
                case Ast.Identifier identifier:
                    return At(new Identifier { Text = identifier.Name }, node);
                case Ast.FunctionDeclaration function:
                    return At(new FunctionDeclarationStatement { Name = function.Id.Name, Statement = Block(node) }, node);
                case Ast.FunctionExpression or Ast.ArrowFunctionExpression:
                    return At(new FunctionExpression { Statement = Block(node) }, node);
                case Ast.VariableDeclarator { Id: Ast.Identifier id } declarator:
                    return At(new VariableDeclarationStatement { Identifier = id.Name, Expression = declarator.Init == null ? null : Convert(declarator.Init) }, node);
                case Ast.AssignmentExpression assignment:
                    return At(new AssignmentExpression { Left = Convert(assignment.Left), Right = Convert(assignment.Right) }, node);
                case Ast.CallExpression call:
                    return Chain(At(new MethodCall { Arguments = ConvertAll(call.Arguments) }, node), call.Callee, node);
                case Ast.MemberExpression { Computed: true } member:
                    return Chain(At(new Indexer { Index = Convert(member.Property) }, member.Property), member.Object, node);
                case Ast.MemberExpression member:
                    return Chain(At(new PropertyExpression { Text = (member.Property as Ast.Identifier)?.Name }, member.Property), member.Object, node);
                case Ast.NewExpression newExpression:
                    return At(new NewExpression { Expression = Convert(newExpression.Callee), Arguments = ConvertAll(newExpression.Arguments) }, node);
                case Ast.ChainExpression chain:
                    return Convert(chain.Expression);
                default:
                    // Unlike Jint's own parser, which builds typed nodes such as IfStatement or
                    // BinaryExpression, this stub turns every other node into a BlockStatement of
                    // its children, so operators and literal values are lost.
                    return Block(node);
            }
        }

        private static MemberExpression Chain(Expression member, Ast.Node previous, Ast.Node node)
        {
            return At(new MemberExpression { Member = member, Previous = Convert(previous) }, node);
        }

        private static BlockStatement Block(Ast.Node node)
        {
            return At(new BlockStatement { Statements = ConvertAll(node.ChildNodes) }, node);
        }

        private static List<Statement> ConvertAll(IEnumerable<Ast.Node> nodes)
        {
            return nodes.Select(Convert).ToList();
        }

        private static T At<T>(T statement, Ast.Node node) where T : Statement
        {
            statement.Source = new SourceCodeDescriptor { Start = new Position { Line = node.Location.Start.Line, Char = node.Location.Start.Column } };
            return statement;
        }
    }
}
