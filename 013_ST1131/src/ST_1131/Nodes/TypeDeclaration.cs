using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Irony;
using Irony.Ast;
using Irony.Parsing;
using Irony.Interpreter.Ast;
using ST_1131.Visitor;

namespace ST_1131.Nodes
{
	// 2.3.3.1	Type Declaration
	public class TypeDeclaration : ST_1131AstNode
	{
		// <type declaration>::= TYPE (<single element type declaration> | <array type declaration> | <structure type declaration> | <string type declaration>) END_TYPE
		// <single element type declaration> ::= <derived type declaration> | <enumerated type declaration>
		// <derived type declaration> ::= <type name> : <simple specification>[ := <constant expression>]
		//
		// <simple specification>     ::= <elementary type name> | <simple type name>
		// <elementary type name>     ::= <numeric type name> | DATE | TIME_OF_DAY | DT | <bit string type name> | BOOL
		// <numeric type name>        ::= <integer type name> | <real type name>
		// <integer type name>        ::= <signed integer type name> | <unsigned integer type name>
		// <signed integer type name> ::= SINT | INT | DINT | LINT
		// <unsigned integer type name> ::= USINT | UINT | UDINT | ULINT
		// <real type name>            ::= REAL | LREAL
		// <enumerated type declaration> ::= <enumerated type name> : <enumerated specification> [:= <enumerated value>]
		// <enumerated specification> ::= <enumerated value specification> | <enumerated type name>
		// <enumerated value specification> :: = ( <enumerated value> { , <enumerated value> })


		public List<int[]> subranges;

		/// <summary>
		/// Element type node, set only for array declarations whose fourth child is a
		/// nonGenericTypeName.
		/// </summary>
		public AstNode arrayType;
		public string varType;

		/// <summary>
		/// Buffer length in bytes including one extra slot, so STRING[10] gives 11.
		/// </summary>
		public int stringSize;

		string name;

		enum TypeKind
		{
			single,
			enumeratedType,
			array,
			stringType
		};

		/// <summary>
		/// Selects which writer runs in the prototype pass; STRUCT declarations use the single
		/// kind.
		/// </summary>
		TypeKind flavor;

		public TypeDeclaration()
		{
		}

		internal override string Name
		{
			get { return this.name; }
		}

