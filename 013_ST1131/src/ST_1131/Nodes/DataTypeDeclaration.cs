/*
 * Collects the identifiers of a type declaration as children, and reports its name from its only
 * child when there is exactly one. Init scans plc_ident_sty nodes and adds the AST node found
 * under each plc_addr_ident. It handles both the case where the first child is a
 * plc_addr_ident_list and the case where the entries appear directly or wrapped one level deep.
 */
using System;
using Irony.Ast;
using Irony.Interpreter.Ast;
using Irony.Parsing;

namespace ST_1131.Nodes
{
	/// <summary>
	/// Summary description for DataTypeDeclaration.
	/// </summary>
	public class DataTypeDeclaration : ST_1131AstNode
	{
		public DataTypeDeclaration()
			: base()
		{
		}

		internal override String Name
		{
			get
			{
				String tempString;

				// With exactly one child of type ST_1131AstNode, the declaration takes that
				// child's name. With no children, several children, or a child of another type,
				// the base name is used.
				if (ChildNodes.Count == 1)
				{
					ST_1131AstNode child = ChildNodes[0] as ST_1131AstNode;
					if (child != null)
					{
						return child.Name;
					}
				}

				tempString = base.Name;

				return tempString;
			}
		}

		public override void Init(AstContext context,
								   ParseTreeNode treeNode)
		{
			base.Init(context, treeNode);	// MUST be called first. This does basic initialization and processes all child nodes recursively.

			foreach (var identSty in treeNode.ChildNodes)
			{
				if (identSty.Term.Name == "plc_ident_sty" && identSty.ChildNodes.Count >= 1 && identSty.FirstChild.Term.Name == "plc_addr_ident_list")
				{
					foreach (var twoNodes in identSty.ChildNodes)
					{
						// An entry is added only when its parse node already has an AST node
						// built; any other entry is skipped.
						if (twoNodes.FirstChild.Term.Name == "plc_addr_ident" && twoNodes.FirstChild.ChildNodes.Count >= 1 && twoNodes.FirstChild.FirstChild.AstNode != null)
						{
							AddChild(String.Empty, twoNodes.FirstChild.FirstChild);
						}
					}
				}
				else if (identSty.Term.Name == "plc_ident_sty")
				{
					foreach (var aNode in identSty.ChildNodes)
					{
						if (aNode.Term.Name == "plc_addr_ident")
						{
							if (aNode.ChildNodes.Count >= 1 && aNode.FirstChild.AstNode != null)
							{
								AddChild(String.Empty, aNode.FirstChild);
							}
						}
						else if (aNode.FirstChild.Term.Name == "plc_addr_ident" && aNode.FirstChild.ChildNodes.Count >= 1 && aNode.FirstChild.FirstChild.AstNode != null)
						{
							AddChild(String.Empty, aNode.FirstChild.FirstChild);
						}
					}
				}
			}
		}
	} // class
} // namespace
