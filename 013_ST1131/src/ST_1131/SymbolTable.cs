using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using ST_1131.Generator;
using ST_1131.Visitor;
using ST_1131.Nodes;

using Irony;
using Irony.Ast;
using Irony.Parsing;
using Irony.Interpreter.Ast;
using Irony.Interpreter;

namespace ST_1131
{
    /// <summary>
    /// The SymbolTable is the main mechanism used to track declarations, in particular:
    /// <list type="bullet">
    /// <item><description> Function Declarations</description></item>
    /// <item><description> Function Block Declarations</description></item>
    /// <item><description> Program Declarations</description></item>
    /// <item><description> Variable Declarations (internal and external)</description></item>
    /// <item><description> Type Declarations (simple, Structured, enumerated)</description></item>
    /// </list>
    /// </summary>
    public class SymbolTable
    {
        #region Symbol Table Object Instances

        /// <summary>
        /// Each Symbol in the SymbolTable is specified using a Symbol object, or some derivative of it
        /// (e.g. a SymbolFunction).
        /// </summary>
        public class Symbol
        {
            /// <summary>
            /// May be null for symbols built without a syntax tree, such as library functions or
            /// externally declared variables.
            /// </summary>
            internal AstNode node;  // The Abstract Syntax Tree representing the Symbol
            internal string symbolName;      // The Symbol name

            public Symbol(AstNode node, string name)
            {
                this.node = node;
                symbolName = name;
            } // constructor

            public override string ToString()
            {
                return string.Format("Name: '{0}'  Type: '{1}'", symbolName, node);
            }

            public virtual string GetTypeName()
            {
                return null;
            }

            /// <summary>
            /// Returns null when the symbol has no syntax tree node.
            /// </summary>
            public virtual string GetNodeType()
            {
                if (node != null)
                    return node.Term.Name;

                return null;
            }

            public string Name
            {
                get { return symbolName; }
            }
        } // Symbol class

        /// <summary>
        /// A Struct used personally by SymbolFunction to store parameters and descriptions.
        /// </summary>
        public struct FunctionParamater
        {
            /// <summary>
            /// Both type and name are printed into the function prototype text.
            /// </summary>
            public string type;
            public string name;
            public string Description;

            public FunctionParamater(string type, string name) : this(type, name, null) { }
            public FunctionParamater(string type, string name, string desc)
            {
                this.type = type;
                this.name = name;
                this.Description = desc;
            }
        }

        /// <summary>
        /// This can be decorated into a Standard Function additionaly containing a reference to its specific
        /// C# generation code.
        /// </summary>
        public delegate bool delegateFunctionGenerateCode(CodeGeneration codeGen, SymbolTable.SymbolStandardFunction symbolFunction, Irony.Parsing.SourceLocation sourceLocation, Irony.Interpreter.Ast.AstNodeList paramList);

        /// <summary>
        /// A SymbolFunction is a symbol layer on top of the Symbol, that adds specific information for a FUNCTION construct.
        /// </summary>
        public class SymbolFunction : Symbol
        {
            protected string returnType;
            protected FunctionParamater[] funcParams;
            /// <summary>
            /// When set, code generation for calls to this function is handed to this delegate.
            /// </summary>
            public delegateFunctionGenerateCode funcGenCode;  // Function Generatation code that is run to generate the C# code and mark asType for the AST node

            private string functionDescription;
            private string returnDescription;

            /// <summary>
            /// Functions built this way have no syntax tree node; they are identified by their
            /// symbol class, not by a node type.
            /// </summary>
            public SymbolFunction(string name, string returnType, params FunctionParamater[] funcParams)
                : base(null, name)
            {
                this.returnType = returnType;
                this.funcParams = funcParams;
            }

            public SymbolFunction(string name, string returnType, string returnDescription, params FunctionParamater[] funcParams)
                : this(name, returnType, funcParams)
            {
                this.ReturnDescription = returnDescription;
            }


            public SymbolFunction(string name, delegateFunctionGenerateCode funcGenCode, string returnType, params FunctionParamater[] funcParams)
                : this(name, returnType, funcParams)
            {
                this.funcGenCode = funcGenCode;
            }

            public SymbolFunction(string name, delegateFunctionGenerateCode funcGenCode, string returnType, string returnDescription, params FunctionParamater[] funcParams)
                : this(name, funcGenCode, returnType, funcParams)
            {
                this.ReturnDescription = returnDescription;
            }

            public List<FunctionParamater> FuntionParameters
            {
                // Returns a fresh list each time, so changes to it do not reach the symbol; throws
                // if the function was built with a null parameter array.
                get { return funcParams.ToList(); }
            }

            /// <summary>
            /// Builds text such as "INT MAX (INT a,INT b)"; the return type and its space are left
            /// out when no return type is set.
            /// </summary>
            public string Prototype
            {
                get
                {
                    string templ = string.Empty;
                    if (returnType != null) templ += returnType + " ";
                    templ += symbolName + (" (");

                    if (funcParams != null && funcParams.Count() > 0)
                    {
                        for (int ax = 0; ax < funcParams.Count(); ax++)
                        {
                            if (ax > 0)
                                templ += ",";
                            templ += String.Format("{0} {1}", funcParams[ax].type, funcParams[ax].name);
                        }
                    }

                    templ += ")";
                    return templ;
                }
            }

