/*
 * Turns REPEAT <statements> UNTIL <expression> into an endless loop. The body is emitted first and
 * a break is emitted when the condition compares equal to OK, so the body always runs at least
 * once.
 */
using System;
using System.Linq;

using Irony.Parsing;
using Irony.Interpreter;
using Irony.Interpreter.Ast;
using Irony.Ast;

namespace ST_1131.Nodes
{
    public class RepeatStatementNode : ST_1131AstNode
    {
        public ST_1131AstNode expression;
        public StatementListNode statementList;

        public RepeatStatementNode()
            : base()
        {
        }

        public override void Init(AstContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);

            AsString = "< repeat_stat > ::=";

            // ignore the REPEAT and UNTI
            statementList = AddChild("<statlist>", treeNode.ChildNodes[1]) as StatementListNode;
            // Parse children 1 and 3 are the statement list and the condition. Children 0 and 2
            // are the keywords and get no AST node.
            expression = AddChild("<expr>", treeNode.ChildNodes[3]) as ST_1131AstNode;
        }

        #region Code Generation
        internal override void AcceptVisitor(Visitor.CodeGeneration as1)
        {
            as1.Append( "while ( true )" + Environment.NewLine, true);
            as1.Append( "{" + Environment.NewLine, true);
            as1.AddTab();

            statementList.AcceptVisitor(as1);

            // The check comes after the body, which preserves REPEAT's test-at-end behaviour.
            as1.Append( "if ( ( ", true);

            expression.AcceptVisitor(as1);

            as1.Append( " ) == ( OK ) )  break;" + Environment.NewLine);
            as1.RemoveTab();
            as1.Append( "}" + Environment.NewLine, true);
        }

        #endregion
    }
}
