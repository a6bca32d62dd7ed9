/*
 * Declares an enumeration type. Init reads the type name from the first token, adds each listed
 * value as a child and registers it with a SymbolEnumerationDeclaration, and records an optional
 * default value. It then adds that declaration to the generator's shared enumeration table. Name
 * returns the type name, and during the prototype pass of C generation a typedef enum is written
 * whose members come from the registered symbol rather than from the child nodes.
 */
using Irony.Ast;
using Irony.Interpreter.Ast;
using Irony.Parsing;
using static ST_1131.SymbolTable;
using ST_1131.Generator;
using ST_1131.Visitor;
using System;

namespace ST_1131.Nodes
{
	/// <summary>
	/// Summary description for EnumeratedTypeDeclaration.
	/// </summary>
	public class EnumeratedTypeDeclaration : ST_1131AstNode
	{
		string descriminatorString;

		public EnumeratedTypeDeclaration()
			: base()
		{
		}

		internal override string Name
		{
			get
			{
				return descriminatorString;
			}
		}

		public override void Init(AstContext context, ParseTreeNode treeNode)
		{
			base.Init(context, treeNode);	// MUST be called first. This does basic initialization and processes all child nodes recursively.

			// With fewer than two children the name stays null and nothing is registered.
			if (treeNode.ChildNodes.Count >= 2)
			{
				descriminatorString = treeNode.FirstChild.Token.Value as String;

				SymbolEnumerationDeclaration symbolEnumDeclaration = new SymbolTable.SymbolEnumerationDeclaration(this, descriminatorString);

				String text;
				AstNode node;
				ParseTreeNode nonTerminilNode;

				nonTerminilNode = treeNode.ChildNodes[1];
				if (nonTerminilNode.Term.Name == "plc_decl#")
				{
					foreach(ParseTreeNode pair in nonTerminilNode.FirstChild.ChildNodes[1].ChildNodes)
					{
						node = AddChild(String.Empty, pair.FirstChild);
						// A value the declaration rejects stops the build with an exception that
						// carries the reason text from TryAddEnumValue.
						if (!symbolEnumDeclaration.TryAddEnumValue(out text, node))
						{
							throw new Exception(text);
						}
					}

					// DefaultValue
					if (treeNode.ChildNodes[1].ChildNodes.Count == 3 && treeNode.ChildNodes[1].ChildNodes[2].Term.Name == "plc_assign")
					{
						// A plc_assign with one child holds the default value directly. With three
						// children, the last token is the value.
						if (treeNode.ChildNodes[1].ChildNodes[2].ChildNodes.Count == 1)
						{
							// No HashTag
							symbolEnumDeclaration.DefaultValue = treeNode.ChildNodes[1].ChildNodes[2].FirstChild.Token.Text;
						}
						else if (treeNode.ChildNodes[1].ChildNodes[2].ChildNodes.Count == 3)
						{
							// HashTag Included
							symbolEnumDeclaration.DefaultValue = treeNode.ChildNodes[1].ChildNodes[2].LastChild.Token.Text;
						}
					}
				}

				// When there is no generator, registration is skipped and later lookups by this
				// name find nothing.
				if (Generator.Generator.generator != null)
				{
					// Now that we are fully formed, add ourselves to the symbol table.
					Generator.Generator.generator.symbolEnumerationDeclaration.AddSymbol(symbolEnumDeclaration);
				}

				AsString = descriminatorString;
			}
		}

		internal override void AcceptVisitor(Visitor.CodeGeneration visitor)
		{
			base.AcceptVisitor(visitor);

			if (Generator.Generator.generator.Pass == enumGeneratorPass.GeneratePrototypes)
			{
				Visitor.CodeGenerationC c = visitor as Visitor.CodeGenerationC;
				if (c != null)
				{
					// Writes the typedef line and opening brace. Each registered value then goes
					// on its own indented line followed by a comma, and the block closes with the
					// type name and a semicolon.
					c.Append(String.Format("typedef enum {0}{1}{{{1}", descriminatorString, Environment.NewLine), true);

					c.AddTab();

					SymbolEnumerationDeclaration lSymbol = Generator.Generator.generator.symbolEnumerationDeclaration.FindSymbol(descriminatorString) as SymbolEnumerationDeclaration;
					foreach (String symbol in lSymbol.EnumValues)
					{
						c.Append(String.Format("{0},{1}", symbol, Environment.NewLine), true);
					}

					c.RemoveTab();

					c.Append("} " + descriminatorString + ";" + Environment.NewLine);
				}
			}
		}
	} // class
} // namespace