            public string Description
            {
                get { return this.functionDescription; }
                set { this.functionDescription = value; }
            }

            public string ReturnType
            {
                get { return this.returnType; }
            }

            public string ReturnDescription
            {
                get { return this.returnDescription; }
                set { this.returnDescription = value; }
            }

        } // class SymbolFunction : Symbol




        /// <summary>
        /// A Standard Function is a Symbol Function that additional has a specific C# Implementation. E.g. "ABS".
        /// </summary>
        public class SymbolStandardFunction : SymbolFunction
        {
            internal string nativeName; // Specific C# implementation to generating, e.g. ABS

            public SymbolStandardFunction(string name, string nativeName, string returnType, params FunctionParamater[] funcParams)
                : base(name, returnType, funcParams)
            {
                this.nativeName = nativeName;
            } // constructor

            /// <summary>
            /// This form leaves nativeName null; the delegate supplies the code instead.
            /// </summary>
            public SymbolStandardFunction(string name, delegateFunctionGenerateCode funcGenCode, string returnType, params FunctionParamater[] funcParams)
                : base(name, returnType, funcParams)
            {
                this.funcGenCode = funcGenCode;
            } // constructor

            public SymbolStandardFunction(string name, delegateFunctionGenerateCode funcGenCode, string returnType, string returnDescription, params FunctionParamater[] funcParams)
                : base(name, returnType, funcParams)
            {
                this.funcGenCode = funcGenCode;
                this.ReturnDescription = returnDescription;
            } // constructor
        } // SymbolStandardFunction class

        /// <summary>
        ///  A Program Org Unit handles function, function block, and program AST tree nodes, adding more access to variables, and the number of
        ///  input parameters.  During construction this would add information incrementall when processing IO_VAR_DECL trees.
        /// </summary>
        public class SymbolProgOrgUnit : Symbol
        {
            /// <summary>
            /// One list holds input, output, in-out and internal variables; ioDeclType tells them
            /// apart.
            /// </summary>
            private SymbolVariableList symbolVariables;

            public SymbolProgOrgUnit(AstNode node, string name)
                : base(node, name)
            {
                this.node = node;
                symbolName = name;
                symbolVariables = new SymbolVariableList();
            }

            /// <summary>
            /// Counts only VAR_INPUT, VAR_IN_OUT and VAR_OUTPUT entries; internal variables and
            /// other sections are not call parameters.
            /// </summary>
            public int NumberOfFunctionCallParameters
            {
                get
                {
                    int count = 0;

                    if (symbolVariables == null)
                        return 0;

                    foreach (SymbolVariable symVar in symbolVariables)
                    {
                        if (symVar.ioDeclType == "VAR_INPUT" ||
                            symVar.ioDeclType == "VAR_IN_OUT" ||
                            symVar.ioDeclType == "VAR_OUTPUT")
                            count++;
                    }
                    return count;
                } // get
            } // NumberOfFunctionCallParameters

            public SymbolVariableList SymbolVariables
            {
                get { return symbolVariables; }
            }

            /// <summary>
            /// Reports every duplicate name but keeps going, so the later names in the same
            /// declaration are still added. errors keeps only the last duplicate message.
            /// </summary>
            public bool AddSymbols(out string errors, VariableDeclarationNode varDeclNode, String ioVarDeclType)
            {
                bool rbool = true;
                errors = null;

                // A declaration with no names adds nothing and counts as success.
                if (varDeclNode.varNames == null)
                    return true;

                foreach (string variableName in varDeclNode.varNames.Keys)
                {
                    bool added;
                    // For arrays the element type text is stored as the type name and the array
                    // flag is set.
                    if (varDeclNode.arrayType != null)
                        added = symbolVariables.Add(variableName, new SymbolVariable(varDeclNode.varNames[variableName], variableName, ioVarDeclType, varDeclNode.arrayType.AsString, true));
                    else
                        added = symbolVariables.Add(variableName, new SymbolVariable(varDeclNode.varNames[variableName], variableName, ioVarDeclType, varDeclNode.varType));

                    if (!added)
                    {
                        // Already declared
                        Console.WriteLine("Warning: Variable '{0}' already declared.  Symbol creation failed.", variableName);
                        errors = string.Format("Variable '{0}' already declared, symbol creation failed.", variableName);
                        rbool = false;
                    }
                }
                return rbool;
            }

            public bool IsSymbolDefined(VariableNode varNode)
            {
                // Names are compared as-is in the list, so the lookup is upper-cased here. The
                // stored key must already be upper-case for this to match.
                return symbolVariables.ContainsName(varNode.VariableName.ToUpperInvariant());
            }

            public SymbolVariable FindSymbolVariable(string name)
            {
                return symbolVariables.Find(name);
            }

            public SymbolVariable FindSymbolVariable(VariableNode varNode)
            {
                // An exact SymbolVariable already attached to the node wins over a name lookup;
                // subclasses do not take this path.
                if (varNode.Symbol != null && varNode.Symbol.GetType() == typeof(SymbolVariable))
                    return varNode.Symbol as SymbolVariable;

                if (varNode != null && varNode.VariableName != null)
                {
                    return FindSymbolVariable(varNode.VariableName.ToUpperInvariant());
                }
                return null;
            }

