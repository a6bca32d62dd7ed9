using Irony.Ast;
using Irony.Interpreter.Ast;
using Irony.Parsing;

namespace ST_1131.Nodes
{
	public class CaseListElement : ST_1131AstNode
	{
		public CaseListElement()
			: base()
		{
		}

		/// <summary>
		/// Wraps the single first child as the CaseElement.
		/// </summary>
		public override void Init(AstContext context, ParseTreeNode treeNode)
		{
			base.Init(context, treeNode);	// MUST be called first. This does basic initialization and processes all child nodes recursively.

			AsString = "Case_List_Element";

			AddChild("CaseElement", treeNode.FirstChild);
		}
	}
}
