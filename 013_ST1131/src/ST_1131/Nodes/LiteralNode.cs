/*
 * Builds a literal AST node whose value is the token value of its parse node; AsString gives a
 * display form in which strings are quoted.
 */
using Irony.Ast;
using Irony.Parsing;
using Irony.Interpreter.Ast;




namespace ST_1131.Nodes
{
    public class LiteralNode : ST_1131AstNode
    {
        public object value;

        public LiteralNode()
        {

        }

        public override void Init(AstContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);
          
            // A leaf's token is looked up first so the following test can read it.
            if (treeNode.ChildNodes.Count == 0)
                treeNode.FindToken();

            if ((treeNode.ChildNodes.Count == 0) && (treeNode.Token != null))
            {
                value = treeNode.Token.Value;
                AsString = value == null ? "(null)" : value.ToString();
                if (value is string)
                    AsString = "\"" + AsString + "\"";
            }
            else if (treeNode.ChildNodes.Count > 1 && treeNode.FirstChild.Token != null)
            {
                value = treeNode.FirstChild.Token.Value;
                AsString = value == null ? "(null)" : value.ToString();
                if (value is string)
                    AsString = "\"" + AsString + "\"";
            }
        }


    }
}