            /// <summary>
            /// Upper-cases before searching, unlike the string overload of FindSymbolVariable,
            /// which matches exactly.
            /// </summary>
            public Symbol FindSymbol(string name)
            {
                return FindSymbolVariable(name.ToUpperInvariant());
            }

            public override string ToString()
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();

                sb.AppendLine(base.ToString());

                foreach (SymbolVariable symVar in symbolVariables)
                {
                    sb.AppendLine(
                        string.Format("  Variable '{0}' node {1} type {2} asType {3} ", symVar.symbolName, symVar.node, symVar.ioDeclType, symVar.typeName));
                }
                return sb.ToString();
            }

            public override string GetTypeName()
            {

                // Only function declarations have a result type; function blocks and programs
                // return null.
                if (node.GetType() == typeof(FunctionDeclarationNode))
                {
                    FunctionDeclarationNode funcDecNode = node as FunctionDeclarationNode;
                    return funcDecNode.GetVarTypeName();
                }
                return null;
            }

        } // class SymbolProgOrgUnit : Symbol

        /// <summary>
        /// The SymbolVariable is a symbol that represents Variables declared in VAR_INPUT, VAR_OUTPUT, and internal.
        /// </summary>
        public class SymbolVariable : Symbol
        {
            /// <summary>
            /// Besides the declared sections, "External" is used for variables resolved through the
            /// target information.
            /// </summary>
            internal string ioDeclType; // VAR_INPUT, VAR_OUTPUT, or null for internal variables
            internal string typeName;        // The Variable IEC 61131 Declaration type
            internal bool arrayFlag;         // Is this variable an array
            internal bool stringFlag;        // Is this variable a string               
            internal bool constantFlag;      // Is this variable a constant, exposed by IsConstantDeclaration

            /// <summary>
            /// Various ways of constructing a variable, this is the primary form constructor for:
            /// VAR_INPUT, VAR_OUTPUT, or internal variables, either single element variables or arrays.
            /// </summary>
            /// <param name="node"></param>
            /// <param name="name"></param>
            /// <param name="ioVarType"></param>
            /// <param name="asType"></param>
            internal SymbolVariable(AstNode node, string name, string ioVarType, string asType)
                : base(node, name)
            {
                this.ioDeclType = ioVarType;
                this.typeName = asType;
                this.arrayFlag = false;
                // Only exact upper-case STRING or WSTRING type names set the string flag.
                this.stringFlag = (this.typeName == "STRING" || this.typeName == "WSTRING");
            } // constructor

            /// <summary>
            /// A secondary constructor where IsArray is passed as a boolean.
            /// </summary>
            /// <param name="node"></param>
            /// <param name="name"></param>
            /// <param name="ioVarType"></param>
            /// <param name="asType"></param>
            /// <param name="isArray"></param>
            internal SymbolVariable(AstNode node,
                                    string name,
                                    string ioVarType,
                                    string asType,
                                    bool isArray)
                : base(node, name)
            {
                this.ioDeclType = ioVarType;
                this.typeName = asType;
                this.arrayFlag = isArray;
                this.stringFlag = (this.typeName == "STRING" || this.typeName == "WSTRING");

            } // constructor

            public override string GetTypeName()
            {
                return this.typeName;
            }

            public bool IsArray
            {
                get { return this.arrayFlag; }
            }

            public bool IsString
            {
                get { return this.stringFlag; }
            }

            public bool IsConstantDeclaration
            {
                get { return this.constantFlag; }
                set { this.constantFlag = value; }
            }

            /// <summary>
            /// Used by hover help, various ways of re-compositing the original type declaration from this Symbol.
            /// </summary>
            /// <value>The variable declaration type.</value>
            public string VariableDeclarationType
            {
                get
                {
                    // For non-array variables the text is just the type name, which may be null.
                    string vt = this.typeName;

                    // Type
                    if (arrayFlag)
                    {
                        // The array declaration node is either the stored node itself or its
                        // parent, depending on how the symbol was built.
                        VariableDeclarationNode varDeclNode = node as VariableDeclarationNode;
                        if (varDeclNode == null)
                            varDeclNode = node.Parent as VariableDeclarationNode;

                        if (varDeclNode != null)
                        {
                            // Arrays
                            vt = null;
                            // Each subrange is a lower and upper bound, giving e.g.
                            // "Array[1..10,0..3] OF INT".
                            foreach (int[] sub in varDeclNode.subranges)
                            {
                                if (vt == null)
                                    vt = "Array[";
                                else
                                    vt += ",";
                                vt += string.Format("{0}..{1}", sub[0], sub[1]);
                            }
                            vt += "] OF ";
                        }
                        else
                        {
                            // Used when no declaration node with bounds can be found.
                            vt = "Array[...] OF ";
                        }

                        // add array type if it exsits
                        if (this.typeName != null)
                            vt += this.typeName;
                        else
                            if (varDeclNode.arrayType != null)
                                vt += varDeclNode.arrayType;
                    }
                    return vt;
                }
            }

