/*
 * Translates a Structured Text WHILE loop into a C# while statement, taking the condition from
 * child 1 and the body from child 3 of the parse node.
 */
using System;
using System.Linq;
using ST_1131;
using Irony;
using Irony.Parsing;
using Irony.Interpreter.Ast;
using System.Management.Instrumentation;
using Irony.Ast;

namespace ST_1131.Nodes
{
    /// <summary>
    /// WHILE Expression DO Statements END_WHILE
    /// </summary>
    public class WhileStatementNode : ST_1131AstNode
    {
        public ST_1131AstNode expression;
        public StatementListNode statementList;

        public WhileStatementNode()
        {
        }

        public override void Init(AstContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);

            AsString = ("WHILE...");

            expression = AddChild("(Expression)", treeNode.ChildNodes[1]) as ST_1131AstNode;
            statementList = AddChild("(StatementList)", treeNode.ChildNodes[3]) as StatementListNode;
        }

        internal override void AcceptVisitor(Visitor.CodeGeneration script)
        {
            script.Append("while(", true);
            expression.AcceptVisitor(script);
            script.Append("){" + Environment.NewLine);
            // At the start of every iteration, ConsolePanel.script__._timeAdvance() is called
            // before the body runs.
            script.Append("ConsolePanel.script__._timeAdvance();" + Environment.NewLine, true);
            // AddTab and RemoveTab wrap the body so that nested statements are indented one level
            // deeper.
            script.AddTab();
            statementList.AcceptVisitor(script);
            script.RemoveTab();
            script.Append("}" + Environment.NewLine, true);
        }
    }
}
