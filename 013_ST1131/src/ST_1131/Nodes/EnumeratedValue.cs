/*
 * Represents a use of an enumeration value, written either bare or qualified by its type name
 * (three children). Symbol checking finds the owning declaration in the generator's shared
 * enumeration table. It uses the scope when one is given, and otherwise searches every declaration
 * for the value, reporting values that are undefined or ambiguous. C code generation writes scope,
 * an underscore, then the value.
 */
using Irony.Ast;
using Irony.Interpreter.Ast;
using Irony.Parsing;
using static ST_1131.SymbolTable;
using ST_1131.Generator;
using System;
using System.Linq;

namespace ST_1131.Nodes
{
	/// <summary>
	/// Summary description for EnumeratedValue.
	/// </summary>
	public class EnumeratedValue : ST_1131AstNode
	{
		string scope;
		string value;

		public EnumeratedValue()
			: base()
		{
		}

		public override void Init(AstContext context, ParseTreeNode treeNode)
		{
			base.Init(context, treeNode);	// MUST be called first. This does basic initialization and processes all child nodes recursively.

			if (treeNode.ChildNodes.Count == 1)
			{
				scope = null;
				value = treeNode.ChildNodes[0].Token.Text;
			}
			else if (treeNode.ChildNodes.Count == 3)
			{
				scope = treeNode.ChildNodes[0].Token.Text;
				value = treeNode.ChildNodes[2].Token.Text;
			}

			AsString = value;
		}

		internal override void CheckSymbols(DependencyChecker visitor, string typeName)
		{
			base.CheckSymbols(visitor, typeName);

			const String ErrMsg1 = "{0} Has not been defined.";
			const String ErrMsg2 = "Value '{1}' has not been defined as an Enum in '{0}'.";
			const String ErrMsg3 = "Multiple Enums contain the value '{0}'.  Scope must be specified.";

			SymbolEnumerationDeclaration symbol = null;
			if (scope != null)
			{
				symbol = Generator.Generator.generator.symbolEnumerationDeclaration.FindSymbol(scope) as SymbolEnumerationDeclaration;
			}
			else 
			{
				// Without a scope, every declaration is searched. If Red is defined only in Color,
				// scope becomes Color and the C output is Color_Red. If two declarations define
				// Red, an ambiguity message is reported instead.
				var enumSymbols = Generator.Generator.generator.symbolEnumerationDeclaration.SymbolHashTable.Cast<SymbolEnumerationDeclaration>().Where(s => s.IsValidEnumValue(value));

				if (enumSymbols.Count() == 1)
				{
					symbol = enumSymbols.First();
					// Filling in the scope here is what lets AcceptVisitor write the qualified
					// name, so CheckSymbols must run before code generation.
					scope = symbol.Name;
				}
				else if (enumSymbols.Count() == 0)
				{
					visitor.AddMessage(this, DependencyChecker.MessageKind.ENUMERATED_VALUE_UNDEFINED_VALUE, String.Format(ErrMsg1, value), new object[0]);
				}
				else if (enumSymbols.Count() > 1)
				{
					visitor.AddMessage(this, DependencyChecker.MessageKind.ENUMERATED_VALUE_UNDEFINED_VALUE, String.Format(ErrMsg3, value), new object[0]);
				}
			}

			if (symbol != null)
			{

				// With an explicit scope, this confirms that the value actually belongs to that
				// declaration.
				if (value == null || !symbol.IsValidEnumValue(value))
				{
					visitor.AddMessage(this, DependencyChecker.MessageKind.ENUMERATED_VALUE_UNDEFINED_VALUE, String.Format(ErrMsg2, scope, value), new object[0]);
				}
			}
		}

		internal override void AcceptVisitor(Visitor.CodeGeneration visitor)
		{
			base.AcceptVisitor(visitor);

			Visitor.CodeGenerationC c = visitor as Visitor.CodeGenerationC;

			if (c != null)
			{
				c.Append(String.Format("{0}_{1}", scope, value));
			}
		}
	} // class
} // namespace
