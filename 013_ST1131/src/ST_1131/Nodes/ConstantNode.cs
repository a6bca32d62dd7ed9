/*
 * Holds a literal value taken from the parse tree and writes it back as source text for the target
 * language. Init looks for the token at up to three depths, keeps its value and the name of the
 * literal term that produced it, and sets flags for quoted, string and wide-string literals.
 * VisitWithOutput picks the output form from those flags, and AcceptVisitor wraps it so the result
 * goes straight to the visitor.
 */
using System;
using System.Linq;
using System.Text;
using Irony.Ast;
using Irony.Interpreter.Ast;
using Irony.Parsing;

namespace ST_1131.Nodes
{
	/// <summary>
	/// Summary description for ConstantNode.
	/// </summary>
	public class ConstantNode : ST_1131AstNode
	{
		public object value;
		bool isString = false;
		bool isStringLiteral = false;
		bool isWString = false;

		public ConstantNode()
			: base()
		{
		}

		public override void Init(AstContext context,
									ParseTreeNode treeNode)
		{
			String term = null;

			base.Init(context, treeNode);	// MUST be called first. This does basic initialization and processes all child nodes recursively.

			// A leaf carries the token itself. Otherwise the token is on the first child, or one
			// level further down when the literal is wrapped.
			if (treeNode.ChildNodes.Count() == 0)
			{
				value = treeNode.Token.Value;
				term = treeNode.Term.Name;
			}
			else if (treeNode.FirstChild.Token != null)
			{
				value = treeNode.FirstChild.Token.Value;
				term = treeNode.FirstChild.Term.Name;
			}
			else
			{
				if (treeNode.FirstChild.ChildNodes.Count == 1 &&
                    treeNode.FirstChild.FirstChild.Token != null)
				{
                    // Boolean literals are parsed from the token text into a bool, which is what
                    // makes them render in lowercase. The term stays null on this path, so no
                    // string flag gets set.
                    if (treeNode.FirstChild.Term.Name == "boolLiteral")
                    {
                        bool lValue;

                        if (bool.TryParse(treeNode.FirstChild.FirstChild.Token.ValueString, out lValue))
                        {
                            value = lValue;
                        }
                    }
                    else
                    {
                        value = treeNode.FirstChild.FirstChild.Token.Value;

                        // A token whose text starts with a single quote is written in double
                        // quotes, whatever its term.
                        isString = treeNode.FirstChild.FirstChild.Token.Text.StartsWith("'");
				        term = treeNode.FirstChild.FirstChild.Term.Name;
                    }
				}
			}

			if (term == "stringLiteral")
			{
				isStringLiteral = true;
			}
			else if (term == "widestringLiteral")
			{
				isWString = true;
			}

			if (value != null)
			{
				AsString = String.Format("Constant({0})", value.ToString());
			}
			else
			{
				AsString = "Constant(??)";
			}
		}

		internal override void AcceptVisitor(Visitor.CodeGeneration visitor)
		{
			StringBuilder output = new StringBuilder();

			this.VisitWithOutput(visitor, output);

			visitor.Append(output.ToString());
		}

		internal override void VisitWithOutput(Visitor.CodeGeneration visitor, StringBuilder output)
		{
			// The checks run in this order: bool, quoted text, string literal, wide string, then
			// the value's ToString. For example, a wide string with value abc becomes L"abc", and
			// a bool true becomes true.
			if (value != null && ((value.GetType() == typeof(bool))))
			{
				output.Append(value.ToString().ToLower());
			}
			else if (this.isString)
			{
				output.Append(String.Format("\"{0}\"", value));
			}
			else if (isStringLiteral)
			{
				output.Append(String.Format("\"{0}\"", value));
			}
            else if (isWString)
            {
                output.Append(String.Format("L\"{0}\"", value));
            }
            else
            {
                output.Append(value.ToString());
            }
		}
	} // class
} // namespace
