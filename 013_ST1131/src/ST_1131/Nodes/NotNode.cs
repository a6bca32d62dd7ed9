/*
 * Emits the prefix of a negation: a logical "!" when IsBoolExp is set and a bitwise "~" otherwise,
 * each preceded by an opening parenthesis. Neither the operand nor a closing parenthesis is
 * written by this node.
 */
using System.Linq;

using Irony.Parsing;
using Irony.Interpreter;
using Irony.Interpreter.Ast;
using Irony.Ast;

using ST_1131.Visitor;

namespace ST_1131.Nodes
{
    public class NotNode : ST_1131AstNode
    {
        public bool IsBoolExp = false;

        public NotNode()
            : base()
        {
        }

        public override void Init(AstContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);
        }

        #region Code Generation

        internal override void AcceptVisitor(CodeGeneration as1)
        {
            if (IsBoolExp)
            {
                as1.Append(" (!");
            }
            else
            {
                as1.Append("(~");
            }
        }
        #endregion
    }
}