		public override void Init(AstContext context, ParseTreeNode treeNode)
		{
			base.Init(context, treeNode);

			name = treeNode.FirstChild.Token.Value as string;
			AstNode node;
			string errorMessage;

			// The four kinds are told apart by the first child's term name; anything not struct,
			// enum or array falls to the string branch.
			if (treeNode.LastChild.FirstChild.Term.Name == "structureTypeDeclaration") {
				// <structure type declaration>::= <type name> : STRUCT <variable declaration>; {variable declaration>;} END_STRUCT
				flavor = TypeKind.single;

				SymbolTable.SymbolTypeDeclaration st = new SymbolTable.SymbolTypeDeclaration (this, name);

				// Same member selection as StructureTypeDeclaration: direct VariableDeclaration or
				// one wrapped as first child, others skipped.
				foreach (ParseTreeNode vdn in treeNode.LastChild.FirstChild.ChildNodes[1].ChildNodes)
				{
					if (vdn.Term.Name == "VariableDeclaration") {
						node = AddChild (String.Empty, vdn);
					} else if (vdn.FirstChild.Term.Name == "VariableDeclaration") {
						node = AddChild (String.Empty, vdn.FirstChild);
					} else {
						continue;
					}

					if (!st.AddSymbol (out errorMessage, node)) {
						throw new Exception (errorMessage);
					}
				}

				if (Generator.Generator.generator != null) {
					Generator.Generator.generator.symbolTypeDeclaration.AddSymbol (st);
				}
			} else if (treeNode.ChildNodes[1].FirstChild.Term.Name == "enumeratedTypeDeclaration") {
				// <enumerated type declaration> ::= <enumerated type name> : <enumerated specification> [:= <enumerated value>]
				flavor = TypeKind.enumeratedType;
				SymbolTable.SymbolEnumerationDeclaration se = new SymbolTable.SymbolEnumerationDeclaration (this, name);
				foreach (ParseTreeNode vd in treeNode.ChildNodes[1].FirstChild.ChildNodes[1].ChildNodes)
				{
					node = AddChild (String.Empty, vd);
					// A refused enumeration value, such as a duplicate, aborts parsing with the
					// table's message.
					if (!se.TryAddEnumValue (out errorMessage, node)) {
						throw new Exception (errorMessage);
					}
				}
				// The default value is the single token when the default node has one child,
				// otherwise the third of three children, the token after ":=".
				if (treeNode.ChildNodes[1].ChildNodes.Count == 3 && treeNode.ChildNodes[1].ChildNodes[2].Term.Name == "expressionDefaultValue") {
					if (treeNode.ChildNodes[1].ChildNodes[2].ChildNodes.Count == 1) {
						se.DefaultValue = treeNode.ChildNodes[1].ChildNodes [2].FirstChild.Token.Text;
					} else if (treeNode.ChildNodes[1].ChildNodes[2].ChildNodes.Count == 3) {
						se.DefaultValue = treeNode.ChildNodes[1].ChildNodes[2].LastChild.Token.Text;
					}
				}

				if (Generator.Generator.generator != null) {
					Generator.Generator.generator.symbolEnumerationDeclaration.AddSymbol (se);
				}
			}
			else if (treeNode.ChildNodes[1].FirstChild.Term.Name == "arrayTypeDeclaration") {
				// <array type declaration>::= <type name> : ARRAY [ <subrange>{ , <subrange>} ] OF <non generic type name>[ := <array initialization>]
				flavor = TypeKind.array;

				SymbolTable.SymbolTypeDeclaration st = new SymbolTable.SymbolTypeDeclaration (this, name);

				// At least four children are needed because the element type is read from the
				// fourth.
				if (treeNode.LastChild.FirstChild.ChildNodes.Count >= 4 && treeNode.LastChild.FirstChild.FirstChild.Term.Name == "Subrange") {
					if (treeNode.LastChild.FirstChild.ChildNodes[1].Term.Name == "subrange") {
						// <subrange> ::= <lower limit constant expression> .. <upper limit constant expression>
						// <lower limit constant expression> ::= <signed integer>
						// <upper limit constant expression> ::= <signed integer>
						subranges = new List<int[]> ();

						foreach (ParseTreeNode row in treeNode.LastChild.FirstChild.ChildNodes[1].ChildNodes)
						{
							// Bounds are cast straight from the token values, so they must parse
							// as integers.
							int lowerLimit = (int)row.ChildNodes [0].Token.Value;
							int upperLimit = (int)row.ChildNodes [1].Token.Value;
							// Bad bounds are reported but still stored, so code generation can
							// still see them.
							if (lowerLimit < 0 || upperLimit < 0) {
								context.AddMessage (ErrorLevel.Error, Location, "error: ARRAY index must be greater than or equal to 0.");
							} else if (upperLimit < lowerLimit) {
								context.AddMessage (ErrorLevel.Error, Location, "error: ARRAY upper limit must not be below the lower limit.");
							}

							subranges.Add (new int[] { lowerLimit, upperLimit });
						}
						// Only one dimension is accepted; more are reported as an error but still
						// kept.
						if (subranges.Count > 1) {
							context.AddMessage (ErrorLevel.Error, Location, "error: Multi-dimensional arrays are not supported.");
						}
					}

					if (treeNode.LastChild.FirstChild.ChildNodes[3].Term.Name == "nonGenericTypeName") {
						arrayType = AddChild (String.Empty, treeNode.LastChild.FirstChild.ChildNodes [3].FirstChild);
					}
				}

				if (Generator.Generator.generator != null) {
					Generator.Generator.generator.symbolTypeDeclaration.AddSymbol (st);
				}
			}
			else {
				// <string type declaration> ::= <type name> : (STRING | WSTRING)[ [ <integer>] ][ := <character string>]
				flavor = TypeKind.stringType;

				SymbolTable.SymbolTypeDeclaration symbol = new SymbolTable.SymbolTypeDeclaration (this, name);

				// A declaration without a length is treated as an alias of another named type.
				if (treeNode.LastChild.Term.Name == "utilTypeNameNoId") {
					ParseTreeNode n = treeNode.LastChild;
					if (n.ChildNodes.Count() > 0 && n.FirstChild.Term.Name == "nonGenericTypeName") {
						varType = AddChild (String.Empty, n.FirstChild).AsString;
					}
				}
				else if (treeNode.LastChild.Term.Name == "stringTypeDeclaration" || treeNode.LastChild.Term.Name == "wstringTypeDeclaration") {
					ParseTreeNode n = treeNode.LastChild;
					varType = n.FirstChild.Term.Name;
					// Any Integer child sets the length; with several, the last one wins.
					for (int i = 1; i < n.ChildNodes.Count; ++i) {
						if (n.ChildNodes[i].Term.Name == "Integer") {
							stringSize = (int)(n.ChildNodes [i].Token.Value) + 1;
						}
					}
				}

				if (Generator.Generator.generator != null) {
					Generator.Generator.generator.symbolTypeDeclaration.AddSymbol (symbol);
				}
			}

			AsString = name;
		}
			
		
		//========================================================================
		// code generation
		//========================================================================

