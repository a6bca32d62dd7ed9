/*
 * Wraps an iteration statement: Init adds the first child of the parse node as the only AST child
 * and sets a fixed AsString label.
 */
using Irony.Ast;
using Irony.Parsing;
using Irony.Interpreter.Ast;



namespace ST_1131.Nodes
{
    public class IterationStatementNode : ST_1131AstNode
    {

        public IterationStatementNode()
        {

        }

        public override void Init(AstContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);
            AsString = "IterationStatementNode";
            this.AddChild(string.Empty, treeNode.FirstChild);
        }
    }
}
