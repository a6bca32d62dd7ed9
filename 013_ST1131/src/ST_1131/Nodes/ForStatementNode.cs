using System;
using System.Linq;
using Irony.Ast;
using Irony.Interpreter.Ast;
using Irony.Parsing;

namespace ST_1131.Nodes
{
	/// <summary>
	/// Summary description for ForStatementNode.
	/// </summary>
	public class ForStatementNode : ST_1131AstNode
	{
		public AstNode controlVariable;
		public ST_1131AstNode forListExp1;
		public ST_1131AstNode forListExp2;
		public ST_1131AstNode forListByExp;
		public StatementListNode statementList;

		public ForStatementNode()
			: base()
		{
		}

		/// <summary>
		/// Expects the control variable at index 1, the FOR list at 3 (start, separator, end, then
		/// optionally BY and step) and the body at 5.
		/// </summary>
		public override void Init(AstContext context,
								   ParseTreeNode treeNode)
		{
			base.Init(context, treeNode);	// MUST be called first. This does basic initialization and processes all child nodes recursively.

			// The string to print when the ParseTree is displayed.
			AsString = "ForStatement";


            controlVariable = AddChild("Control_Variable", treeNode.ChildNodes[1]);

            forListExp1 = AddChild(null, treeNode.ChildNodes[3].ChildNodes[0]) as ST_1131AstNode;

            forListExp2 = AddChild(null, treeNode.ChildNodes[3].ChildNodes[2]) as ST_1131AstNode;

            if (treeNode.ChildNodes[3].ChildNodes.Count == 5 && treeNode.ChildNodes[3].ChildNodes[3].Term.Name == "L_BY" && treeNode.ChildNodes[3].ChildNodes[4].Term.Name == "plc_stexpr")
            {
                forListByExp = AddChild(null, treeNode.ChildNodes[3].ChildNodes[4]) as ST_1131AstNode;
            }

            statementList = AddChild("L_DO", treeNode.ChildNodes[5]) as StatementListNode;
		}

		/// <summary>
		/// The loop runs while the variable is &lt;= the end value, stepping by one or by the BY
		/// expression, so FOR i := 1 TO 3 writes for(i = 1; i &lt;= 3; i++). With a BY expression a
		/// negative step counts down and tests &gt;= instead.
		/// </summary>
		internal override void AcceptVisitor(Visitor.CodeGeneration visitor)
		{
			visitor.Append("for(", true);

			// The control variable is written from its display string, not through its visitor.
			visitor.Append(this.controlVariable.AsString);
			visitor.Append(" = ");
			this.forListExp1.AcceptVisitor(visitor);
			visitor.Append("; ");

			if (this.forListByExp != null)
			{
				visitor.Append("(");
				this.forListByExp.AcceptVisitor(visitor);
				visitor.Append(") < 0 ? ");
				visitor.Append(this.controlVariable.AsString);
				visitor.Append(" >= ");
				this.forListExp2.AcceptVisitor(visitor);
				visitor.Append(" : ");
			}
			visitor.Append(this.controlVariable.AsString);


			visitor.Append(" <= ");
			this.forListExp2.AcceptVisitor(visitor);
			visitor.Append("; ");

			visitor.Append(this.controlVariable.AsString);

            if (this.forListByExp == null)
            {
			    visitor.Append("++");
            }
            else
            {
                visitor.Append(" += ");
                this.forListByExp.AcceptVisitor(visitor);

            }

			visitor.Append(")" + Environment.NewLine);

			visitor.Append("{" + Environment.NewLine, true);

			visitor.AddTab();
			this.statementList.AcceptVisitor(visitor);
			visitor.RemoveTab();

			visitor.Append("}" + Environment.NewLine, true);
		}

		
	} // class
} // namespace