		internal override void AcceptVisitor (CodeGeneration visitor)
		{
			// Type declarations produce output only in the prototype pass and only through a C
			// generator.
			if (Generator.Generator.generator.Pass == Generator.enumGeneratorPass.GeneratePrototypes) {
				// This is to write the C structure declaration in the header file.
				CodeGenerationC generator = visitor as CodeGenerationC;
				if (generator != null) {
					switch (flavor) {
					case TypeKind.single:
						Write_SingleDeclarations (generator);
						break;
					case TypeKind.enumeratedType:
						Write_EnumeratedDeclarations (generator);
						break;
					case TypeKind.array:
						Write_ArrayDeclarations (generator);
						break;
					case TypeKind.stringType:
						Write_StringDeclarations (generator);
						break;
					default:
						break;
					}

				}
			}
		}

		/// <summary>
		/// Writes a packed C struct; array and string members add an "_ARY_DEFS" block that holds
		/// their declarations followed by their initializers in braces.
		/// </summary>
		void Write_SingleDeclarations(CodeGenerationC generator)
		{
			bool hasArrays = false;
			generator.Append(String.Format("typedef struct {0} {{{1}", name, Environment.NewLine), true);
			generator.AddTab ();

			foreach (VariableDeclarationNode variableDeclaration in ChildNodes) {
				variableDeclaration.EmitDeclaration (generator, this, false);
				if (variableDeclaration.arrayType != null || variableDeclaration.stringType != null) {
					hasArrays = true;
				}
			}

			if (hasArrays) {
				StringBuilder declarations = new StringBuilder ();
				foreach (VariableDeclarationNode variableDeclaration in ChildNodes) {
					if (variableDeclaration.arrayType != null || variableDeclaration.stringType != null) {
						variableDeclaration.EmitInitializer (generator, this, declarations);
					}
				}

				if (declarations.Length > 0) {
					generator.Append (name, true);
					generator.Append ("_ARY_DEFS ");
					generator.Append (declarations.ToString ());
					generator.Append ("{");

					// The builder is reused for the initializer text, so it must be cleared after
					// the declarations are written.
					declarations.Clear();
					foreach (VariableDeclarationNode variableDeclaration in ChildNodes) {
						if (variableDeclaration.arrayType != null || variableDeclaration.stringType != null) {
							variableDeclaration.EmitStringInitializer (generator, this, declarations);
						}
					}
					if (declarations.Length > 0) {
						generator.Append (declarations.ToString ());
					}

					generator.Append ("}__attribute__((packed))" + Environment.NewLine);
				}
			}
			generator.RemoveTab();
			generator.Append("}__attribute__((packed))" + Environment.NewLine);
		}

		void Write_EnumeratedDeclarations(CodeGenerationC generator)
		{
			generator.Append(String.Format("typedef enum {0} {{{1}", name, Environment.NewLine), true);
			generator.AddTab();

			// The enumeration must already be in the generator's table, which Init does when a
			// generator exists; otherwise el is null.
			SymbolTable.SymbolEnumerationDeclaration el = Generator.Generator.generator.symbolEnumerationDeclaration.FindSymbol(name) as SymbolTable.SymbolEnumerationDeclaration;

			foreach (string enumValue in el.EnumValues){
				generator.Append(String.Format("{0}, {1}", enumValue, Environment.NewLine), true);
			}


			generator.RemoveTab();
			generator.Append("} " + name + ";" + Environment.NewLine);
		}

