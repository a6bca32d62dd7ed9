using Irony.Ast;
using Irony.Interpreter.Ast;
using Irony.Parsing;

namespace ST_1131.Nodes
{
	/// <summary>
	/// Summary description for ElementaryTypeNameNode.
	/// </summary>
	public class ElementaryTypeNameNode : ST_1131AstNode
	{
		string type;

		public ElementaryTypeNameNode()
			: base()
		{
		}

		/// <summary>
		/// Takes the type name from the term names of the parse nodes. Enumerated and string types
		/// are one or more levels deeper, WSTRING going one deeper than STRING, and
		/// STRING_DEFINITION uses the token text.
		/// </summary>
		public override void Init(AstContext context, ParseTreeNode treeNode)
		{
			base.Init(context, treeNode);	// MUST be called first. This does basic initialization and processes all child nodes recursively.


			if (treeNode.FirstChild.Term.Name == "ENUMERATED_NAME")
			{
				type = treeNode.FirstChild.FirstChild.Term.Name;
			}
			else if (treeNode.FirstChild.Term.Name == "STRINGTYPE")
			{
				if (treeNode.FirstChild.FirstChild.Term.Name == "WSTRING")
				{
					type = treeNode.FirstChild.FirstChild.FirstChild.FirstChild.Term.Name;
				}
				else
				{
					type = treeNode.FirstChild.FirstChild.FirstChild.Term.Name;
				}
			}
			else if (treeNode.FirstChild.Term.Name == "STRING_DEFINITION")
			{
				type = treeNode.FirstChild.Token.ValueString;
			}
			else
			{
				type = treeNode.FirstChild.Term.Name;
			}
			AsString = type;
		}
	} // class
} // namespace
