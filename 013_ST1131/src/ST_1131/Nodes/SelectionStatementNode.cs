using Irony.Parsing;
using Irony.Interpreter;
using Irony.Interpreter.Ast;
using Irony.Ast;

namespace ST_1131.Nodes
{
    /// <summary>
    /// Pass-through node for IF or CASE; only its single inner statement is kept.
    /// </summary>
    public class SelectionStatementNode : ST_1131AstNode
    {
        public SelectionStatementNode()
            : base()
        {
        }

        public override void Init(AstContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);

            AsString = "<selection_stat> ::=";

            // no effect on the generated code, copy node to AST tree
            AddChild(string.Empty, treeNode.FirstChild);

        }
    }
}
