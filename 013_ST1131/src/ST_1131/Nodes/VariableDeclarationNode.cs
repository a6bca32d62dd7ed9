/*
 * Builds the syntax-tree node for one Structured Text variable declaration and turns it into C# or
 * C declarations and initialization code. Init runs while the Irony tree is built. It finds the
 * node that holds the declared names and the node that holds the type, then fills varNames,
 * varType, the string size and literal, and the array bounds and element type, and registers
 * global symbols with the generator. CheckSymbols runs afterwards: it sets isConstant,
 * referencesGlobalConstant and the enumeration defaults, marks symbols as constant, and reports
 * type and size problems. The emit methods read all of these fields, so their output depends on
 * both earlier passes having run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Irony;
using Irony.Ast;
using Irony.Interpreter.Ast;
using Irony.Parsing;
using ST_1131.Visitor;
using static ST_1131.SymbolTable;
using ST_1131.Generator;


namespace ST_1131.Nodes
{
    /// <summary>
    /// Class representing a variable declaration.
    /// 
    /// ST-Code Example: x,  y          : INT;
    /// or               Xorigin, Yorigin : INT;
    /// or               x                : ARRAY[1..6, 1..5] OF INT;
    /// </summary>
    public class VariableDeclarationNode : ST_1131AstNode
    {
        /// <summary>
        /// Maps each declared name to the child AST node created for it. Because this is a
        /// SortedList, names come out in sorted key order rather than source order, so
        /// varNames.Keys[0] in the CheckSymbols messages is the first name in that order. A
        /// repeated name in one declaration makes Add throw, and names rejected by
        /// CheckNotFunctionName are left out.
        /// </summary>
        public SortedList<string, AstNode> varNames;
        /// <summary>
        /// Type name used for symbol lookups and emission. For string declarations it holds the
        /// grammar term "StringMember" or "NumericTypeSelect" instead of the written type text. In
        /// the IoVarDeclarationList form it stays null unless the type token has exactly two words.
        /// </summary>
        public string varType;
        /// <summary>
        /// Second word of a two-word type token in the IoVarDeclarationList form; it is null in
        /// every other form.
        /// </summary>
        public string edgeType;
        /// <summary>
        /// Single initial value, set only when the type node has three children with StringInit in
        /// the middle and a Constant last; both emit paths write it as " = value".
        /// </summary>
        public ConstantNode constantNode;
        /// <summary>
        /// Set in CheckSymbols from an enumeration type's default; emission writes it only when
        /// constantNode is null.
        /// </summary>
        public string defaultValue;
        /// <summary>
        /// Enumeration type name written before defaultValue with a dot; null leaves the value
        /// unqualified.
        /// </summary>
        public string defaultValueType;
        /// <summary>
        /// One [low, high] pair per array dimension, taken from the Subranges node; null for
        /// non-arrays. Pairs are kept even when they triggered an error message, so the element
        /// counts computed later use the bounds exactly as written.
        /// </summary>
        public List<int[]> subranges;
        /// <summary>
        /// Element type node of an array. A non-null value sends EmitDeclaration to
        /// EmitArrayOrStringDeclaration, and for extern references it is compared with the
        /// referenced symbol's type.
        /// </summary>
        public AstNode arrayType;
        /// <summary>
        /// Initializer list for an array; CheckSymbols compares its length with the element count,
        /// and the array emit paths visit it.
        /// </summary>
        private ArrayInitializationNode arrayInitValues;
        /// <summary>
        /// -1 marks a non-string. Init sets 0 once a string is detected, and a later explicit size
        /// or literal replaces it with a character count plus one.
        /// </summary>
        public int stringSize;
        /// <summary>
        /// Literal that initializes a string; it is added as a child so it can be visited during
        /// emission.
        /// </summary>
        public ConstantNode stringInit;
        /// <summary>
        /// Runtime type name chosen for strings; a non-null value marks the declaration as a string
        /// for emission.
        /// </summary>
        public string stringType;
        /// <summary>
        /// Set by Init when the declaration is taken from a VarDeclarationList; CheckSymbols then
        /// checks it against a global or extern symbol.
        /// </summary>
        private bool isExternReference;
        /// <summary>
        /// Set in CheckSymbols when the parent block declares constants; the C emitters add "const"
        /// because of it.
        /// </summary>
        private bool isConstant;
        /// <summary>
        /// Set in CheckSymbols when the referenced global comes from a GlobalVariableDeclarations
        /// block whose isSimpleDeclaration flag is true.
        /// </summary>
        private bool referencesGlobalConstant;

        /// <summary>
        /// Irony builds the node with this constructor and then calls Init, which does all the
        /// setup.
        /// </summary>
        public VariableDeclarationNode()
        {
        }

        /// <summary>
        /// Rejects a name already defined as a function in the current generator. It reports an
        /// error at the token's location and returns false, so the caller skips that name. When no
        /// generator exists, every name is accepted.
        /// </summary>
        private bool CheckNotFunctionName(AstContext context, Token token)
        {
            if (Generator.Generator.generator != null && Generator.Generator.generator.IsFunctionDefined(token.ValueString))
            {
                context.AddMessage(ErrorLevel.Error, token.Location, "Error Wurde bereits als FUNCTION definiert {0}", token.ValueString);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the declaration's shape from term names in the parse tree. Unrecognized shapes
        /// throw NotImplementedException or Exception, so a new grammar form needs a matching
        /// branch here. Child AST nodes are created through AddChild as each part is found, so the
        /// order of the children follows the order of these steps.
        /// </summary>
        public override void Init(AstContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);
            // -1 marks "not a string" until the type node shows otherwise.
            stringSize = -1;

            // skip parent if node has only one child of type VarDeclarationList
            ParseTreeNode parentNode = treeNode;

            if ((parentNode.Term.Name == "VarDecl") && (parentNode.ChildNodes.Count == 1) && (parentNode.FirstChild.Term.Name == "VarDeclarationList"))
            {
                // A VarDecl that only wraps one VarDeclarationList is replaced by that list so the
                // checks below see the list itself; treeNode still refers to the wrapper and is
                // used for the list case further down.
                parentNode = parentNode.FirstChild;
            }

            if (parentNode.Term.Name == "IoVarDeclarationList")
            {
                // In this form the first child lists the identifiers and the second child is a
                // single token carrying the type text.
                if (parentNode.FirstChild.Term.Name == "VariableList")
                {
                    varNames = new SortedList<string, AstNode>();

                    foreach (ParseTreeNode parseNode in parentNode.FirstChild.ChildNodes)
                    {
                        if (CheckNotFunctionName(context, parseNode.Token))
                        {
                            // Each accepted identifier becomes a child AST node stored under its
                            // text.
                            varNames.Add(parseNode.Token.ValueString, AddChild(string.Empty, parseNode));
                        }
                    }
                }

                // The type token is split on spaces: text such as "T E" gives varType "T" and
                // edgeType "E", while a single word or more than two words sets neither.
                // ChildNodes[1] must exist for this form.
                string[] types = parentNode.ChildNodes[1].Token.ValueString.Split(' ');

                if (types.Length == 2)
                {
                    varType = types[0];
                    edgeType = types[1];
                }
            }
            else if (parentNode.Term.Name == "VariableGroup" ||
                     parentNode.Term.Name == "VarDeclaration" ||
                     parentNode.Term.Name == "VariableDeclaration" ||
                     parentNode.Term.Name == "VarDeclarationList" ||
                     parentNode.Term.Name == "VarAttribute" ||
                     parentNode.Term.Name == "VarDecl" ||
                     parentNode.Term.Name == "VarQualified" ||
                     parentNode.Term.Name == "VarOptional")
            {
                // varDeclNode becomes the node whose first child holds the names and whose last or
                // second child holds the type. It is chosen from the first child of parentNode
                // first, and from parentNode itself second.
                ParseTreeNode varDeclNode = null;

                if (parentNode.FirstChild.Term.Name == "AttributePragma" || parentNode.FirstChild.Term.Name == "VarAttribute" ||
                    parentNode.FirstChild.Term.Name == "QualifiedVariable" || parentNode.FirstChild.Term.Name == "MultiElementVariable" ||
                    parentNode.FirstChild.Term.Name == "ConstantVarType")
                {
                    // The first child is already a declaration node of one of the listed kinds, so
                    // it is used directly.
                    varDeclNode = parentNode.FirstChild;
                }
                else if ((parentNode.FirstChild.Term.Name == "QualifiedVariable") &&
                        ((parentNode.FirstChild.FirstChild.Term.Name == "VarQualified") ||
                         (parentNode.FirstChild.FirstChild.Term.Name == "VarOptional") ||
                         (parentNode.FirstChild.FirstChild.Term.Name == "ConstantVarType")) ||
                        ((parentNode.FirstChild.Term.Name == "MultiElementVariable") &&
                        ((parentNode.FirstChild.FirstChild.Term.Name == "VarInt") ||
                         (parentNode.FirstChild.FirstChild.Term.Name == "VarDInt"))))
                {
                    // The inner declaration one level below the first child is used.
                    varDeclNode = parentNode.FirstChild.FirstChild;
                }
                else if (parentNode.Term.Name == "VarDeclarationList")
                {
                    // Reaching this branch marks the declaration as a reference to a global or
                    // extern variable. CheckSymbols then compares its type against that
                    // symbol.
                    this.isExternReference = true;
                    // treeNode is kept rather than parentNode, so for an unwrapped VarDecl the
                    // wrapper node becomes the declaration node.
                    varDeclNode = treeNode;
                }
                else if (parentNode.Term.Name == "VarOptional" || parentNode.Term.Name == "VarQualified")
                {
                    // For these forms parentNode was not replaced, so treeNode is the same node.
                    varDeclNode = treeNode;
                }
                else if ((parentNode.Term.Name == "QualifiedVariable") &&
                         ((parentNode.FirstChild.Term.Name == "VarQualified") || (parentNode.FirstChild.Term.Name == "VarOptional") ||
                          (parentNode.FirstChild.Term.Name == "ConstantVarType")))
                {
                    varDeclNode = parentNode.FirstChild;
                }
                else
                {
                    // Any other first child stops AST construction, and the message names its
                    // term.
                    throw new NotImplementedException(String.Format("unsupported variable declaration: {0}", parentNode.FirstChild.Term.Name));
                }

                if (varDeclNode != null)
                {
                    // A VariableList holds one identifier token per declared name; each token is
                    // checked and added as a child.
                    if (varDeclNode.FirstChild.Term.Name == "VariableList")
                    {
                        varNames = new SortedList<string, AstNode>();

                        foreach (ParseTreeNode parseNode in varDeclNode.FirstChild.ChildNodes)
                        {
                            if (CheckNotFunctionName(context, parseNode.Token))
                            {
                                varNames.Add(parseNode.Token.ValueString, AddChild(string.Empty, parseNode));
                            }
                        }
                    }
                    else
                    {
                        if (varDeclNode.Term.Name == "MemberSelect" || varDeclNode.Term.Name == "VarOptional")
                        {
                            // A single name sits in the first child's token; if it collides with a
                            // function name, varNames stays null.
                            if (CheckNotFunctionName(context, varDeclNode.FirstChild.Token))
                            {
                                varNames = new SortedList<string, AstNode>();
                                varNames.Add(varDeclNode.FirstChild.Token.ValueString, AddChild(string.Empty, varDeclNode.FirstChild));
                            }
                        }
                        else if (varDeclNode.Term.Name == "VarQualified")
                        {
                            // VarQualified keeps its identifiers as children of its first child.
                            varNames = new SortedList<string, AstNode>();

                            foreach (ParseTreeNode parseNode in varDeclNode.FirstChild.ChildNodes)
                            {
                                if (CheckNotFunctionName(context, parseNode.Token))
                                {
                                    varNames.Add(parseNode.Token.ValueString, AddChild(string.Empty, parseNode));
                                }

                            }
                        }
                    }

                    // varNode is the part of the declaration that describes type, size and
                    // initializer. It is chosen from the last child's term first and from
                    // varDeclNode's own term second.
                    ParseTreeNode varNode = null;

                    if (varDeclNode.LastChild.Term.Name == "SimpleVariable" || varDeclNode.LastChild.Term.Name == "CommaList" ||
                    varDeclNode.LastChild.Term.Name == "ArrayVariable" || varDeclNode.LastChild.Term.Name == "StringVariable" ||
                    varDeclNode.LastChild.Term.Name == "StringInit" || varDeclNode.LastChild.Term.Name == "StringTypeAssign")
                    {
                        // These kinds of last child already are the type description.
                        varNode = varDeclNode.LastChild;
                    }
                    else if (varDeclNode.LastChild.Term.Name == "UserVarType")
                    {
                        // User types are read from the declaration node as a whole.
                        varNode = varDeclNode;
                    }
                    else if (varDeclNode.Term.Name == "MultiElementVariable")
                    {
                        varNode = varDeclNode;
                    }
                    else if (varDeclNode.Term.Name == "VarQualified")
                    {
                        // The type sits one level below the last child.
                        varNode = varDeclNode.LastChild.FirstChild;
                    }
                    else if (varDeclNode.Term.Name == "VarDeclaration" || varDeclNode.Term.Name == "MemberSelect"  ||
                        varDeclNode.Term.Name == "VarOptional" || varDeclNode.Term.Name == "ConstantVarType")
                    {
                        // The type is the second child, after the names.
                        varNode = varDeclNode.ChildNodes[1];
                    }
                    else
                    {
                        throw new NotImplementedException("unsupported variable declaration");
                    }

                    if (varNode != null)
                    {
                        // Controls whether the general type detection below runs; string
                        // declarations bypass it.
                        bool isStringDeclaration = false;

                        if (varNode.ChildNodes.Count > 0)
                        {
                            // A string is recognized when the first child's term is StringMember
                            // or NumericTypeSelect, or, when there are at least two children, when
                            // the last child's AST node text is one of them.
                            if ((varNode.FirstChild.Term.Name == "StringMember") ||
                                (varNode.FirstChild.Term.Name == "NumericTypeSelect") ||
                                ((varNode.ChildNodes.Count >= 2) && ((varNode.LastChild.AstNode.ToString() == "StringMember") || (varNode.LastChild.AstNode.ToString() == "NumericTypeSelect"))))
                            {
                                isStringDeclaration = true;
                                // 0 means "string without known size" and lets a literal found
                                // below set the size.
                                this.stringSize = 0;

                                if (varNode.FirstChild.Term.Name == "StringMember" || ((varNode.ChildNodes.Count >= 2) && (varNode.LastChild.AstNode.ToString() == "StringMember")))
                                {
                                    // StringMember maps to one runtime type and NumericTypeSelect
                                    // to another. varType records which term matched, for
                                    // ResolveTypeName and the C emitters.
                                    this.stringType = "Transit1131.StringOne";
                                    this.varType = "StringMember";
                                }
                                else if (varNode.FirstChild.Term.Name == "NumericTypeSelect" || ((varNode.ChildNodes.Count >= 2) && (varNode.LastChild.AstNode.ToString() == "NumericTypeSelect")))
                                {
                                    this.stringType = "Transit1131.StringType";
                                    this.varType = "NumericTypeSelect";
                                }
                                else if (varNode.FirstChild.FirstChild.Term.Name == "StringMember")
                                {
                                    this.stringType = "Transit1131.StringOne";
                                    this.varType = varNode.FirstChild.FirstChild.Term.Name;
                                }
                                else if (varNode.FirstChild.FirstChild.Term.Name == "NumericTypeSelect")
                                {
                                    this.stringType = "Transit1131.StringType";
                                    this.varType = varNode.FirstChild.FirstChild.Term.Name;
                                }

                                // Children after the first are scanned in order, so a later size
                                // or literal can override an earlier one.
                                for (int i = 1; i < varNode.ChildNodes.Count; i++)
                                {
                                    if (varNode.ChildNodes[i].Term.Name == "UIntLiteral")
                                    {
                                        // An explicit size gets one extra slot: a declared size of
                                        // 10 gives stringSize 11.
                                        this.stringSize = (int)varNode.ChildNodes[i].Token.Value + 1;
                                    }
                                    else if (varNode.ChildNodes[i].Term.Name == "StringInit" && (varNode.ChildNodes.Count >= (i + 1)))
                                    {
                                        if (varNode.ChildNodes[i + 1].Term.Name == "StringLiteral" || varNode.ChildNodes[i + 1].Term.Name == "StringLiteralW")
                                        {
                                            // The literal after StringInit becomes the
                                            // initializer. AddChild's result is cast with "as", so
                                            // a node of another type leaves stringInit null.
                                            this.stringInit = AddChild(string.Empty, varNode.ChildNodes[i + 1]) as ConstantNode;

                                            // The size comes from the literal only if no explicit
                                            // size was seen before it.
                                            if (this.stringInit != null && this.stringSize == 0)
                                            {
                                                string strTemp = this.stringInit.value.ToString();
                                                this.stringSize = strTemp.Length + 1;
                                                // Each '$' in the stored literal text counts one
                                                // less. For the text "ab$N", the length 4 plus one
                                                // gives 5, minus one '$' gives 4.
                                                this.stringSize -= strTemp.Count(f => f == '$');
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (!isStringDeclaration)
                        {
                            // For all other declarations the first matching shape supplies the
                            // type, and the AsString of the child AddChild returns becomes
                            // varType.
                            if ((varNode.ChildNodes.Count >= 2) && (varNode.ChildNodes[1].Term.Name == "TypeSelection"))
                            {
                                // A second child of kind TypeSelection carries the type.
                                this.varType = AddChild(string.Empty, varNode.ChildNodes[1]).AsString;
                            }
                            else if ((varNode.ChildNodes.Count > 0) && ((varNode.FirstChild.Term.Name == "BasicVarType") || (varNode.FirstChild.Term.Name == "VarAttributeType")))
                            {

                                // The type is the grandchild below a basic or attribute type node.
                                this.varType = AddChild(string.Empty, varNode.FirstChild.FirstChild).AsString;
                            }
                            else if ((varNode.Term.Name == "BasicVarType") || (varNode.Term.Name == "Timer") || (varNode.Term.Name == "UserVarType") || (varNode.Term.Name == "VarDInt"))
                            {
                                // The node itself is a type wrapper, so its first child is the
                                // type.
                                this.varType = AddChild(string.Empty, varNode.FirstChild).AsString;
                            }
                            else if ((varNode.ChildNodes.Count > 0) && (varNode.LastChild.Term.Name == "BasicVarType"))
                            {
                                // The last child wraps the type.
                                this.varType = AddChild(string.Empty, varNode.LastChild.FirstChild).AsString;
                            }
                            else if (varNode.Term.Name == "ArrayVariable")
                            {
                                // A first node with a single child is unwrapped one level;
                                // otherwise the first node itself names the type.
                                if (varNode.FirstChild.ChildNodes.Count == 1)
                                {
                                    this.varType = AddChild(string.Empty, varNode.FirstChild.FirstChild).AsString;
                                }
                                else
                                {
                                    this.varType = AddChild(string.Empty, varNode.FirstChild).AsString;
                                }

                            }
                            else if (varNode.Term.Name == "BitStringType")
                            {
                                // Bit-string types are used as they stand.
                                this.varType = AddChild(string.Empty, varNode).AsString;
                            }
                            else if (varNode.Term.Name == "QualifiedVariable" || (varNode.ChildNodes.Count > 0 && varNode.FirstChild.Term.Name == "QualifiedVariable"))
                            {
                                // Qualified variables describe arrays; the qualified node is
                                // either varNode itself or its first child.
                                ParseTreeNode qualifiedVariableNode = null;

                                if (varNode.Term.Name == "QualifiedVariable")
                                {
                                    qualifiedVariableNode = varNode;
                                }
                                else
                                {
                                    qualifiedVariableNode = varNode.FirstChild;
                                }


                                // The array form has ArrayType first and at least four children,
                                // with the bounds at child index 1 or 2 and the element type at
                                // child index 3 or 5.
                                if (qualifiedVariableNode.ChildNodes.Count >= 4 && (qualifiedVariableNode.FirstChild.Term.Name == "ArrayType"))
                                {
                                    ParseTreeNodeList subrangesNodeList = null;

                                    if (qualifiedVariableNode.ChildNodes[1].Term.Name == "Subranges")
                                    {
                                        subrangesNodeList = qualifiedVariableNode.ChildNodes[1].ChildNodes;
                                    }
                                    else if (qualifiedVariableNode.ChildNodes[2].Term.Name == "Subranges")
                                    {
                                        subrangesNodeList = qualifiedVariableNode.ChildNodes[2].ChildNodes;
                                    }

                                    if (subrangesNodeList != null)
                                    {
                                        this.subranges = new List<int[]>();

                                        foreach (ParseTreeNode subrangeNode in subrangesNodeList)
                                        {
                                            // Each subrange node holds the lower and upper bound
                                            // tokens, and their values are cast to int.
                                            int sr0 = (int)subrangeNode.ChildNodes[0].Token.Value;
                                            int sr1 = (int)subrangeNode.ChildNodes[1].Token.Value;

                                            // Negative or reversed bounds are reported, but the
                                            // pair is still stored and parsing continues.
                                            if (sr0 < 0 || sr1 < 0)
                                            {
                                                context.AddMessage(ErrorLevel.Error, this.Location, "Array dimensions must not be negative", new object[] { });
                                            }
                                            else if (sr1 < sr0)
                                            {
                                                context.AddMessage(ErrorLevel.Error, this.Location, "Left bound must be less or equal than right bound for array dimension", new object[] { });
                                            }
                                            this.subranges.Add(new int[] { sr0, sr1 });
                                        }

                                        // Bounds such as [1..6, 1..5] give two pairs and this
                                        // error, and both pairs remain in subranges.
                                        if (this.subranges.Count > 1)
                                        {
                                            context.AddMessage(ErrorLevel.Error, this.Location, "IEC61131-3 does not allow multi-dimensional arrays", new object[] { });
                                        }


                                    }

                                    // The element type is looked for at child index 3, then at
                                    // child index 5. If neither matches, arrayType stays null and
                                    // emission does not treat the node as an array.
                                    if (qualifiedVariableNode.ChildNodes[3].Term.Name == "BasicVarType")
                                    {
                                        this.arrayType = AddChild(string.Empty, qualifiedVariableNode.ChildNodes[3].FirstChild);
                                    }
                                    else if (qualifiedVariableNode.ChildNodes[5].Term.Name == "BasicVarType")
                                    {
                                        this.arrayType = AddChild(string.Empty, qualifiedVariableNode.ChildNodes[5].FirstChild);
                                    }
                                }
                                else
                                {
                                    // A QualifiedVariable that is not an array stops AST
                                    // construction.
                                    throw new Exception("unsupported QualifiedVariable declaration");
                                }
                            }
                            else if (varNode.Term.Name != "UndefinedVariable")
                            {
                                // Any other shape except UndefinedVariable throws; the message
                                // names the first child's term when there is one. For
                                // UndefinedVariable, varType keeps whatever the earlier steps set.
                                throw new Exception(String.Format("unsupported variable declaration loaded: {0}, expected: SimpleVariable, CommaList, ArrayVariable, StringVariable, StringInit, UserVarType",
                                    (varNode.ChildNodes.Count > 0) ? varNode.FirstChild.Term.Name : varNode.Term.Name));
                            }
                        }

                        // get optional constant
                        if (varNode.ChildNodes.Count == 3 &&
                           (varNode.ChildNodes[1].Term.Name == "StringInit") &&
                           (varNode.LastChild.Term.Name == "Constant"))
                        {
                            // Three children with StringInit in the middle mean "type := value";
                            // when a Constant comes last, it becomes constantNode.
                            this.constantNode = AddChild(string.Empty, varNode.LastChild) as ConstantNode;
                        }
                        else if (varNode.ChildNodes.Count == 3 &&
                           (varNode.ChildNodes[1].Term.Name == "StringInit") &&
                           (varNode.LastChild.Term.Name == "ArrayInitValues"))
                        {
                            // When an ArrayInitValues comes last instead, it becomes the array
                            // initializer.
                            this.arrayInitValues = AddChild(string.Empty, varNode.LastChild) as ArrayInitializationNode;
                        }

                        // Symbols are registered during Init, so the global entries already exist
                        // when CheckSymbols looks them up.
                        if (Generator.Generator.generator != null)
                        {
                            // only symbols for global variables
                            if (varDeclNode.Term.Name == "QualifiedVariable")
                            {
                                foreach (var varName in varNames.Keys)
                                {
                                    // Arrays are registered with their element type and an extra
                                    // true argument; everything else is registered with varType.
                                    if (arrayType != null && subranges != null)
                                    {
                                        Generator.Generator.generator.symbolGlobalVariables.AddSymbol(
                                        new SymbolVariable(this, varName, "globalVariable", arrayType.AsString, true));
                                    }
                                    else
                                    {
                                        Generator.Generator.generator.symbolGlobalVariables.AddSymbol(
                                        new SymbolVariable(this, varName, "globalVariable", varType));
                                    }

                                }
                            }
                        }
                    }
                }
            }

            return;
        }

        /// <summary>
        /// Runs after Init for the whole tree. It decides constancy from the parent block and marks
        /// the matching symbols as constant. It also picks up enumeration defaults for ordinary
        /// declarations, checks extern references against the referenced symbol, and compares the
        /// number of array initializer values with the declared bounds. Problems go to the checker
        /// as messages and do not stop processing.
        /// </summary>
        internal override void CheckSymbols(DependencyChecker checker, string scope)
        {
            base.CheckSymbols(checker, scope);

            // constant assignments only for IoVarDeclarations or global GlobalVariableDeclarations
            if ((Parent.Term.Name == "GlobalVariableDeclarations" && ((GlobalVariableDeclarations)Parent).isSimpleDeclaration) ||
                (Parent.Term.Name == "IoVarDeclarationList" && ((IoVarDeclarationsNode)Parent).IsConstantDeclaration) ||
                (Parent.Term.Name == "VarDeclarationList" && ((IoVarDeclarationsNode)Parent).IsConstantDeclaration))
            {
                // The parent is a simple global block, or a constant IoVarDeclarationList or
                // VarDeclarationList. The parent is cast by its term name, so these terms must
                // belong to GlobalVariableDeclarations and IoVarDeclarationsNode.
                isConstant = true;

                // A constant needs a value, a string literal or an array initializer; VarOptional
                // declarations are exempt. The message names only the first name in sorted order.
                if (Term.Name != "VarOptional" && constantNode == null && stringInit == null && arrayInitValues == null)
                {
                    // constant without assignment cause error
                    checker.AddMessage(this, DependencyChecker.MessageKind.MUST_ASSIGN_CONSTANT, "Constant without assignment: {0}", new object[] { varNames.Keys[0] });
                }

                SymbolVariable symVar = null;
                // Each name's symbol is marked constant; a missing symbol gives UNKNOWN_VARIABLE
                // and the loop goes on.
                foreach (string varName in varNames.Keys)
                {
                    // search symbol only in global variables
                    if (Parent.Term.Name == "GlobalVariableDeclarations")
                    {
                        // Global constants are found in the generator's global table, which Init
                        // filled.
                        symVar = Generator.Generator.generator.symbolGlobalVariables.FindSymbol(varName) as SymbolVariable;
                    }
                    else
                    {
                        // search symbol for variables declared in IoVarDeclarationList
                        symVar = checker.GetSymbolUnit().FindSymbolVariable(varName);
                    }

                    if (symVar == null)
                    {
                        checker.AddMessage(this, DependencyChecker.MessageKind.UNKNOWN_VARIABLE, "Unknown variable: {0}", new object[] { varName });
                    }
                    else
                    {
                        symVar.IsConstantDeclaration = true;
                    }
                }
            }
            else if ((Parent.Term.Name == "IoVarDeclarationList" || Parent.Term.Name == "IoDeclarations") &&
                     ((IoVarDeclarationsNode)Parent).ioVarDeclType == "inputDecl" && ((IoVarDeclarationsNode)Parent).IsConstantDeclaration)
            {
                // The first branch already takes constant IoVarDeclarationList parents, so this
                // branch acts for IoDeclarations parents that are constant input declarations. It
                // marks their symbols in the same way.
                isConstant = true;
                foreach (string varName in varNames.Keys)
                {
                    SymbolVariable symbol = checker.GetSymbolUnit().FindSymbolVariable(varName);

                    if (symbol == null)
                    {
                        checker.AddMessage(this, DependencyChecker.MessageKind.UNKNOWN_VARIABLE, "Unknown variable: {0}", new object[] { varName });
                    }
                    else
                    {
                        symbol.IsConstantDeclaration = true;
                    }
                }
            }
            else if (Parent.GetType() == typeof(IoVarDeclarationsNode) && ((IoVarDeclarationsNode)Parent).ioVarDeclType != "inputDecl" && !((IoVarDeclarationsNode)Parent).IsConstantDeclaration)
            {
                // This applies only to parents of exactly the IoVarDeclarationsNode type that are
                // neither inputs nor constants. When varType names an enumeration, its default
                // becomes the initial value.
                SymbolEnumerationDeclaration enumeration = Generator.Generator.generator.symbolEnumerationDeclaration.FindSymbol(varType) as SymbolEnumerationDeclaration;

                if (enumeration != null)
                {
                    defaultValue = enumeration.DefaultValue;

                    if (defaultValue != null && defaultValue.Contains('#'))
                    {
                        // Default value for enumeration has the following form: ENUM_TYPE#ENUM_VALUE
                        string[] temp = defaultValue.Split('#');
                        // A default "T#V" gives defaultValueType "T", upper-cased, and
                        // defaultValue "V"; any part after a second '#' is dropped.
                        defaultValueType = temp[0].ToUpper();
                        defaultValue = temp[1];
                    }
                    else
                    {
                        // Without '#', the enumeration's Name qualifies the value. A null default
                        // sets only the type, and emission writes nothing because defaultValue is
                        // null.
                        defaultValueType = enumeration.Name;
                    }
                }
            }

            // type checks against the referenced global or extern variable
            if (isExternReference)
            {
                // Only the first name is checked, and the global table is searched before the
                // target's extern variables.
                string typeNameString = null;
                var symbolVar = Generator.Generator.generator.symbolGlobalVariables.FindSymbol(varNames.Keys[0]);

                if (symbolVar != null)
                {
                    // The symbol's type name is what the type checks below compare against.
                    typeNameString = symbolVar.GetTypeName();

                    if (symbolVar.node.Parent is GlobalVariableDeclarations)
                    {
                        // A reference to a constant global remembers that fact for the
                        // IS_A_CONSTANT check below and for the "_inconst" suffix in C output.
                        this.referencesGlobalConstant = ((GlobalVariableDeclarations)symbolVar.node.Parent).isSimpleDeclaration;
                    }

                }
                else
                {
                    // search extern symbol
                    if (Generator.Generator.generator.TargetInformation != null)
                    {
                        // Without target information, a name missing from the global table stays
                        // unresolved and is reported as unknown.
                        typeNameString = Generator.Generator.generator.TargetInformation.GetExternVarType(varNames.Keys[0]);
                    }
                }

                // The checks are exclusive, so only the first failing one is reported.
                if (typeNameString == null)
                {
                    checker.AddMessage(this, DependencyChecker.MessageKind.UNKNOWN_GLOBAL_EXTERN_VARIABLE, "Unknown global extern variable: {0}", new object[] { varNames.Keys[0] });
                }
                else if (arrayType != null && arrayType.AsString != typeNameString)
                {
                    // Arrays compare their element type text with the symbol's type name.
                    checker.AddMessage(this, DependencyChecker.MessageKind.TYPE_MISMATCH, "Incompatible types: {0} and typeString: {1}", new object[] { varNames.Keys[0], typeNameString });
                }
                else if (arrayType == null && typeNameString != varType)
                {
                    // Other declarations compare varType exactly, so any difference in the text,
                    // including case, counts as a mismatch.
                    checker.AddMessage(this, DependencyChecker.MessageKind.TYPE_MISMATCH, "Type mismatch at {0}, isn't {1}", new object[] { varNames.Keys[0], typeNameString });
                }
                else if (referencesGlobalConstant && !isConstant)
                {
                    // A non-constant reference to a global constant is reported.
                    checker.AddMessage(this, DependencyChecker.MessageKind.IS_A_CONSTANT, "{0} is a constant", new object[] { varNames.Keys[0] });
                }
            }


            // check size of memory spaces
            if (arrayInitValues != null)
            {
                // The element count is the product of (high - low + 1) over all dimensions. [1..6]
                // gives 6, so seven initializer values are reported; fewer values than elements
                // are accepted.
                int countOfElements = 1;

                for (int i = 0; i < subranges.Count; i++)
                {
                    countOfElements *=  1 + subranges[i][1] - subranges[i][0];
                }

                if (arrayInitValues.ChildNodes.Count > countOfElements)
                {
                    checker.AddMessage(this, DependencyChecker.MessageKind.CODE_GEN_ARRAY_SIZE_TOO_SMALL, "Array size too small for initializer values: {0}", new object[] { varNames.Keys[0] });
                }
            }
        }


        /// <summary>
        /// Generate the code for an array or string variable declaration.
        /// </summary>
        /// <param name="codeGeneration">A codeGeneration instance.</param>
        /// <param name="parentNode">the parent parseTreeNode of this variable declaration.</param>
        /// <param name="functionParameter">True if this declaration is a function parameter declaration.</param>
        private void EmitArrayOrStringDeclaration(CodeGeneration codeGeneration, AstNode parentNode, bool functionParameter)
        {
            CodeGenerationCs codeGenerationCs;
            CodeGenerationC codeGenerationC;
            // ioVarDeclType stays null when the parent is not an IoVarDeclarationsNode, so only
            // the flags taken from parentNode then affect the output.
            IoVarDeclarationsNode parentIoVarDeclarations = Parent as IoVarDeclarationsNode;
            string ioVarDeclType = null;
            string refString = string.Empty;
            string pointerSuffix = string.Empty;

            if (parentIoVarDeclarations != null)
            {
                ioVarDeclType = parentIoVarDeclarations.ioVarDeclType;
            }

            // The qualifiers emitted below depend on these flags from parentNode's term name
            // together with ioVarDeclType.
            bool isClassAttributeVariable = (parentNode != null && parentNode.Term.Name == "ClassAttributes");
            bool isClassAttributeInstanceVariable = (parentNode != null && parentNode.Term.Name == "ClassAttributesInstance");
            bool isDeclarationBlock = (parentNode != null && (parentNode.Term.Name == "GlobalVariableDeclarations" ||
                parentNode.Term.Name == ResourceStrings2.GetString(-340375501) ||
                parentNode.Term.Name == ResourceStrings2.GetString(-340375511)));
            bool isClassAttributeConstant = (parentNode != null && (parentNode.Term.Name == "ClassAttributesConstant" || parentNode.Term.Name == "ClassAttributesConstant*"));
            string typeName = null;
            // initialize means the declaration also allocates or assigns. forceInitialize lets the
            // C path initialize class attributes, which it otherwise skips. elementCount is used
            // only by the C array path.
            bool initialize = false;
            bool forceInitialize = false;
            bool isArray = false;
            int elementCount = 0;

            if ((codeGenerationCs = codeGeneration as CodeGenerationCs) != null)
            {
                string dimensions = string.Empty;
                string typeSuffix = string.Empty;

                // Strings resolve varType; arrays resolve the element type.
                if (stringType != null)
                {
                    typeName = codeGeneration.ResolveTypeName(varType, functionParameter);
                }
                else
                {
                    typeName = codeGeneration.ResolveTypeName(arrayType.AsString, functionParameter);
                    isArray = true;
                    dimensions += ResourceStrings2.GetString(-340377437);
                    typeSuffix += ResourceStrings2.GetString(-340377437);

                    // dimensions receives one formatted length per subrange (high - low + 1, so
                    // [1..6] gives 6), and typeSuffix receives only the separators between them.
                    // Both are wrapped in the same opening and closing text.
                    for (int d = 0; d < subranges.Count; d++)
                    {
                        if (d > 0)
                        {
                            dimensions += ", ";
                            typeSuffix += ", ";
                        }

                        dimensions += string.Format(ResourceStrings2.GetString(-340375097), subranges[d][1] - subranges[d][0] + 1);
                    }

                    typeSuffix += ResourceStrings2.GetString(-340377429);
                    dimensions += ResourceStrings2.GetString(-340377429);
                }

                // Function parameters get a pointer suffix when they are inputs, outputs or
                // in-outs. In the other contexts, ioVarDeclType chooses a prefix and whether to
                // initialize.
                if (functionParameter)
                {
                    if (ioVarDeclType == "inputDecl" || ioVarDeclType == "outputDecl" || ioVarDeclType == "inOutDecl")
                    {
                        pointerSuffix = "*";
                    }
                }
                else if (isClassAttributeInstanceVariable)
                {
                    if (ioVarDeclType == "constantDecl")
                    {
                        initialize = true;
                    }
                }
                else if (isClassAttributeVariable)
                {
                    if (ioVarDeclType == "inputDecl" || ioVarDeclType == "outputDecl")
                    {
                        // Class-attribute inputs and outputs become out declarations and are
                        // initialized.
                        refString = "out ";
                        initialize = true;
                    }
                    else if (ioVarDeclType == "constantDecl")
                    {
                        initialize = true;
                    }
                    else if (ioVarDeclType != "inOutDecl")
                    {
                        // Any other kind except in-out gets a prefix taken from resources.
                        refString = ResourceStrings2.GetString(-340375105);
                    }
                }
                else if (isDeclarationBlock)
                {
                    initialize = true;
                }

                // One declaration is written per name. The pointer suffix applies only to
                // non-arrays; arrays use typeSuffix instead.
                for (int i = 0; i < varNames.Count; i++)
                {
                    string declaration = string.Format(ResourceStrings2.GetString(-340361574), refString, typeName, isArray ? typeSuffix : pointerSuffix);

                    if (functionParameter)
                    {
                        // Parameters go to the function's parameter list with no initializer.
                        codeGenerationCs.AppendFunctionParam(declaration, varNames.Keys[i]);
                    }
                    else
                    {
                        // The name is appended after the declaration and a separator taken from
                        // resources, starting a new line.
                        codeGenerationCs.Append(declaration + ResourceStrings2.GetString(-340364884) + varNames.Keys[i], true);

                        if (isArray && initialize)
                        {
                            // An initialized array is allocated with its per-dimension lengths
                            // before any initializer values.
                            codeGenerationCs.Append(" = new " + typeName + dimensions);
                        }

                        // At most one initializer is visited, and array values take precedence
                        // over a string literal.
                        if (arrayInitValues != null)
                        {
                            arrayInitValues.AcceptVisitor(codeGeneration);
                        }
                        else if (stringInit != null)
                        {
                            stringInit.AcceptVisitor(codeGeneration);
                        }

                        codeGenerationCs.Append(";" + Environment.NewLine);
                    }
                }

                return;
            }

            // The C path uses descriptor types for arrays and marks constants with "const".
            if ((codeGenerationC = codeGeneration as CodeGenerationC) != null)
            {
                string elementType;

                if (stringType != null)
                {
                    typeName = codeGeneration.ResolveTypeName(varType, functionParameter);
                    elementType = stringType;

                    // Constant strings drop the resolved type and put "const" on the element type
                    // instead.
                    if (isConstant)
                    {
                        typeName = null;
                        elementType = "const " + elementType;
                    }
                }
                else
                {
                    typeName = codeGeneration.ResolveTypeName(arrayType.AsString, functionParameter);

                    // An array of STRING whose type resolves to the single-string runtime type is
                    // emitted with pointer types.
                    if (arrayType.AsString == "STRING" && typeName == "Transit1131.StringOne")
                    {
                        typeName += "*";
                        elementType = "Transit1131.String*";

                        if (isConstant)
                        {
                            typeName = "const " + typeName;
                            elementType = "const " + elementType;
                        }
                    }
                    else if (isConstant)
                    {
                        typeName = "const " + typeName;
                        elementType = "const Transit1131.ArrayDescriptor";
                    }
                    else
                    {
                        elementType = "Transit1131.ArrayDescriptor";
                    }

                    isArray = true;
                    elementCount = 1;

                    for (int d = 0; d < subranges.Count; d++)
                    {
                        // Element count for the descriptor: [0..9] gives 10, and [1..6, 1..5]
                        // gives 6 * 5 = 30.
                        elementCount *= subranges[d][1] - subranges[d][0] + 1;
                    }
                }

                if (functionParameter)
                {
                    if (ioVarDeclType == "inputDecl" || ioVarDeclType == "outputDecl" || ioVarDeclType == "inOutDecl")
                    {
                        pointerSuffix = "*";
                    }
                }
                else if (isClassAttributeVariable)
                {
                    if (ioVarDeclType == ResourceStrings2.GetString(-340361709))
                    {
                        // For one kind of class-attribute declaration the method returns here and
                        // emits nothing at all for this node.
                        return;
                    }

                    if (ioVarDeclType == "inputDecl" || ioVarDeclType == "outputDecl")
                    {
                        refString = ResourceStrings2.GetString(-340375255);
                        // For these kinds an initializer is written only when array values exist.
                        initialize = arrayInitValues != null;
                    }
                    else if (ioVarDeclType == "constantDecl")
                    {
                        refString = ResourceStrings2.GetString(-340375272);
                        initialize = arrayInitValues != null;
                    }
                    else if (ioVarDeclType == "inOutDecl")
                    {
                        refString = string.Empty;
                    }
                    else if (ioVarDeclType == ResourceStrings2.GetString(-340361722))
                    {
                        initialize = arrayInitValues != null;
                        // This kind is initialized even as a class attribute, which the check near
                        // the end of the loop otherwise skips.
                        forceInitialize = true;
                    }
                    else
                    {
                        refString = ResourceStrings2.GetString(-340375272);
                    }
                }
                else if (isDeclarationBlock || isClassAttributeConstant)
                {
                    // Global blocks and class-attribute constants are initialized only when array
                    // values exist.
                    initialize = arrayInitValues != null;
                }

                for (int i = 0; i < varNames.Count; i++)
                {
                    string declaration;

                    // Arrays declare a descriptor named after the variable, whose text carries the
                    // element size through sizeof and the element count. STRING arrays use a
                    // separate layout.
                    if (isArray)
                    {
                        if (arrayType.AsString == "STRING")
                        {
                            declaration = string.Format(@"{0}Transit1131.ArrayDescriptor {1}_desc = {{ {3}, sizeof({2}), {1}}};", refString, elementType, typeName, elementCount);
                        }
                        else if (functionParameter || isConstant)
                        {
                            declaration = string.Format("{0}{1} {2}_desc= {{NULL, sizeof({1}),{2}}};", refString, elementType, typeName, pointerSuffix);
                        }
                        else
                        {
                            declaration = string.Format("{0}{1} {2}_desc= {{ NULL, sizeof({1}),{3}}};", refString, elementType, typeName, elementCount);
                        }
                    }
                    else if (functionParameter)
                    {
                        // Non-array parameters use the element type plus the pointer suffix.
                        declaration = string.Format(ResourceStrings2.GetString(-340361574), refString, elementType, pointerSuffix);
                    }
                    else
                    {
                        // Other strings are declared with stringSize from Init: the declared size
                        // plus one, or a size derived from the literal.
                        declaration = string.Format(ResourceStrings2.GetString(-340374836), refString, elementType, stringSize);
                    }

                    // Parameters are added with no initializer, and the loop moves on to the next
                    // name.
                    if (functionParameter)
                    {
                        codeGenerationC.AppendFunctionParam(declaration, varNames.Keys[i]);
                        continue;
                    }

                    codeGenerationC.Append(declaration + ResourceStrings2.GetString(-340364884) + varNames.Keys[i], true);

                    // Class attributes and class-attribute constants skip this unless
                    // forceInitialize is set. Arrays visit their values, and strings get an
                    // allocation sized by stringSize.
                    if (initialize && ((!isClassAttributeVariable && !isClassAttributeConstant) || forceInitialize))
                    {
                        if (isArray)
                        {
                            arrayInitValues.AcceptVisitor(codeGeneration);
                        }
                        else
                        {
                            codeGenerationC.Append(string.Format(";{0} = new({1});", varNames.Keys[i], stringSize));
                        }
                    }
                    else if (!initialize && stringInit != null && !isClassAttributeVariable)
                    {
                        // A string literal is written only when no other initializer ran and the
                        // node is not a class attribute. The separator comes from resources, and
                        // the statement ends with ';'.
                        codeGenerationC.Append(ResourceStrings2.GetString(-340366483));
                        stringInit.AcceptVisitor(codeGeneration);
                        codeGenerationC.Append(";");
                    }

                    // Each declaration ends on its own line.
                    codeGenerationC.Append(";" + Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// Generate the code for the variable declaration. Distiguish between array declarations and simple variables.
        /// </summary>
        /// <param name="codeGeneration">A codeGeneration instance.</param>
        /// <param name="parentNode">the parent parseTreeNode of this variable declaration.</param>
        /// <param name="functionParameter">True if this declaration is a function parameter declaration.</param>
        internal void EmitDeclaration(CodeGeneration codeGeneration, AstNode parentNode, bool functionParameter)
        {
            // Arrays and strings use the helper; the rest of this method handles scalar
            // declarations.
            if (arrayType != null || stringType != null)
            {
                EmitArrayOrStringDeclaration(codeGeneration, parentNode, functionParameter);
            }
            else
            {
                CodeGenerationCs codeGenerationCs;
                CodeGenerationC codeGenerationC;
                IoVarDeclarationsNode parentIoVarDeclarations = Parent as IoVarDeclarationsNode;

                // For C#, outputs and inputs become function parameters; everything else becomes
                // one statement listing all names with a shared type.
                if ((codeGenerationCs = codeGeneration as CodeGenerationCs) != null)
                {
                    string type = string.Empty;
                    string refString = string.Empty;

                    if (varType != null)
                    {
                        // Without varType the type stays empty, and only the names are written.
                        type = codeGenerationCs.ResolveTypeName(varType, functionParameter);
                    }

                    int i = 0;

                    if (parentIoVarDeclarations != null && parentIoVarDeclarations.ioVarDeclType == "outputDecl")
                    {
                        // Outputs are passed by value, one parameter per name, in sorted name
                        // order.
                        for (i = 0; i < varNames.Count; i++)
                        {
                            codeGenerationCs.AppendFunctionParam(type + refString, varNames.Keys[i]);
                        }

                        return;
                    }
                    else if (parentIoVarDeclarations != null && parentIoVarDeclarations.ioVarDeclType == "inputDecl"
                        && parentNode.Term.Name != "ClassAttributes")
                    {
                        for (i = 0; (i) < varNames.Count; i++)
                        {
                            if (arrayType == null)
                            {
                                // Inputs outside ClassAttributes are passed with "ref".
                                codeGenerationCs.AppendFunctionParam("ref " + type + refString, varNames.Keys[i]);
                            }
                        }

                        return;
                    }

                    // Class-attribute inputs are declared with "out". parentIoVarDeclarations is
                    // dereferenced here, so it must be non-null when parentNode is
                    // ClassAttributes.
                    bool outputInstance = parentNode.Term.Name == "ClassAttributes";

                    if (outputInstance && parentIoVarDeclarations.ioVarDeclType == "inputDecl")
                    {
                        codeGenerationCs.Append("out " + type + refString, true);
                    }
                    else
                    {
                        codeGenerationCs.Append(type + refString, true);
                    }

                    // The names share one declaration, separated by commas, and each name gets its
                    // own initializer.
                    for (i = 0; i < varNames.Count; i++)
                    {
                        if (i > 0)
                        {
                            codeGenerationCs.Append(", ");
                        }

                        codeGenerationCs.Append(ResourceStrings2.GetString(-340364884) + varNames.Keys[i]);

                        if (type.StartsWith("Transit1131.String"))
                        {
                            // For runtime string types, the type text is appended in brackets
                            // after the name.
                            codeGenerationCs.Append("[" + type + "]");
                        }

                        // A constant from the declaration wins over an enumeration default.
                        if (constantNode != null)
                        {
                            codeGenerationCs.Append(" = ");
                            constantNode.AcceptVisitor(codeGeneration);
                        }
                        else if (defaultValue != null)
                        {
                            codeGenerationCs.Append(" = ");

                            // type is only for enumerations
                            if (defaultValueType != null)
                            {
                                // Enumeration values are qualified as Type.Value.
                                codeGenerationCs.Append(defaultValueType + ".");
                            }

                            codeGenerationCs.Append(defaultValue);
                        }
                    }

                    codeGenerationCs.Append(";" + Environment.NewLine);
                    return;
                }

                if ((codeGenerationC = codeGeneration as CodeGenerationC) != null)
                {
                    string type = string.Empty;
                    string afterTypeDelimiter = string.Empty;

                    if (varType != null)
                    {
                        // For C, string parameters and every NumericTypeSelect variable get a
                        // pointer type.
                        type = codeGenerationC.ResolveTypeName(varType, functionParameter);

                        if ((functionParameter && varType == "StringMember") || varType == "NumericTypeSelect")
                        {
                            type = type + "*";
                        }
                    }

                    int i = 0;

                    // Ordinary variables become by-value parameters.
                    if (parentIoVarDeclarations != null && parentIoVarDeclarations.ioVarDeclType == "varDecl")
                    {
                        for (i = 0; i < varNames.Count; i++)
                        {
                            codeGenerationC.AppendFunctionParam(type + afterTypeDelimiter, varNames.Keys[i]);
                        }

                        return;
                    }
                    else if (parentIoVarDeclarations != null && parentIoVarDeclarations.ioVarDeclType == "inputDecl")
                    {
                        for (i = 0; i < varNames.Count; i++)
                        {
                            // Inputs become pointer parameters.
                            codeGenerationC.AppendFunctionParam(type + afterTypeDelimiter + "*", varNames.Keys[i]);
                        }

                        return;
                    }
                    else if (parentIoVarDeclarations != null && parentIoVarDeclarations.ioVarDeclType == "constantDecl")
                    {
                        for (i = 0; i < varNames.Count; i++)
                        {
                            // Constants are declared one per line and initialized to NULL. When
                            // the constant refers to a global constant, "_inconst" is appended to
                            // the name; this relies on CheckSymbols having set both flags.
                            codeGenerationC.Append(string.Format("{0} {1}{2} = NULL;", type, varNames.Keys[i], (isConstant && referencesGlobalConstant) ? "_inconst" : string.Empty) + Environment.NewLine, true);
                        }

                        return;
                    }

                    bool isClassAttributeVariable = (parentNode != null && parentNode.Term.Name == "ClassAttributes");
                    bool isClassAttributeInstanceVariable = (parentNode != null && parentNode.Term.Name == "ClassAttributesInstance");
                    bool startOfLine = true;

                    // Class-attribute inputs get one prefix, and other class attributes except one
                    // kind get another; both start the line.
                    if (isClassAttributeVariable && parentIoVarDeclarations.ioVarDeclType == "inputDecl")
                    {
                        codeGenerationC.Append(ResourceStrings2.GetString(-340375255), true);
                        startOfLine = false;
                    }
                    else if (isClassAttributeVariable && parentIoVarDeclarations.ioVarDeclType != ResourceStrings2.GetString(-340361722))
                    {
                        codeGenerationC.Append(ResourceStrings2.GetString(-340375272), true);
                        startOfLine = false;
                    }

                    // "const" starts the line only when no prefix was written before it.
                    if (isConstant)
                    {
                        codeGenerationC.Append("const ", startOfLine);
                        startOfLine = false;
                    }

                    // Instance attributes that are not constants are written as pointer parameters
                    // instead of an inline declaration.
                    bool declaresInLine = !isClassAttributeInstanceVariable || parentIoVarDeclarations.ioVarDeclType == "constantDecl";

                    if (declaresInLine)
                    {
                        codeGenerationC.Append(type, startOfLine);
                    }

                    for (i = 0; i < varNames.Count; i++)
                    {
                        if (i > 0 && declaresInLine)
                        {
                            codeGenerationC.Append(", ");
                        }

                        if (declaresInLine)
                        {
                            codeGenerationC.Append(ResourceStrings2.GetString(-340364884) + varNames.Keys[i]);
                        }
                        else
                        {
                            codeGenerationC.AppendFunctionParam(type + afterTypeDelimiter + "*", varNames.Keys[i]);
                        }

                        // Class attributes never get an initializer here.
                        if (constantNode != null && !isClassAttributeVariable)
                        {
                            codeGenerationC.Append(" = ");
                            constantNode.AcceptVisitor(codeGeneration);
                        }
                        else if (defaultValue != null && !isClassAttributeVariable)
                        {
                            codeGenerationC.Append(" = ");

                            // type is only for enumerations
                            if (defaultValueType != null)
                            {
                                codeGenerationC.Append(defaultValueType + ".");
                            }

                            codeGenerationC.Append(defaultValue);
                        }
                    }

                    // Only the inline form needs the closing ';'.
                    if (declaresInLine)
                    {
                        codeGenerationC.Append(";" + Environment.NewLine);
                    }
                }
            }
        }

        /// <summary>
        /// Generate the initialization code for the variable declaration.
        /// </summary>
        /// <param name="codeGeneration">A codeGeneration instance.</param>
        /// <param name="parentNode">the parent parseTreeNode of this variable declaration.</param>
        /// <param name="initCode">Receives the generated initialization code.</param>
        internal void EmitInitializer(CodeGeneration codeGeneration, AstNode parentNode, StringBuilder initCode)
        {
            CodeGenerationC c;
            IoVarDeclarationsNode parentIoVarDeclarations = Parent as IoVarDeclarationsNode;

            // Only the C generator and three kinds of parent produce initializers. Statements are
            // appended to initCode, and each is preceded by ';' when the buffer already holds
            // text.
            if ((c = codeGeneration as CodeGenerationC) != null)
            {
                // array values init
                if ((parentNode.Term.Name == "TempVarDecl") || (parentNode.Term.Name == "StatusVarDecl") || (parentNode.Term.Name == "UserVariableDeclaration"))
                {
                    // Arrays in ordinary or constant blocks, or arrays without an
                    // IoVarDeclarationsNode parent, assign their initializer values to the
                    // descriptor's data member. Without values, nothing is written for this node.
                    if ((arrayType != null) && (parentIoVarDeclarations == null || parentIoVarDeclarations.ioVarDeclType == "varDecl" || parentIoVarDeclarations.ioVarDeclType == "constantDecl"))
                    {
                        if (arrayInitValues == null)
                        {
                            return;
                        }

                        for (int i = 0; i < varNames.Count; i++)
                        {
                            if (initCode.Length > 0)
                            {
                                initCode.Append(";");
                            }

                            c.Append(initCode, string.Format("{0}.data = ", varNames.Keys[i]), false);
                            // VisitWithOutput writes into initCode rather than into the
                            // generator's main output.
                            arrayInitValues.VisitWithOutput(codeGeneration, initCode);
                        }

                        return;
                    }

                    // parentIoVarDeclarations is dereferenced here, so strings need an
                    // IoVarDeclarationsNode parent. Each name is assigned through its pointer as
                    // "*name = literal;". Strings in other block kinds fall through to the scalar
                    // part.
                    if (stringType != null)
                    {
                        if (parentIoVarDeclarations.ioVarDeclType == "varDecl" || parentIoVarDeclarations.ioVarDeclType == "constantDecl")
                        {
                            for (int i = 0; i < varNames.Count; i++)
                            {
                                if (stringInit != null)
                                {
                                    if (initCode.Length > 0)
                                    {
                                        initCode.Append(";");
                                    }

                                    c.Append(initCode, string.Format( "*{0} = ", varNames.Keys[i]), false);
                                    stringInit.VisitWithOutput(codeGeneration, initCode);
                                    c.Append(initCode,  ";", false);

                                }
                            }

                            return;
                        }
                    }

                    // For scalars, an explicit constant is used first, otherwise the enumeration
                    // default; a default "T#V" gives "name = T.V;".
                    if (parentIoVarDeclarations.ioVarDeclType == "varDecl" || parentIoVarDeclarations.ioVarDeclType == "constantDecl")
                    {
                        if (constantNode != null)
                        {
                            foreach (string varName in varNames.Keys)
                            {
                                if (initCode.Length > 0)
                                {
                                    initCode.Append(";");
                                }

                                initCode.AppendFormat("{0} = ", varName);
                                // The constant's text is written straight into initCode, followed
                                // by ';'.
                                constantNode.VisitWithOutput(codeGeneration, initCode);
                                initCode.Append(";");
                            }
                        }
                        else if (defaultValue != null)
                        {
                            foreach (string varName in varNames.Keys)
                            {
                                if (initCode.Length > 0)
                                {
                                    initCode.Append(";");
                                }

                                initCode.AppendFormat("{0} = ", varName);

                                if (defaultValueType != null)
                                {
                                    initCode.Append(defaultValueType + ".");
                                }

                                initCode.Append(defaultValue);
                                initCode.Append(";");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Generate the initialization code for constant string declarations.
        /// </summary>
        /// <param name="codeGeneration">A codeGeneration instance.</param>
        /// <param name="parentNode">the parent parseTreeNode of this variable declaration.</param>
        /// <param name="initCode">Receives the generated initialization code.</param>
        internal void EmitStringInitializer(CodeGeneration codeGeneration, AstNode parentNode, StringBuilder initCode)
        {
            CodeGenerationC c;
            IoVarDeclarationsNode parentIoVarDeclarations = Parent as IoVarDeclarationsNode;

            if ((c = codeGeneration as CodeGenerationC) != null)
            {
                // Writes only constant string literals, for the same three parent kinds that
                // EmitInitializer handles. Each assignment goes through the pointer as "*name =
                // ...". isConstant must already have been set by CheckSymbols.
                if ((parentNode.Term.Name == "TempVarDecl") || (parentNode.Term.Name == "StatusVarDecl") || (parentNode.Term.Name == "UserVariableDeclaration"))
                {
                    if (stringType != null)
                    {
                        if (parentIoVarDeclarations.ioVarDeclType == "varDecl" || parentIoVarDeclarations.ioVarDeclType == "constantDecl")
                        {
                            // Only constant strings with a literal are written here. Each
                            // assignment ends with ';' and goes on its own line.
                            if (stringInit != null && isConstant)
                            {
                                for (int i = 0; i < varNames.Count; i++)
                                {
                                    c.Append(initCode, string.Format("*{0} = ", varNames.Keys[i]), false);
                                    stringInit.VisitWithOutput(codeGeneration, initCode);
                                    // Unlike EmitInitializer, no leading ';' is added; each
                                    // statement ends with its own ';' and line break.
                                    c.Append(initCode, ";" + Environment.NewLine, false);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
