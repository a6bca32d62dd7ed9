using System;
using System.Linq;
using System.Text;
using Irony.Ast;
using Irony.Parsing;

namespace ST_1131.Nodes
{
	/// <summary>
	/// Summary description for ArrayInitializationNode.
	/// </summary>
	public class ArrayInitializationNode : ST_1131AstNode
	{
		public ArrayInitializationNode()
			: base()
		{
		}

		/// <summary>
		/// Keeps only list entries whose first child is an IDENTIFIER, adding that child's own
		/// first child as a node; the entries are read from the second child, so a non-empty node
		/// needs at least two children.
		/// </summary>
		public override void Init(AstContext context, ParseTreeNode treeNode)
		{
			base.Init(context, treeNode);	// MUST be called first. This does basic initialization and processes all child nodes recursively.

			if (treeNode.ChildNodes.Count != 0)
			{
				foreach (var childNodes in treeNode.ChildNodes[1].ChildNodes)
				{
					if (childNodes.FirstChild.Term.Name == "IDENTIFIER")
					{
						// The hard coded constant here must match what is in the grammar file. I couldn't figure a way to specify this
						// constant in the grammar file for access here.
						AddChild(String.Empty, childNodes.FirstChild.FirstChild);
					}
				}
			}
		}

		internal override void AcceptVisitor(Visitor.CodeGeneration visitor)
		{
			StringBuilder output = new StringBuilder();

			this.VisitWithOutput(visitor, output);

			visitor.Append(output.ToString());
		}

		/// <summary>
		/// Writes a brace-enclosed, comma-separated list into the shared builder so nested
		/// initializers end up inside their parent's braces, for example {1, {2, 3}}.
		/// </summary>
		internal override void VisitWithOutput(Visitor.CodeGeneration visitor, StringBuilder output)
		{
			visitor.Append(output, "{", false);

			for (int index = 0; index < ChildNodes.Count; ++index)
			{
				if (index > 0)
				{
					visitor.Append(output, ", ", false);
				}

				// ConstantNode and nested initializers are tried before the general ST_1131AstNode
				// case so each is written through its own VisitWithOutput.
				ConstantNode constant = ChildNodes[index] as ConstantNode;
				if (constant != null)
				{
					constant.VisitWithOutput(visitor, output);
					continue;
				}

				ArrayInitializationNode arrayInitializationNode = ChildNodes[index] as ArrayInitializationNode;
				if (arrayInitializationNode != null)
				{
					arrayInitializationNode.VisitWithOutput(visitor, output);
					continue;
				}

				ST_1131AstNode node = ChildNodes[index] as ST_1131AstNode;
				if (node != null)
				{
					node.VisitWithOutput(visitor, output);
					continue;
				}

				// A child that is not an ST_1131AstNode cannot write into the builder, so it stops
				// generation.
				throw new NotImplementedException();
			}

			visitor.Append(output, "}", false);
		}
	} // class

} // namespace
