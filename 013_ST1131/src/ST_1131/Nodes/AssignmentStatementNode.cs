/*
 * Builds an assignment statement from its parse tree, with the first child as the target variable
 * and the last child as the value expression. During symbol checking it resolves the target,
 * reports a target whose declaration type string is empty or that is declared constant, and passes
 * the target's type name down so child expressions are checked against it. Code generation depends
 * on the visitor: C# output casts the expression to the resolved target type, while C output
 * writes a plain assignment. In both, assigning to the enclosing function's own name targets
 * __return instead.
 */
using System;
using System.Linq;
using Irony.Ast;
using Irony.Interpreter.Ast;
using Irony.Parsing;

namespace ST_1131.Nodes
{
	/// <summary>
	/// Summary description for AssignmentStatementNode.
	/// </summary>
	public class AssignmentStatementNode : ST_1131AstNode
	{
		public VariableNode target;
		public ST_1131AstNode expression;

		public AssignmentStatementNode()
			: base()
		{
		}

		public override void Init(AstContext context,
									ParseTreeNode treeNode)
		{
			base.Init(context, treeNode);	// MUST be called first. This does basic initialization and processes all child nodes recursively.

			target = AddChild("Target", treeNode.FirstChild) as VariableNode;
			expression = AddChild("Expression", treeNode.LastChild) as ST_1131AstNode;

			// The string to print when the ParseTree is displayed.
			AsString = "AssignmentStatement";
		}

		internal override void CheckSymbols(DependencyChecker visitor,
														 string typeName)
		{
			// Stays null when the target does not resolve, so the children are then checked with
			// no expected type.
			string childTypeName = null;

			// Resolution has to happen here, before Symbol is read, and it uses the visitor's
			// current symbol unit.
			target.ResolveVariable(visitor.GetSymbolUnit());

			if (target.Symbol != null)
			{
				childTypeName = target.Symbol.GetTypeName();

				SymbolTable.SymbolVariable variableSymbol = target.Symbol as SymbolTable.SymbolVariable;

				if (variableSymbol != null)
				{
					if ((variableSymbol.ioDeclType == "") || variableSymbol.IsConstantDeclaration)
					{
						visitor.AddMessage(this, DependencyChecker.MessageKind.ASSIGNMENT_1, "Symbol '{0}' cannot be assigned to.", new object[] { target.VariableName });
					}
				}
			}

			// Allow our child nodes to recursively check for type mismatches.
			base.CheckSymbols(visitor, childTypeName);
		}

		internal override void AcceptVisitor(Visitor.CodeGeneration visitor)
		{
			Visitor.CodeGenerationCs cs = visitor as Visitor.CodeGenerationCs;
			if (cs != null)
			{
				cs.Append("", true);


				// Inside a function body, assigning to the function's own name sets its return
				// value, so the target is replaced by __return.
				AstNode functionDeclaration = FindFunctionNode(this);
				if (functionDeclaration != null)
				{
					string append = null;
					// The exact type comparison means a subclass of FunctionDeclarationNode does
					// not get the __return rewrite.
					if (functionDeclaration.GetType() == typeof(FunctionDeclarationNode))
					{
						FunctionDeclarationNode functionDeclarationNode = functionDeclaration as FunctionDeclarationNode;
						if (target.VariableName == functionDeclarationNode.FunctionName)
						{
							append = "__return = ";
						}

					}
					if (append != null)
					{
						cs.Append(append);
					}
					else
					{
						target.AcceptVisitor(visitor);
					}
				}
				else
				{
					target.AcceptVisitor(visitor);
				}	

				// The expression is cast to the target's type as resolved by the C# generator and
				// wrapped in parentheses, and the line ends with an empty line comment.
				cs.Append(" = (" + cs.ResolveTypeName(target.Symbol.GetTypeName(), false) + ")");

				cs.Append("(");
				expression.AcceptVisitor(visitor);
				cs.Append("); //" + Environment.NewLine);
			}
			else
			{
				Visitor.CodeGenerationC c = visitor as Visitor.CodeGenerationC;
				if (c != null)
				{
					c.Append("", true);

					// String targets take a plain assignment followed by an LTS call on the target, and
					// they skip the __return rewrite.
					if (
						 target.Symbol != null
						 &&
						 (
							 target.Symbol.GetTypeName() == "T_STRING"
							 ||
							 target.Symbol.GetTypeName() == "STRING"
						 )
					   )
					{
						target.AcceptVisitor(visitor);
						c.Append(" = ");
						expression.AcceptVisitor(visitor);
						c.Append("; " + Environment.NewLine);

						// After the assignment, the target's address is passed to LTS. The early
						// return stops the general path below from writing the assignment a second
						// time.
						c.Append("LTS(&", true);
						target.AcceptVisitor(visitor);
						c.Append(");" + Environment.NewLine);
						return;
					}

					AstNode functionDeclaration = FindFunctionNode(this);
					if (functionDeclaration != null)
					{
						string append = null;
						if (functionDeclaration.GetType() == typeof(FunctionDeclarationNode))
						{
							FunctionDeclarationNode functionDeclarationNode = functionDeclaration as FunctionDeclarationNode;
							if (target.VariableName == functionDeclarationNode.FunctionName)
							{
								append = "__return = ";
							}

						}
						if (append != null)
						{
							c.Append(append);
						}
						else
						{
							target.AcceptVisitor(visitor);
						}
					}
					else
					{
						target.AcceptVisitor(visitor);
					}

					c.Append(" = ");

					expression.AcceptVisitor(visitor);
					c.Append("; " + Environment.NewLine);
				}
			}
		} // AcceptVisitor

		/// <summary>
		/// Walks up through the parents to the nearest node whose term is FunctionDeclaration. It
		/// returns null once it reaches the root, so statements outside any function keep their own
		/// target name.
		/// </summary>
		private AstNode FindFunctionNode(AstNode node)
		{
			if(node.Parent == null)
			{
				return null;
			}

			if(node.Parent.Term.Name == "FunctionDeclaration")
			{
				return node.Parent;
			}

			return FindFunctionNode(node.Parent);
		}
	} // class
} // namespace
