using System;
using System.Linq;
using Irony.Ast;
using Irony.Interpreter.Ast;
using Irony.Parsing;

namespace ST_1131.Nodes
{
	/// <summary>
	/// Summary description for ExitStatementNode.
	/// </summary>
	public class ExitStatementNode : ST_1131AstNode
	{
		public ExitStatementNode()
			: base()
		{
		}

		public override void Init(AstContext context,
									ParseTreeNode treeNode)
		{
			base.Init(context, treeNode);	// MUST be called first. This does basic initialization and processes all child nodes recursively.

			// The string to print when the ParseTree is displayed.
			AsString = "ExitStatement";
		}

		/// <summary>
		/// EXIT becomes break, which leaves the innermost enclosing C loop or switch, so an EXIT
		/// inside a CASE inside a loop leaves only the switch.
		/// </summary>
		internal override void AcceptVisitor(Visitor.CodeGeneration visitor)
		{
			visitor.Append("break;" + Environment.NewLine, true);
		}
	} // class
} // namespace
