using System;
using System.Collections.Generic;
using System.Linq;
using Irony.Ast;
using Irony.Interpreter.Ast;
using Irony.Parsing;

namespace ST_1131.Nodes
{
	/// <summary>
	/// Summary description for CaseStatementNode.
	/// </summary>
	public class CaseStatementNode : ST_1131AstNode
	{
		public AstNode caseExpression;
		public List<AstNode> caseElements;
		public AstNode elseExpression;

		public CaseStatementNode()
			: base()
		{
		}

		/// <summary>
		/// Expects the expression at index 1, the element list at index 3 and an optional ELSE at
		/// index 4, whose last child is the else body.
		/// </summary>
		public override void Init(AstContext context,
								   ParseTreeNode treeNode)
		{
			base.Init(context, treeNode);	// MUST be called first. This does basic initialization and processes all child nodes recursively.

			// The string to print when the ParseTree is displayed.
			AsString = "CaseStatement";

			// The expression we will be switching off of.
			caseExpression = AddChild("Case_Expression", treeNode.ChildNodes[1]);

			// Process the CaseElements
			caseElements = new List<AstNode>();
			foreach (ParseTreeNode node in treeNode.ChildNodes[3].ChildNodes)
			{
				caseElements.Add(AddChild("CaseElement", node));
			}

			// Process the CaseElse
			ParseTreeNode onerous = treeNode.ChildNodes[4];
			if (onerous.ChildNodes.Count > 0)
			{
				elseExpression = AddChild("CaseElseExpression", treeNode.ChildNodes[4].LastChild);
			}
		}
	
		/// <summary>
		/// Writes a switch; the case bodies and default sit one tab deeper than the braces.
		/// </summary>
		internal override void AcceptVisitor(Visitor.CodeGeneration visitor)
		{
			visitor.Append("switch(", true);
			this.caseExpression.AcceptVisitor(visitor);
			visitor.Append(")" + Environment.NewLine);

			visitor.Append("{" + Environment.NewLine, true);

			visitor.AddTab();
			foreach (AstNode node in caseElements)
			{
				node.AcceptVisitor(visitor);
			}

			// Process the else statement if there is one.
			if(this.elseExpression != null)
			{
				visitor.Append("default :" + Environment.NewLine, true);
				visitor.AddTab();
				this.elseExpression.AcceptVisitor(visitor);
				visitor.Append("break;" + Environment.NewLine, true);
				visitor.RemoveTab();
			}
			visitor.RemoveTab();

			visitor.Append("}" + Environment.NewLine, true);
		}
	} // class
} // namespace
