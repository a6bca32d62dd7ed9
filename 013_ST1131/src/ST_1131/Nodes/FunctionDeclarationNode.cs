/*
 * Builds the syntax-tree node for a function declaration and turns it into C or C# source. Init
 * picks the name, optional return type, I/O variable blocks and statement list out of the parse
 * tree, then registers the function and its parameters in the shared generator's symbol table.
 * During generation the node is visited once per pass: the prototype pass writes a C declaration,
 * and the code pass writes the full body for either the C or C# generator. In the body, VAR_INPUT,
 * VAR_OUTPUT and VAR_IN_OUT blocks become parameters, VAR blocks become locals, and the result is
 * carried in a local named _FUNCTION_RESULT that is returned at the end.
 */
using Irony;
using Irony.Interpreter.Ast;
using Irony.Parsing;
using ST_1131.Generator;
using ST_1131.Visitor;
using System;
using System.Linq;
namespace ST_1131.Nodes {
    /// <summary>
    /// Class for function declaration
    /// </summary>
    public class FunctionDeclarationNode : ST_1131AstNode {
        /// <summary>
        /// Taken from the second parse child in Init.
        /// </summary>
        AstNode funcName;
        /// <summary>
        /// Set only when the third parse child is a "datatype" term; otherwise stays null.
        /// </summary>
        AstNode funcType;
        /// <summary>
        /// The function's variable blocks; VAR_INPUT, VAR_OUTPUT and VAR_IN_OUT entries become
        /// parameters, and VAR entries become locals.
        /// </summary>
        IoVarDeclarationsListNode iovarlist;
        /// <summary>
        /// Body statements; each child is visited in order during the code pass.
        /// </summary>
        StatementListNode statementlist;

        public FunctionDeclarationNode() {
        }

        /// <summary>
        /// Returns null until Init has set funcName.
        /// </summary>
        public string FunctionName {
            get {
                if (funcName != null) {
                    return funcName.AsString;
                }
                return null;
            }
        }

        internal override string Name {
            get {
                return FunctionName;
            }
        }

        /// <summary>
        /// Child positions are fixed: index 1 is the name, index 2 may be the return type, and the
        /// variable and statement lists are found by term name anywhere among the children.
        /// </summary>
        public override void Init(Irony.Ast.AstContext context, Irony.Parsing.ParseTreeNode treeNode) {
            base.Init(context, treeNode);
            funcName = AddChild("FunctionName", treeNode.ChildNodes[1]);
            if (treeNode.ChildNodes[2].Term.Name == "datatype") {
                funcType = AddChild(string.Empty, treeNode.ChildNodes[2]);
            }

            var statmentlist = treeNode.ChildNodes.Where((yy) => (yy.Term.Name == "IoVarDeclarations")).First();
            if (statmentlist != null) {
                iovarlist = AddChild(string.Empty, statmentlist) as IoVarDeclarationsListNode;
            }
            var statmentl = treeNode.ChildNodes.Where((yy) => (yy.Term.Name == "StatementList")).FirstOrDefault();
            if (statmentl != null) {
                statementlist = AddChild(string.Empty, statmentl) as StatementListNode;
            }
            // Debug text; a declaration with no datatype child reads "... To Empty ".
            AsString = "FunctionDeclaration " + funcName.AsString + " To " + ((funcType != null) ? funcType.AsString : "Empty") + " ";
            // Registration runs only when a generator with a symbol table exists. A rejected
            // function is reported as an error at this node's location, and Init still finishes.
            if (Generator.Generator.generator != null && Generator.Generator.generator.symbolTable != null) {
                string err;
                if (Generator.Generator.generator.symbolTable.TryAddFunctionSymbols(out err, this, this.iovarlist) == false) {
                    context.AddMessage(ErrorLevel.Error, Location, err);
                }
            }
        }