            /// <summary>
            /// Returns the declared array type, working some tree trickery to find it.
            /// </summary>
            /// <value>The type of the array.</value>
            public string ArrayType
            {
                get
                {
                    // When a type name was stored, it already holds the array element type.
                    if (arrayFlag && this.typeName != null)
                        return this.typeName;

                    if (arrayFlag)
                    {
                        VariableDeclarationNode varDeclNode = node as VariableDeclarationNode;
                        if (varDeclNode != null)
                            return varDeclNode.arrayType.AsString;
                    }
                    return null;
                }
            } // property ArrayType

            /// <summary>
            /// Returns the subranges of the array if this is one.
            /// </summary>
            /// <value>The array subranges.</value>
            public List<int[]> ArraySubranges
            {
                get
                {
                    if (arrayFlag)
                    {
                        // Checks the parent first and then the node itself, the reverse of
                        // VariableDeclarationType.
                        VariableDeclarationNode varDeclNode = node.Parent as VariableDeclarationNode;
                        if (varDeclNode != null)
                            return varDeclNode.subranges;

                        varDeclNode = node as VariableDeclarationNode;
                        if (varDeclNode != null)
                            return varDeclNode.subranges;
                    }
                    return null;
                } // get
            } // ArraySubranges

        } // class SymbolVariable : Symbol

        /// <summary>
        /// A List of SymbolVariables: Input SymbolVariable, Output SymbolVariable, and internal SymbolVariables.
        /// </summary>
        public class SymbolVariableList : List<SymbolVariable>
        {
            public SymbolVariableList() : base() { }

            /// <summary>
            /// Exact, case-sensitive match. Returns null both when nothing matches and when more
            /// than one entry matches.
            /// </summary>
            public SymbolVariable Find(string name)
            {
                IEnumerable<SymbolVariable> list = from s in this
                                                   where s.symbolName == name
                                                   select s;
                if (list.Count() == 1)
                    return list.First();
                return null;
            }

            public bool ContainsName(string name)
            {
                return !(this.Find(name) == null);
            }

            /// <summary>
            /// Duplicates are rejected by name, so each name appears at most once when added
            /// through this method.
            /// </summary>
            public bool Add(string name, SymbolVariable variable)
            {
                if (ContainsName(name))
                    return false;
                base.Add(variable);
                return true;
            }
            /// <summary>
            /// Stops at the first duplicate; names before it stay added, so a failure can leave
            /// part of the declaration in the list. The message is appended when error already
            /// holds text.
            /// </summary>
            public bool Add(VariableDeclarationNode varDec, ref string error)
            {
                foreach (string varName in varDec.varNames.Keys)
                {
                    if (ContainsName(varName))
                    {
                        if (error == null)
                            error = string.Format("Variable '{0}' already declared, symbol creation failed.", varName);
                        else
                            error += string.Format("Variable '{0}' already declared, symbol creation failed.", varName);
                        return false;
                    }

                    // Structure members are stored with no IO section, so they never count as call
                    // parameters.
                    base.Add(new SymbolVariable(varDec, varName, null, varDec.varType, varDec.arrayType != null));
                }
                return true;
            }
        } // SymbolVariableList class

        /// <summary>
        /// Records the declaration of a structure and provides organized search access to a list of declared variables.
        /// </summary>
        public class SymbolTypeDeclaration : Symbol
        {
            private SymbolVariableList symbolVariables;

            /// <summary>
            /// Initializes a new instance of the <see cref="ST_1131.SymbolTable+SymbolTypeDeclaration"/> class.
            /// </summary>
            /// <param name="node">Node.</param>
            /// <param name="name">Name.</param>
            public SymbolTypeDeclaration(AstNode node, string name) : base(node, name)
            {
                this.symbolVariables = new SymbolVariableList();
            }

            public SymbolVariable FindSymbolVariable(string name)
            {
                return symbolVariables.Find(name);
            }

            /// <summary>
            /// Only variable declaration nodes can be added; any other node returns false with
            /// errors left null.
            /// </summary>
            public bool AddSymbol(out string errors, AstNode node)
            {
                errors = null;

                VariableDeclarationNode varDecl;
                if ((varDecl = node as VariableDeclarationNode) != null)
                    return symbolVariables.Add(varDecl, ref errors);

                return false;
            }

        } // class SymbolTypeDeclaration

        /// <summary>
        /// Keeps track of the declaring of an enumeration, and provides list of values.
        /// </summary>
        public class SymbolEnumerationDeclaration : Symbol
        {
            /// <summary>
            /// The list of accepted enumeration values.
            /// </summary>
            private List<string> enumValues;
            /// <summary>
            /// The enumeration default value, if known.
            /// </summary>
            private string enumDefaultValue;

            /// <summary>
            /// Initializes a new instance of the <see cref="ST_1131.SymbolTable+SymbolEnumerationDeclaration"/> class.
            /// </summary>
            /// <param name="node">Node.</param>
            /// <param name="name">Name.</param>
            public SymbolEnumerationDeclaration(AstNode node, string name) : base(node, name)
            {
                enumValues = new List<string>();
            }

            public List<string> EnumValues
            {
                get { return enumValues; }
            }

            public string DefaultValue
            {
                get { return enumDefaultValue; }
                set { enumDefaultValue = value; }
            }

