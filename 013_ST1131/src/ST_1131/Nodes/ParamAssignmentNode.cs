using Irony.Parsing;
using Irony.Interpreter;
using Irony.Interpreter.Ast;
using Irony.Ast;

namespace ST_1131.Nodes
{
    public class ParamAssignmentNode : ST_1131AstNode
    {
        public ParamAssignmentNode()
            : base()
        {
        }

        public override void Init(AstContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);

            // Each child chain with a single child is pruned down to its first branching or action
            // node, so wrapper terms never reach the AST.
            foreach (ParseTreeNode treeNode1 in treeNode.ChildNodes)
            {
                // bug #74 - get rid of singular expressions such as <ARRAY_INDEX_LIST> ::= <EXPRESSION>
                if ((treeNode1.ChildNodes.Count == 1) && (AddLeafOrDescend(context, treeNode1)))
                    continue;

                if (treeNode1.AstNode != null)
                {
                    AddChild(string.Empty, treeNode1); //Creates new AST-child node for parameter and copies 'role' , if any
                }
                else
                {
                    foreach (ParseTreeNode childNode in treeNode1.ChildNodes)
                        AddChild(string.Empty, childNode); //No AstNode create a child node
                }
            }
        }
   
    }
}