        /// <summary>
        /// Passes other than GeneratePrototypes and GenerateCode produce no output for a function.
        /// </summary>
        internal override void AcceptVisitor(ST_1131.Visitor.CodeGeneration codegen) {
            if (Generator.Generator.generator.Pass == enumGeneratorPass.GeneratePrototypes) {
                GenerateFunctionPrototypes(codegen);
            } else if (Generator.Generator.generator.Pass == enumGeneratorPass.GenerateCode) {
                GenerateFunctionCode(codegen);
            }
        }
        /// <summary>
        /// Writes the C prototype "type name(params);". Other generators get nothing here. VAR
        /// blocks are left out, so the parameter list matches the definition written in the code
        /// pass.
        /// </summary>
        void GenerateFunctionPrototypes(ST_1131.Visitor.CodeGeneration gen) {
            CodeGenerationC gencs = gen as CodeGenerationC;
            if (gencs == null) {
                return;
            }
            gencs.Append(gencs.ResolveTypeName(funcType.AsString, true));
            gencs.Append(" ");
            gencs.Append(funcName.AsString);
            gencs.AppendFunctionParamStart("(");
            if (this.iovarlist != null) {
                if (this.iovarlist.ChildNodes != null) {
                    foreach (IoVarDeclarationsNode iovar in iovarlist.ChildNodes) {
                        if (iovar.ioVarDeclType == "VAR_INPUT") {
                            iovar.GenerateVariables(gen, this, true);
                        } else if (iovar.ioVarDeclType == "VAR_OUTPUT") {
                            iovar.GenerateVariables(gen, this, true);
                        } else if (iovar.ioVarDeclType == "VAR_IN_OUT") {
                            iovar.GenerateVariables(gen, this, true);
                        }
                    }
                }
            }
            gencs.AppendFunctionParamEnd(");" + Environment.NewLine);
        }
        /// <summary>
        /// The C generator is tested first, so the C# branch runs only when the generator is not a
        /// CodeGenerationC.
        /// </summary>
        void GenerateFunctionCode(ST_1131.Visitor.CodeGeneration gen) {
            CodeGenerationCs gencs = gen as CodeGenerationCs;
            CodeGenerationC genc = gen as CodeGenerationC;
            if (genc != null) {
                genc.Append(genc.ResolveTypeName(funcType.AsString, true));
                genc.Append(" ");
                genc.Append(funcName.AsString);
                genc.AppendFunctionParamStart("(");
                if (this.iovarlist != null) {
                    if (this.iovarlist.ChildNodes != null) {
                        foreach (IoVarDeclarationsNode iovar in iovarlist.ChildNodes) {
                            if (iovar.ioVarDeclType == "VAR_INPUT") {
                                iovar.GenerateVariables(genc, this, true);
                            } else if (iovar.ioVarDeclType == "VAR_OUTPUT") {
                                iovar.GenerateVariables(genc, this, true);
                            }else if (iovar.ioVarDeclType == "VAR_IN_OUT") {
                                iovar.GenerateVariables(genc, this, true);
                            }
                        }
                    }
                }
                // Unlike the prototype, the header ends without a semicolon because a body
                // follows.
                genc.AppendFunctionParamEnd(")" + Environment.NewLine);
                genc.AppendLine("{");
                genc.AddTab();
                // In C, the result local is declared before the VAR locals. Whatever it holds
                // after the statements run is returned.
                genc.AppendLine(string.Format("{0} _FUNCTION_RESULT;", genc.ResolveTypeName(funcType.AsString, true)));

                if (this.iovarlist != null) {
                    if (this.iovarlist.ChildNodes != null) {
                        foreach (IoVarDeclarationsNode iovar in iovarlist.ChildNodes) {
                            // Only plain VAR blocks become locals, and they use the false flag
                            // instead of the parameter-style true.
                            if (iovar.ioVarDeclType == "VAR") {
                                iovar.GenerateVariables(genc, this, false);
                            }
                        }
                    }
                }

                foreach (ST_1131AstNode node in statementlist.ChildNodes) {
                    node.AcceptVisitor(genc);
                }
                genc.AppendLine("return _FUNCTION_RESULT;");
                genc.RemoveTab();
                genc.AppendLine("}");
            } else if(gencs!=null){
                // C# functions are emitted as public members.
                gencs.Append("public ", true);
                gencs.Append(gencs.ResolveTypeName(funcType.AsString, true));
                gencs.Append(" ");
                gencs.Append(funcName.AsString);
                gencs.AppendFunctionParamStart("(");
                if (this.iovarlist != null) {
                    if (this.iovarlist.ChildNodes != null) {
                        foreach (IoVarDeclarationsNode iovar in iovarlist.ChildNodes) {
                            if (iovar.ioVarDeclType == "VAR_INPUT") {
                                iovar.GenerateVariables(gencs, this, true);
                            } else if (iovar.ioVarDeclType == "VAR_OUTPUT") {
                                iovar.GenerateVariables(gencs, this, true);
                            } else if(iovar.ioVarDeclType=="VAR_IN_OUT") {
                                iovar.GenerateVariables(gencs, this, true);
                            }
                        }
                    }
                }
                gencs.AppendFunctionParamEnd(")" + Environment.NewLine);
                gencs.AppendLine("{");
                gencs.AddTab();

                if (this.iovarlist != null) {
                    if (this.iovarlist.ChildNodes != null) {
                        foreach (IoVarDeclarationsNode iovar in iovarlist.ChildNodes) {
                            if (iovar.ioVarDeclType == "VAR") {
                                iovar.GenerateVariables(gencs, this, false);
                                // In the C# path, each VAR block's output is closed with a
                                // semicolon and newline here.
                                gencs.Append(";" + Environment.NewLine);
                            }
                        }
                    }
                }
                // In C#, the result local is declared after the VAR locals, which is the reverse
                // of the C order.
                gencs.AppendLine(string.Format("{0} _FUNCTION_RESULT;", gencs.ResolveTypeName(funcType.AsString, true)));
                foreach (ST_1131AstNode node in statementlist.ChildNodes) {
                    node.AcceptVisitor(gencs);
                }
                gencs.AppendLine("return _FUNCTION_RESULT;");
                gencs.RemoveTab();
                gencs.AppendLine("}");
            }
        }



        /// <summary>
        /// Returns the declared return-type text; a function without a datatype child has a null
        /// funcType.
        /// </summary>
        public string GetVarTypeName() {
            return funcType.AsString;
        }

        /// <summary>
        /// The same list that Init passed to the symbol table and that the generators read
        /// parameters from.
        /// </summary>
        public IoVarDeclarationsListNode IoVarDecls {
            get {
                return iovarlist;
            }
        }
    }
}