            /// <summary>
            /// Add an enumeration element, first checks the enumValues list, then sets any local variables.
            /// </summary>
            /// <returns><c>true</c>, if enum value was added, <c>false</c> otherwise.</returns>
            /// <param name="errorStr">Out Error string.</param>
            /// <param name="elemNode">Enum Element AST Node.</param>
            internal bool TryAddEnumValue(out string errorStr, AstNode elemNode)
            {
                errorStr = null;
                // Only identifier and enumerated-value nodes are accepted; other nodes return
                // false with no error text.
                if (elemNode is IdentifierNode || elemNode is ST_1131.Nodes.EnumeratedValue)
                {
                    if (this.enumValues == null)
                        enumValues = new List<string>();

                    // A value already present is rejected as a duplicate, so each value is stored
                    // once.
                    if (IsValidEnumValue(elemNode.AsString))
                    {
                        errorStr = "Duplicate enumerated value defined: " + elemNode.AsString;
                        return false;
                    }

                    enumValues.Add(elemNode.AsString);
                    return true;
                } // if

                return false;
            } // TryAddEnumValue

            /// <summary>
            /// Exact, case-sensitive comparison of the value text.
            /// </summary>
            public bool IsValidEnumValue(string val)
            {
                var list = from s in this.enumValues
                           where s == val
                           select s;
                return list.Count() == 1;
            }
        } // class SymbolEnumerationDeclaration

        #endregion

        /// <summary>
        /// The internal symbol table of Symbol objects.
        /// </summary>
        protected Hashtable symbolHashTable;

        /// <summary>
        /// Initializes a new instance of the <see cref="ST_1131.SymbolTable"/> class.
        /// </summary>
        public SymbolTable()
        {
            symbolHashTable = new Hashtable();
        } // default constructor

        /// <summary>
        /// Gets the values stored in the symbol hash table
        /// </summary>
        /// <value>The symbol hash table.</value>
        public System.Collections.ICollection SymbolHashTable
        {
            get
            {
                return symbolHashTable.Values;
            }
        } // SymbolHashTable

        /// <summary>
        /// Gets the keys stored in the symbol hash table
        /// </summary>
        /// <value>The symbol hash table.</value>
        public List<string> SymbolHashTableKeys
        {
            get
            {
                // Returns a copy of the keys; changes to the list do not affect the table.
                return symbolHashTable.Keys.Cast<string>().ToList();
            }
        } // SymbolHashTable

        /// <summary>
        /// Search the current POU scope AND THEN Symbol Hash table for the variable node.
        /// </summary>
        /// <returns><c>true</c>, if variable in scope was found, <c>false</c> otherwise.</returns>
        /// <param name="varNode">Variable node.</param>
        internal bool IsVariableDefined(CodeGeneration visitor, VariableNode varNode)
        {
            // in the current POU?
            if (visitor.CurrentProgOrgUnit != null && visitor.CurrentProgOrgUnit.IsSymbolDefined(varNode))
                return true;

            // in the global Symbol table?
            // We don't differentiate VAR_GLOBALs from VAR_EXTERNALs
            return symbolHashTable.ContainsKey(varNode.VariableName.ToUpperInvariant());
        } // IsVariableDefined

        /// <summary>
        /// Indicates if the name is a valid function name
        /// </summary>
        /// <returns><c>true</c>, if function exsits, <c>false</c> otherwise.</returns>
        /// <param name="functionName">Function name.</param>
        internal bool IsFunctionName(string functionName)
        {
            string upperFunctionName = functionName.ToUpperInvariant();
            if (!symbolHashTable.ContainsKey(upperFunctionName))
                return false;

            Symbol sym = symbolHashTable[upperFunctionName] as Symbol;

            // Library functions match by symbol class; user functions match by their declaration
            // node type. Throws if the stored entry is not a Symbol.
            if (sym.GetType() == typeof(SymbolStandardFunction) ||
                sym.GetType() == typeof(SymbolFunction))
                return true;

            if (sym != null && sym.node != null && sym.node.GetType() == typeof(FunctionDeclarationNode))
                return true;

            return false;
        } // IsFunctionName

        /// <summary>
        /// Recall if the name is a FunctionBlock, if the name is in the symbol table that is.
        /// </summary>
        /// <returns><c>true</c>, if function block was found, <c>false</c> otherwise.</returns>
        /// <param name="functionName">Function block name.</param>
        internal bool IsFunctionBlockName(string functionName)
        {
            string upperFunctionName = functionName.ToUpperInvariant();
            if (!symbolHashTable.ContainsKey(upperFunctionName))
                return false;

            Symbol sym = symbolHashTable[upperFunctionName] as Symbol;

            if (sym != null && sym.node != null && sym.node.GetType() == typeof(FunctionBlockDeclarationNode))
                return true;

            return false;
        } // IsFunctionBlockName

        /// <summary>
        /// Finds the user type.
        /// </summary>
        /// <returns><c>true</c>, if user type was found, <c>false</c> otherwise.</returns>
        /// <param name="typeName">Type name.</param>
        internal bool IsTypeName(string typeName)
        {
            string upperTypeName = typeName.ToUpperInvariant();
            if (!symbolHashTable.ContainsKey(upperTypeName))
                return false;

            Symbol sym = symbolHashTable[upperTypeName] as Symbol;

            if (sym != null && sym.node != null)
            {
                // Only plain, structure and enumerated type declarations count as user types.
                if (sym.node.GetType() == typeof(TypeDeclaration) ||
                sym.node.GetType() == typeof(StructureTypeDeclaration) ||
                sym.node.GetType() == typeof(EnumeratedTypeDeclaration)
                )
                    return true;
            }

            return false;
        } // IsTypeName


