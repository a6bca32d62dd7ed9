/*
 * Builds a named structure type from its parse tree and writes it out as a C struct. Init reads
 * the type name and adds each member variable declaration as a child. It registers each member in
 * a new SymbolTypeDeclaration and throws if a member is rejected. It then hands that table to the
 * global generator, if one exists. In the prototype pass, AcceptVisitor writes a packed typedef
 * struct from those children. When any member is an array or string, it also writes a nested
 * name_ARY_DEFS block built from their initializers.
 */
using System;
using System.Linq;
using System.Text;
using Irony.Ast;
using Irony.Parsing;
using Irony.Interpreter.Ast;
using ST_1131.Visitor;

namespace ST_1131.Nodes
{
	public class StructureTypeDeclaration : ST_1131AstNode
	{
		string name;

		public StructureTypeDeclaration()
		{
		}

		internal override string Name
		{
			get { return name; }
		}

		public override void Init(AstContext context, ParseTreeNode treeNode)
		{
			base.Init(context, treeNode);
			
			name = treeNode.FirstChild.Token.Value as string;
			
			SymbolTable.SymbolTypeDeclaration st = new SymbolTable.SymbolTypeDeclaration (this, name);

			// Members sit under the second child of the last parse node. An entry is either a
			// VariableDeclaration itself or wraps one as its first child; any other entry is
			// skipped.
			foreach (ParseTreeNode vdn in treeNode.LastChild.ChildNodes[1].ChildNodes)
			{
				AstNode node;
				if (vdn.Term.Name == "VariableDeclaration") {
					node = AddChild (String.Empty, vdn);
				} else if (vdn.FirstChild.Term.Name == "VariableDeclaration") {
					node = AddChild (String.Empty, vdn.FirstChild);
				} else {
					continue;
				}

				string errorMessage;
				// A rejected member aborts Init with an exception that carries the symbol table's
				// message.
				if (!st.AddSymbol (out errorMessage, node)) {
					throw new Exception (errorMessage);
				}
			}

			// The table is registered only when a global generator exists; otherwise st is built
			// and then dropped.
			if (Generator.Generator.generator != null) {
				Generator.Generator.generator.symbolTypeDeclaration.AddSymbol (st);
			}
			AsString = name;
		}

		internal override void AcceptVisitor (CodeGeneration visitor)
		{
			if (Generator.Generator.generator.Pass == Generator.enumGeneratorPass.GeneratePrototypes) {
				// This is to write the C structure declaration in the header file.
				CodeGenerationC generator = visitor as CodeGenerationC;
				if (generator != null) {
					bool hasArrays = false;
					generator.Append(String.Format("typedef struct {0} {{{1}",name, Environment.NewLine), true);
					generator.AddTab ();

					// This first loop writes every member declaration and notes whether any member
					// is an array or string, which decides whether the second block is produced.
					foreach (VariableDeclarationNode variableDeclaration in ChildNodes) {
						variableDeclaration.EmitDeclaration(visitor, this, false);
						if (variableDeclaration.arrayType != null || variableDeclaration.stringType != null) {
							hasArrays = true;
						}
					}

					if (hasArrays) {
						// Only array and string members contribute initializers to sb; the
						// name_ARY_DEFS block is written only if something was collected.
						StringBuilder sb = new StringBuilder ();
						foreach (VariableDeclarationNode variableDeclaration in ChildNodes) {
							if (variableDeclaration.arrayType != null || variableDeclaration.stringType != null) {
								variableDeclaration.EmitInitializer (visitor, this, sb);
							}
						}
						if (sb.Length > 0) {
							generator.Append (name, true);
							generator.Append ("_ARY_DEFS ");
							generator.Append (sb.ToString ());
							generator.Append ("}__attribute__((packed))" + Environment.NewLine);
						}
					}


					// The indent added before the members is removed so the outer closing brace
					// lines up with the typedef.
					generator.RemoveTab ();
					generator.Append ("}__attribute__((packed))" + Environment.NewLine);
				}
			}
		}
	}
}
