// Stand-in for the old Jint parser API: the syntax tree that JintEngine.Compile returns and
// the visitor that walks it.
using System.Collections.Generic;

namespace Jint.Expressions
{
    /// <summary>
    /// Line counts from 1, Char (the column) from 0.
    /// </summary>
    public class Position
    {
        public int Line { get; set; }

        public int Char { get; set; }
    }

    public class SourceCodeDescriptor
    {
        public Position Start { get; set; }
    }

    public abstract class Statement
    {
        public SourceCodeDescriptor Source { get; set; }

        public abstract void Accept(IStatementVisitor visitor);
    }

    public abstract class Expression : Statement
    {
    }

    public interface IStatementVisitor
    {
        void Visit(Program program);

        void Visit(BlockStatement blockStatement);

        void Visit(FunctionDeclarationStatement functionDeclarationStatement);

        void Visit(FunctionExpression functionExpression);

        void Visit(VariableDeclarationStatement variableDeclarationStatement);

        void Visit(AssignmentExpression assignmentExpression);

        void Visit(MemberExpression memberExpression);

        void Visit(PropertyExpression propertyExpression);

        void Visit(MethodCall methodCall);

        void Visit(Indexer indexer);

        void Visit(NewExpression newExpression);

        void Visit(Identifier identifier);
    }

    public class Program : Statement
    {
        public List<Statement> Statements { get; set; }

        public override void Accept(IStatementVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    public class BlockStatement : Statement
    {
        public List<Statement> Statements { get; set; }

        public override void Accept(IStatementVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    public class FunctionDeclarationStatement : Statement
    {
        public string Name { get; set; }

        public Statement Statement { get; set; }

        public override void Accept(IStatementVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    public class FunctionExpression : Expression
    {
        public Statement Statement { get; set; }

        public override void Accept(IStatementVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    public class VariableDeclarationStatement : Statement
    {
        public string Identifier { get; set; }

        public Statement Expression { get; set; }

        public override void Accept(IStatementVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    public class AssignmentExpression : Expression
    {
        public Statement Left { get; set; }

        public Statement Right { get; set; }

        public override void Accept(IStatementVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    public class MemberExpression : Expression
    {
        public Expression Member { get; set; }

        public Statement Previous { get; set; }

        public override void Accept(IStatementVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    public class PropertyExpression : Expression
    {
        public string Text { get; set; }

        public override void Accept(IStatementVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    public class MethodCall : Expression
    {
        public List<Statement> Arguments { get; set; }

        public override void Accept(IStatementVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    public class Indexer : Expression
    {
        public Statement Index { get; set; }

        public override void Accept(IStatementVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    public class NewExpression : Expression
    {
        public Statement Expression { get; set; }

        public List<Statement> Arguments { get; set; }

        public override void Accept(IStatementVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    public class Identifier : Expression
    {
        public string Text { get; set; }

        public override void Accept(IStatementVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