        /// <summary>
        /// Search the Function scope table for variables.
        /// </summary>
        /// <returns>The symbol variable.</returns>
        /// <param name="symProgOrgUnit">Sym prog org unit.</param>
        /// <param name="varNode">Variable node.</param>
        public Symbol FindSymbolVariable(SymbolProgOrgUnit symProgOrgUnit, VariableNode varNode)
        {
            // A symbol already bound to the node is returned without any lookup.
            if (varNode == null || varNode.VariableName == null)
                return null;

            // first look if a symbol is already defined
            if (varNode.Symbol != null)
                return varNode.Symbol;

            // Search the Function scope table for variables
            if (symProgOrgUnit != null)
            {
                SymbolVariable sv;
                if ((sv = symProgOrgUnit.FindSymbolVariable(varNode)) != null)
                    return sv;
            }

            // Search the symbol hash table for variables
            if (symbolHashTable.ContainsKey(varNode.VariableName.ToUpperInvariant()))
                return symbolHashTable[varNode.VariableName.ToUpperInvariant()] as Symbol;

            // External variables
            if (Generator.Generator.generator.TargetInformation != null)
            {
                // External variables get a fresh symbol on each lookup; it is not stored in the
                // table.
                string varType = Generator.Generator.generator.TargetInformation.GetExternVarType(varNode.VariableName);
                if (varType != null)
                    return new SymbolVariable(null, varNode.VariableName, "External", varType);
            }
            return null;    // Not Found
        } // FindSymbolVariable


        /// <summary>
        /// Find the symbol, if an Identifier node, from the node string.
        /// </summary>
        /// <returns>The symbol.</returns>
        /// <param name="symProgOrgUnit">Sym prog org unit.</param>
        /// <param name="node">Node.</param>
        internal Symbol FindVariableForNode(SymbolProgOrgUnit symProgOrgUnit, AstNode node)
        {
            if (node == null)
                return null;

            if (symProgOrgUnit != null)
            {
                // variable?
                SymbolVariable sv;
                // The name text is used exactly as written; no case folding happens here.
                if ((sv = symProgOrgUnit.FindSymbolVariable(node.AsString)) != null)
                    return sv;
            }

            return null;
        } // FindVariableForNode

        /// <summary>
        /// Decode a variable String and return the target symbol.
        /// </summary>
        /// <returns><c>true</c>, if variable symbol was found, <c>false</c> otherwise.</returns>
        /// <param name="symProgOrgUnit">Sym prog org unit.</param>
        /// <param name="callerStr">Caller string.</param>
        /// <param name="calleeStr">Callee string.</param>
        /// <param name="symbolVariable">Symbol variable.</param>
        /// <param name="symbol">Symbol.</param>
        internal bool TryFindMemberVariable(SymbolProgOrgUnit symProgOrgUnit, string callerStr, string calleeStr, out SymbolVariable symbolVariable, out Symbol symbol)
        {
            // Resolves "caller.callee": the caller's declared type is looked up globally, then the
            // member is searched in that function block or structure.
            symbolVariable = null;
            symbol = null;

            if (symProgOrgUnit == null)
                return false;

            SymbolVariable sv = symProgOrgUnit.FindSymbolVariable(callerStr);
            Symbol s;
            if (sv != null)
            {
                symbolVariable = sv as SymbolVariable;
                // The type name lookup is case-insensitive, but the member search in the next step
                // uses the exact text.
                s = FindSymbol(symbolVariable.typeName);
                if (s != null)
                {
                    SymbolProgOrgUnit posoSymbol = s as SymbolProgOrgUnit;
                    if (posoSymbol != null)
                    {
                        // current symbol table type is function block
                        SymbolVariable v = posoSymbol.FindSymbolVariable(calleeStr);
                        if (v != null)
                        {
                            symbol = v;
                            return true;
                        }
                    }
                    else
                    {
                        SymbolTypeDeclaration st = s as SymbolTypeDeclaration;
                        if (st != null)
                        {
                            // current symbol table type is structure
                            SymbolVariable v = st.FindSymbolVariable(calleeStr);
                            if (v != null)
                            {
                                symbol = v;
                                return true;
                            }
                        }
                    }
                } // FindSymbol
                return false;
            }
            return false;
        } // TryFindMemberVariable

        /// <summary>
        /// Find the named Symbol.
        /// </summary>
        /// <returns>The symbol.</returns>
        /// <param name="name">Symbol name string.</param>
        public Symbol FindSymbol(string name)
        {
            if (name != null)
            {
                string upperName = name.ToUpperInvariant();
                if (symbolHashTable.ContainsKey(upperName))
                    return symbolHashTable[upperName] as Symbol;
            }
            return null;
        } // FindSymbol

        /// <summary>
        /// Finds the symbol Program Organizational Unit.
        /// </summary>
        /// <returns>The symbol Program Organizational Unit.</returns>
        /// <param name="name">Name.</param>
        public SymbolProgOrgUnit FindSymbolProgOrgUnit(string name)
        {
            string upperName = name.ToUpperInvariant();
            if (symbolHashTable.ContainsKey(upperName))
                return symbolHashTable[upperName] as SymbolProgOrgUnit;

            return null;
        } // FindSymbolProgOrgUnit

