/*
 * Collects the statements of a block as direct children. For a STATEMENT_LIST parse node, each
 * wrapper child with exactly one child contributes that inner node. For any other term, the
 * children of its first child are added as they are.
 */
using Irony.Parsing;
using Irony.Interpreter;
using Irony.Interpreter.Ast;
using Irony.Ast;

using ST_1131.Visitor;

namespace ST_1131.Nodes
{
    public class StatementListNode : ST_1131AstNode
    {
        public StatementListNode()
            : base()
        {
        }

        public override void Init(AstContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);
            AsString = "<statlist> ::=";

            if (treeNode.Term.Name == "STATEMENT_LIST")
            {
                foreach (ParseTreeNode as2 in (treeNode.ChildNodes))
                {
                    // Wrappers with zero or several children are skipped, so they never appear in
                    // the list.
                    if (as2.ChildNodes.Count == 1)
                        this.AddChild(string.Empty, as2.FirstChild);
                }
                return;
            }

            // Reached only when the term is not STATEMENT_LIST, in which case the statements are
            // taken one level down.
            foreach (ParseTreeNode as1 in (treeNode.FirstChild.ChildNodes))
            {
                AddChild( string.Empty, as1 );
            }
        } //Init
    }
}
