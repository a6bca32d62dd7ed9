/*
 * Represents one branch of a CASE statement, made of a list of label nodes and the one statement
 * list they share. Code generation writes a separate case block for each label, and each block
 * repeats the whole statement list and ends with break.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Irony.Ast;
using Irony.Interpreter.Ast;
using Irony.Parsing;

namespace ST_1131.Nodes
{
	/// <summary>
	/// Summary description for CaseElementNode.
	/// </summary>
	public class CaseElement : ST_1131AstNode
	{
		public List<AstNode> caseElements;
		public StatementListNode statementList;

		public CaseElement()
			: base()
		{
		}

		public override void Init(AstContext context, ParseTreeNode treeNode)
		{
			base.Init(context, treeNode);	// MUST be called first. This does basic initialization and processes all child nodes recursively.

			AsString = "Case_Element";

			caseElements = new List<AstNode>();
			// Each entry under the first child is a label whose first child becomes the AST node,
			// so labels keep the order in which they were written.
			for(var index = 0; index < treeNode.ChildNodes[0].ChildNodes.Count; ++index)
			{
				var output = treeNode.ChildNodes[0].ChildNodes[index];

				caseElements.Add(AddChild("constant", output.FirstChild));
			}

			statementList = AddChild("statementList", treeNode.ChildNodes[1]) as StatementListNode;
		}

		internal override void AcceptVisitor(Visitor.CodeGeneration visitor)
		{
			// With labels 1 and 2, the body is emitted twice, once under case 1 and once under
			// case 2, rather than relying on fall-through.
			foreach (AstNode caseElement in caseElements)
			{
				visitor.Append("case ", true);

				LiteralNode literalNode = caseElement as LiteralNode;
				if (literalNode != null)
				{
					visitor.Append(literalNode.value.ToString());
				}

				// NOTE: EnumeratedValue isn't derived from LiteralNode unfortunately.
				EnumeratedValue enumeratedValue = caseElement as EnumeratedValue;
				if (enumeratedValue != null)
				{
					enumeratedValue.AcceptVisitor(visitor);
				}

				visitor.Append(" :" + Environment.NewLine);

				visitor.AddTab();

				statementList.AcceptVisitor(visitor);

				visitor.Append("break;" + Environment.NewLine, true);
				visitor.RemoveTab();
			}
		}
	} // class
} // namespace