        /// <summary>
        /// Search the hash table for a Function.
        /// </summary>
        /// <returns>The symbol program org unit.</returns>
        /// <param name="node">Node.</param>
        internal SymbolProgOrgUnit FindFunctionUnit(FunctionDeclarationNode node)
        {
            return FindSymbolProgOrgUnit(node.FunctionName);
        } // FindFunctionUnit

        /// <summary>
        /// Search the hash table for a Function Block.
        /// </summary>
        /// <returns>The symbol program org unit.</returns>
        /// <param name="node">Node.</param>
        internal SymbolProgOrgUnit FindFunctionBlockUnit(FunctionBlockDeclarationNode node)
        {
            return FindSymbolProgOrgUnit(node.FunctionName);
        } // FindFunctionBlockUnit

        /// <summary>
        /// Searches the hash table for a program block.
        /// </summary>
        /// <returns>The symbol program org unit.</returns>
        /// <param name="node">Node.</param>
        internal SymbolProgOrgUnit FindProgramUnit(ProgramDeclarationNode node)
        {
            if (symbolHashTable.ContainsKey(node.ProgramName.ToUpperInvariant()))
                return symbolHashTable[node.ProgramName.ToUpperInvariant()] as SymbolProgOrgUnit;

            return null;
        } // FindProgramUnit


        /// <summary>
        /// Gets list of matching names associated with standard functions.
        /// </summary>
        /// <returns>The standard functions.</returns>
        public IEnumerable<SymbolFunction> GetStandardFunctions()
        {
            // Only stored values that are SymbolFunction are returned; other kinds of symbol are
            // skipped.
            IEnumerable<SymbolFunction> functions = symbolHashTable.Values.OfType<SymbolFunction>().OrderBy(func => func.Name);
            return functions;
        } // GetStandardFunctions

        #region Symbol Table Management (Add Symbol functions)

        /// <summary>
        /// Internal add symbol, returns null if the name already exists, otherwise the new symbol.
        /// </summary>
        /// <returns>The symbol.</returns>
        /// <param name="node">Node.</param>
        /// <param name="name">Name.</param>
        private Symbol AddSymbol(AstNode node, string name)
        {
            return AddSymbol(node, name, typeof(Symbol));
        } // AddSymbol


        /// <summary>
        /// Internal add symbol, returns null if the name already exists, otherwise the new symbol of the given class.
        /// </summary>
        /// <returns>The symbol.</returns>
        /// <param name="node">Node.</param>
        /// <param name="name">Name.</param>
        /// <param name="newAstNodeClass">New ast node class.</param>
        private Symbol AddSymbol(AstNode node, string name, Type newAstNodeClass)
        {
            // The key is upper-cased, but the symbol keeps the name as written.
            string nameUpper = name.ToUpperInvariant();
            if (symbolHashTable.ContainsKey(nameUpper))
            {
                Console.WriteLine("Warning: Attempting to add '{0}' to the symbol table, but it is already there.", nameUpper);
                return null;
            } // if

            // The class given must have a public constructor taking (AstNode, string); otherwise
            // CreateInstance throws.
            Symbol sym = Activator.CreateInstance(newAstNodeClass, node, name) as Symbol;
            if (sym != null)
                symbolHashTable.Add(nameUpper, sym);

            return sym;
        }  // AddSymbol

        /// <summary>
        /// Adds the function and its IO variables to the symbol table.
        /// </summary>
        /// <returns><c>true</c>, if symbols was added, <c>false</c> otherwise.</returns>
        /// <param name="errors">Errors.</param>
        /// <param name="functionDecl">Function decl.</param>
        /// <param name="ioVarDeclaration">Io variable declaration.</param>
        internal bool TryAddFunctionSymbols(out string errors, FunctionDeclarationNode functionDecl, IoVarDeclarationsListNode ioVarDeclaration)
        {
            errors = null;

            SymbolProgOrgUnit posu;
            // Fails when the name is already taken by any symbol kind, since functions, types and
            // variables share one table.
            if ((posu = AddSymbol(functionDecl, functionDecl.FunctionName, typeof(SymbolProgOrgUnit)) as SymbolProgOrgUnit) == null)
            {
                errors = string.Format("Error: Failed adding function '{0}' to symbol table.", functionDecl.FunctionName);
                return false;
            }

            // Default allows valid unless handled below
            bool retval = true;
            // Function variable errors do not stop the loop; all declarations are tried and the
            // method reports failure at the end.
            if (ioVarDeclaration != null)
            {
                foreach (IoVarDeclarationsNode ioVarDeclsNode in ioVarDeclaration.ChildNodes)
                {
                    foreach (VariableDeclarationNode varDeclNode in ioVarDeclsNode.varDeclNode)
                    {
                        if (!posu.AddSymbols(out errors, varDeclNode, ioVarDeclsNode.ioVarDeclType))
                            retval = false;
                    } // foreach
                } // foreach
            }
            return retval;
        } // TryAddFunctionSymbols