		void Write_ArrayDeclarations (CodeGenerationC generator)
		{
			Generator.Generator.generator.symbolTypeDeclaration.FindSymbol(name);

			generator.Append(String.Format("typedef {0} {1}", arrayType, Name), true);
			// The size is written as an expression, e.g. bounds 2..5 give "[5-2+1]", four
			// elements; without exactly one subrange no size is written.
			if (subranges.Count == 1) {
				generator.Append("[");
				generator.Append(subranges[0][1].ToString() + "-" + subranges[0][0].ToString());
				generator.Append("+1]");
			}
			generator.Append(String.Format(";{0}", Environment.NewLine));
		}

		void Write_StringDeclarations (CodeGenerationC generator)
		{
			// A STRING with no child nodes is written with its own init helpers; an alias with one
			// child becomes a plain typedef of the resolved C type.
			if (this.ChildNodes.Count() == 0 && this.varType == "STRING") {
				generator.AppendLine("\ttypedef u_int8 STR_{1}[{0}];", stringSize, name);
				generator.AppendLine("{");
				generator.AppendLine("\tvoid *(u_int8 numChars);");
				generator.AppendLine("\tvoid _init_STR_{0}(STR_{0} *ptr);", name);
				generator.AppendLine("\tvoid _init__STR_{0}(STR_{0} *ptr);", name);
				generator.AppendLine("}");
			}
			else if (this.ChildNodes.Count() == 1) {
				string type = generator.ResolveTypeName(this.varType, false);
				generator.AppendLine("\ttypedef {0} {1};", type, name);
			}
		}
	} // End TypeDeclaration

	// Type Name Node
	public class TypeNameNode : ST_1131AstNode
	{
		/* 2.3.3.1 */
		// <type name>          ::= <identifier>

		/* 2.3.3.2 */
		// <data type name>     ::= <elementary type name> | <simple type name>
		// <elementary type name> :: = <numeric type name> | DATE | TIME_OF_DAY | TOD | DATE_AND_TIME | DT | <bit string type name> | BOOL
		// <numeric type name>  :: = <integer type name> | <real type name>
		// <integer type name>  ::= <signed integer type name> | <unsigned integer type name>
		// <signed integer type name> ::= SINT | INT | DINT | LINT
		// <unsigned integer type name> ::= USINT | UINT | UDINT | ULINT
		// <real type name>    ::= REAL | LREAL
		// <bit string type name> ::= BYTE | WORD | DWORD | LWORD
		// <simple type name> ::= <non-generic type name>
		// <non-generic type name> ::= <data type name> | <entity name> | TIMER
		// <generic type name> ::= ANY | ANY_NUM | ANY_REAL | ANY_INT | ANY_BIT | ANY_STRING | ANY_DATE

		/* 2.3.2 */
		// <safe identifier> ::= safe<identifier>

		/* 2.1.2 */
		// <identifier> ::= <extended identifier> | <basic identifier>
		// <extended identifier> ::= (<letter> | <under_score><letter> | <under_score>) {<under_score>|<letter> | <digit>}

		/* 2.2 */
		// <tag> ::= identifier | Single_byte_character_string | Double byte_character_string | Integer | Real | Bit string | BOOL input | BOOL output | BOOL input R_EDGE | BOOL input F_EDGE | (*‘C’ code key word *)

		string type;
		/// <summary>
		/// These flags are set during semantic checking and decide whether code is written in the
		/// visitor pass.
		/// </summary>
		bool isUserFunctionBlock = false;
		bool isStandardFunction = false;
		SymbolTable.Symbol symbol;
		bool isVariable = false;
		bool isEnumerationDeclaration;

		public TypeNameNode ()
		{
		}

		public override void Init (AstContext context, ParseTreeNode treeNode)
		{
			base.Init (context, treeNode);

			if (treeNode.ChildNodes.Count > 0) {
				this.type = treeNode.FirstChild.Token.Text;
			} else {
				this.type = treeNode.Token.Text;
			}

			this.AsString = this.type;
		}

