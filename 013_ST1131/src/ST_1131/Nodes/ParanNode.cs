/*
 * Stands for a parenthesis token. Init records "(" or ")" from the term name, and code generation
 * writes that text back.
 */
using System.Linq;

using Irony.Parsing;
using Irony.Interpreter;
using Irony.Interpreter.Ast;
using Irony.Ast;

using ST_1131.Visitor;

namespace ST_1131.Nodes
{
    public class ParanNode : ST_1131AstNode
    {
        private string txt = null;

        public ParanNode()
        {
        }

        public override void Init(AstContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);

            // For any other term txt stays null and the node emits nothing.
            if (treeNode.Term.Name == "LEFT_PAREN")
                txt = "(";
            else if (treeNode.Term.Name == "RIGHT_PAREN")
                txt = ")";
        }

        internal override void AcceptVisitor(CodeGeneration as1)
        {
            if (txt != null)
                as1.Append(txt);
        }

    }
}
