/*
 * Flattens an expression's parse tree into this node's child list. A node with a single child is
 * handled by AddLeafOrDescend when that call succeeds. Otherwise each child that has its own AST
 * node is added, and children without one have their own children added directly.
 */
using System;
using Irony.Ast;
using Irony.Interpreter.Ast;
using Irony.Parsing;

namespace ST_1131.Nodes
{
	/// <summary>
	/// Summary description for Expression.
	/// </summary>
	public class Expression : ST_1131AstNode
	{
		public Expression()
			: base()
		{
		}

		public override void Init(AstContext context, ParseTreeNode treeNode)
		{
			base.Init(context, treeNode);	// MUST be called first. This does basic initialization and processes all child nodes recursively.

			if (treeNode.ChildNodes.Count == 1 && AddLeafOrDescend(context, treeNode))
			{
                return;
            }

            foreach(var aNode in treeNode.ChildNodes)
            {
                if (aNode.AstNode != null)
                {
                    // When a child only wraps a single child that has an AST node, the wrapper is
                    // skipped and the inner node is added instead.
                    if (aNode.ChildNodes.Count == 1 && aNode.FirstChild.AstNode != null)
                    {
                        AddChild(String.Empty, aNode.FirstChild);
                    }
                    else
                    {
                        AddChild(String.Empty, aNode);
                    }
                }
                else
                {
                    foreach(var lNode in aNode.ChildNodes)
                    {
                        AddChild(String.Empty, lNode);
                    }
                }
            }
		}
	} // class
} // namespace