		//========================================================================
		internal override void CheckSymbols (DependencyChecker analyser, string tag)
		{
			// Flags are reset each check; isStandardFunction is not reset and may keep an earlier
			// result.
			isUserFunctionBlock = isVariable = isEnumerationDeclaration = false;
			// Lookups run in order and stop at the first hit, so a name that is a user function is
			// never tested as a type.
			if (((Generator.Generator.generator.symbolTable != null && (isUserFunctionBlock = Generator.Generator.generator.symbolTable.IsFunctionName (this.type))) || 
				(Generator.Generator.generator.symbolStandardFunctions != null && (isStandardFunction = Generator.Generator.generator.symbolStandardFunctions.IsFunctionName (this.type))) || 
				(Generator.Generator.generator.symbolTargetFunctions != null && (isStandardFunction = Generator.Generator.generator.symbolTargetFunctions.IsFunctionName (this.type))) ||
				(Generator.Generator.generator.symbolTable != null && (isVariable = Generator.Generator.generator.symbolTable.IsFunctionBlockName (this.type))) ||
				(Generator.Generator.generator.symbolTypeDeclaration != null && (isEnumerationDeclaration = Generator.Generator.generator.symbolTypeDeclaration.IsTypeName (this.type))) ||
				(Generator.Generator.generator.symbolEnumerationDeclaration != null &&  (isEnumerationDeclaration = Generator.Generator.generator.symbolEnumerationDeclaration.IsTypeName (this.type)))))
			{
				// Standard and target functions are built in, so they add no dependency.
				if (!isStandardFunction) {
					analyser.AddDependency (this.type);
				}
				if ((isUserFunctionBlock || isStandardFunction) && Generator.Generator.generator != null) {
					symbol = Generator.Generator.FindSymbol (this.type);
					if (symbol == null) {
						analyser.AddMessage(this, DependencyChecker.MessageKind.NotDeclared, "Symbol '{0}' is not defined.", this.type);
					}
				}
			}
			else
			{
				analyser.AddMessage (this, DependencyChecker.MessageKind.NotDeclared, "Symbol '{0}' is not defined", this.type);
			}

			base.CheckSymbols (analyser, tag);
		} // End CheckSymbols

		//========================================================================
		internal override void AcceptVisitor (CodeGeneration visitor)
		{
			if (isUserFunctionBlock || isStandardFunction) {
				CreateExpressionCode (visitor);
			}
		} // End AcceptVisitor

		//========================================================================
		void CreateExpressionCode (CodeGeneration visitor)
		{
			if (visitor != null) {
				SymbolTable.SymbolStandardFunction symStdFunc = symbol as SymbolTable.SymbolStandardFunction;
				if (symStdFunc != null) {
					if (symStdFunc.nativeName != null) {
						visitor.Append (symStdFunc.nativeName);
						base.AcceptVisitor (visitor);
					} else if (symStdFunc.funcGenCode != null) {
						AstNodeList argList = null;
						// Arguments are passed only when the node has exactly three children with
						// argList in the middle.
						if (ChildNodes.Count == 3 && ChildNodes[1].Term.Name == "argList") {
							argList = ChildNodes[1].ChildNodes;
						}

						// Built-ins without a native name write their own code; a false result
						// becomes a code generation error.
						if (!symStdFunc.funcGenCode (visitor, symStdFunc, this.Location, argList)) {
							visitor.ThrowCodeGenerationError(this, CodeGeneration.enumCodeGenerationErrorNumbers.Func_GenCode, String.Format("BUILT-IN std function '{0}' failed code generation, see compiler errors.", symStdFunc.Name));
						}
					}
				} else {
					if (symbol != null) {
						visitor.AppendFunctionName (symbol.symbolName);
						base.AcceptVisitor (visitor);
					} else {
						visitor.ThrowCodeGenerationError (this, CodeGeneration.enumCodeGenerationErrorNumbers.Func_GenCode, String.Format("User function '{0}' not in symbol table. Use VAR, VAR_IN_OUT or VAR_INPUT. Also check for recursion (bug).", this.type));
					}
				}
			}
		}
	} // End TypeNameNode
} // End namespace ST_1131.Nodes