        /// <summary>
        /// Adds the function block and its IO variables to the symbol table.
        /// </summary>
        /// <returns><c>true</c>, if symbols was added, <c>false</c> otherwise.</returns>
        /// <param name="errors">Errors.</param>
        /// <param name="functionBlockDecl">Function block decl.</param>
        /// <param name="ioVarDeclaration">Io variable declaration.</param>
        internal bool TryAddFunctionBlockSymbols(out string errors, FunctionBlockDeclarationNode functionBlockDecl, IoVarDeclarationsListNode ioVarDeclaration)
        {
            errors = null;

            // first verify everything in the symbol table is unique, esp. functions
            SymbolProgOrgUnit posu;
            if ((posu = AddSymbol(functionBlockDecl, functionBlockDecl.FunctionName, typeof(SymbolProgOrgUnit)) as SymbolProgOrgUnit) == null)
            {
                errors = string.Format("Error: Failed adding function block '{0}' to symbol table.", functionBlockDecl.FunctionName);
                return false;
            }

            if (ioVarDeclaration != null)
            {
                foreach (IoVarDeclarationsNode ioVarDeclsNode in ioVarDeclaration.ChildNodes)
                {
                    foreach (VariableDeclarationNode varDeclNode in ioVarDeclsNode.varDeclNode)
                    {
                        // Unlike functions and programs, function blocks stop at the first failing
                        // declaration; the block symbol stays in the table either way.
                        if (varDeclNode != null && varDeclNode.varNames != null)
                        {
                            if (!posu.AddSymbols(out errors, varDeclNode, ioVarDeclsNode.ioVarDeclType))
                                return false;
                        }
                    } // foreach
                } // foreach
            }
            return true;
        } // TryAddFunctionBlockSymbols

        /// <summary>
        /// Adds the program and its IO variables to the symbol table.
        /// </summary>
        /// <returns><c>true</c>, if symbols was added, <c>false</c> otherwise.</returns>
        /// <param name="errors">Errors.</param>
        /// <param name="programDecl">Program decl.</param>
        /// <param name="ioVarDeclaration">Io variable declaration.</param>
        internal bool TryAddProgramSymbols(out string errors, ProgramDeclarationNode programDecl, IoVarDeclarationsListNode ioVarDeclaration)
        {
            errors = null;

            SymbolProgOrgUnit posu;
            if ((posu = AddSymbol(programDecl, programDecl.ProgramName, typeof(SymbolProgOrgUnit)) as SymbolProgOrgUnit) == null)
            {
                errors = string.Format("Error: Failed adding program '{0}' to symbol table.", programDecl.ProgramName);
                return false;
            }

            // A program stops at the first variable error. The program symbol already added stays
            // in the table.
            if (ioVarDeclaration != null && ioVarDeclaration.ChildNodes.Count > 0)
            {
                foreach (IoVarDeclarationsNode ioVarDeclsNode in ioVarDeclaration.ChildNodes)
                {
                    foreach (VariableDeclarationNode varDeclNode in ioVarDeclsNode.varDeclNode)
                    {
                        if (!posu.AddSymbols(out errors, varDeclNode, ioVarDeclsNode.ioVarDeclType))
                            return false;
                    } // foreach
                } // foreach
            }
            return true;
        } // TryAddProgramSymbols

        /// <summary>
        /// Adds the standard function.
        /// </summary>
        /// <returns><c>true</c>, if standard function was added, <c>false</c> otherwise.</returns>
        /// <param name="sym">Symbol.</param>
        public bool AddSymbol(SymbolTable.SymbolStandardFunction sym)
        {
            string nameUpper = sym.symbolName.ToUpperInvariant();
            if (symbolHashTable.ContainsKey(nameUpper))
            {
                return false;
            } // if

            symbolHashTable.Add(nameUpper, sym);
            return true;
        } // AddSymbol

        /// <summary>
        /// Add a symbol to the table.
        /// </summary>
        /// <returns><c>true</c>, if symbol was added, <c>false</c> otherwise.</returns>
        /// <param name="function">Function.</param>
        public bool AddSymbol(SymbolTable.Symbol function)
        {
            string nameUpper = function.symbolName.ToUpperInvariant();
            if (symbolHashTable.ContainsKey(nameUpper))
            {
                return false;
            } // if

            symbolHashTable.Add(nameUpper, function);
            return true;
        } // AddSymbol

        /// <summary>
        /// Add a generic symbol name to the symbol table.
        /// </summary>
        /// <returns><c>true</c>, if symbol was added, <c>false</c> otherwise.</returns>
        /// <param name="symName">Symbol identifier name.</param>
        public bool AddSymbol(string symName)
        {
            string nameUpper = symName.ToUpperInvariant();
            if (symbolHashTable.ContainsKey(nameUpper))
            {
                return false;
            } // if

            // Registers a bare name as a variable symbol with no node, no IO section and no type.
            symbolHashTable.Add(nameUpper, new SymbolVariable(null, symName, null, null));
            return true;
        } // AddSymbol

        #endregion

        /// <summary>
        /// Dumps the symbol table.
        /// </summary>
        public void Dump()
        {
            Console.WriteLine();
            Console.WriteLine("*** SYMBOL TABLE DUMP *** {0}", symbolHashTable.Count);
            foreach (Symbol sym in symbolHashTable.Values)
                Console.WriteLine("Dump {0}", sym.ToString());
        } // Dump
    } // class SymbolTable
} // namespace ST_1131
