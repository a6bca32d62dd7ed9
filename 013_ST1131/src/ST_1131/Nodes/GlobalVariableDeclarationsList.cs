/*
 * Collects global variable sections by turning each parse child into an AST child, keeping their
 * order.
 */
using Irony.Parsing;
using ST_1131.Visitor;
namespace ST_1131.Nodes {
    public class GlobalVariableDeclarationsList : ST_1131AstNode {
        public GlobalVariableDeclarationsList() {
        }
        public override void Init(Irony.Ast.AstContext context, Irony.Parsing.ParseTreeNode treeNode) {
            base.Init(context, treeNode);
            foreach (ParseTreeNode variabledeclaration in treeNode.ChildNodes) {
                AddChild(string.Empty, variabledeclaration);
            }
        }
    }
}
