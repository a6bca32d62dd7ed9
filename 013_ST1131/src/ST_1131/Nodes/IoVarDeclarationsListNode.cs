/*
 * Gathers a unit's variable declaration blocks and offers both generation of all of them and
 * lookup of a single variable by name.
 */
using Irony.Parsing;
using ST_1131.Visitor;
namespace ST_1131.Nodes {
    public class IoVarDeclarationsListNode : ST_1131AstNode {
        public IoVarDeclarationsListNode() {
        }

        public override void Init(Irony.Ast.AstContext context, Irony.Parsing.ParseTreeNode treeNode) {
            base.Init(context, treeNode);
            // A parse child is added directly when it already has an AST node. A wrapper with one
            // child contributes that child instead, and everything else is skipped.
            foreach (ParseTreeNode iovnode in treeNode.ChildNodes) {
                if (iovnode.AstNode != null) {
                    AddChild(string.Empty, iovnode);
                } else if (iovnode.ChildNodes.Count == 1) {
                    if (iovnode.FirstChild.AstNode != null) {
                        AddChild(string.Empty, iovnode.FirstChild);
                    }
                }
            }
        }


        internal override void AcceptVisitor(ST_1131.Visitor.CodeGeneration icode) {
            foreach (IoVarDeclarationsNode iov in this.ChildNodes) {
                // Every block, whatever its kind, is written with the false flag.
                iov.GenerateVariables(icode, this, false);
            }
        }

        /// <summary>
        /// Searches the blocks in order and returns the first match, or null when no block declares
        /// the name.
        /// </summary>
        public VariableDeclarationNode FindVariable(string name) {
            VariableDeclarationNode decln;
            foreach (IoVarDeclarationsNode iov in this.ChildNodes) {
                decln = iov.FindVariable(name);
                if(decln!=null) {
                    return decln;
                }
            }
            return null;
        }

    }
}
