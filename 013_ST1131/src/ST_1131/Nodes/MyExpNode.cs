using Irony.Parsing;
using Irony.Interpreter;
using Irony.Interpreter.Ast;
using Irony.Ast;

namespace ST_1131.Nodes
{
    /// <summary>
    /// Generic expression node that flattens parse nodes without an AST node of their own into
    /// their children.
    /// </summary>
    public class MyExpNode : ST_1131AstNode
    {
        public MyExpNode()
        {
        }
        public override void Init(AstContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);

            foreach (ParseTreeNode treeNode1 in treeNode.ChildNodes)
            {
                if (treeNode1.AstNode != null)
                {
                    AddChild(string.Empty, treeNode1); //Creates new AST-child node for parameter and copies 'role' , if any
                }
                else
                {
                    // Parse nodes with no AST node are skipped over, and their children are
                    // attached directly instead.
                    foreach (ParseTreeNode childNode in treeNode1.ChildNodes)
                        AddChild(string.Empty, childNode); //No AstNode create a child node
                }
            }

        }
    }
}
