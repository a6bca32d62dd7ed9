/*
 * Resolves a name used in a call and writes that call to the target language. Init reads the name
 * either from a first child that is an "id" or "Function" term, or from the node's own token, and
 * looks it up in the generator's symbols. It reports an undeclared name as a parse error.
 * CheckSymbols looks the symbol up again and classifies it. AcceptVisitor writes the name through
 * one of three routes (native name, custom generator callback, or ordinary symbol) and then writes
 * the argument list when an expList is the middle of three children.
 */
using Irony;
using Irony.Parsing;
using ST_1131.Visitor;
using System;
using System.Linq;
namespace ST_1131.Nodes {
    public class FunctionNameNode : ST_1131AstNode {
        /// <summary>
        /// Set during Init and set again in CheckSymbols; code generation uses whichever value was
        /// stored last.
        /// </summary>
        SymbolTable.Symbol symbol;
        string variablename;
        public FunctionNameNode() {
        }


        public override void Init(Irony.Ast.AstContext context, Irony.Parsing.ParseTreeNode treeNode) {
            base.Init(context, treeNode);
            // A node with children takes its name from the first child only when that child is an
            // "id" or "Function" term; a childless node uses its own token text.
            if (treeNode.ChildNodes.Count > 0) {
                if (treeNode.FirstChild.Term.Name == "id" || treeNode.FirstChild.Term.Name == "Function") {
                    variablename = treeNode.FirstChild.Token.Text;
                    AsString = "Name= " + variablename + " ";
                    if (ST_1131.Generator.Generator.generator != null) {
                        symbol = ST_1131.Generator.Generator.FindSymbol(variablename);
                        if (symbol == null) {
                            context.AddMessage(ErrorLevel.Error, Location, "Symbol Name '{0}' not declared", variablename);
                            // Stops Init early; the else branch below simply ends after its own
                            // error report.
                            return;
                        }
                    }
                }
            } else {
                variablename = treeNode.Token.Text;
                AsString = "Name= " + variablename + " ";
                if (ST_1131.Generator.Generator.generator != null) {
                    symbol = ST_1131.Generator.Generator.FindSymbol(variablename);
                    if (symbol == null) {
                        context.AddMessage(ErrorLevel.Error, Location, "Symbol Name '{0}' not declared", variablename);
                    }
                }
            }
        }

        internal override void AcceptVisitor(ST_1131.Visitor.CodeGeneration icode) {
            if (icode != null) {
                SymbolTable.SymbolStandardFunction stdfunc;
                // Standard functions either map to a native name or supply a code-generation
                // callback.
                if ((stdfunc = symbol as SymbolTable.SymbolStandardFunction) != null) {
                    if (stdfunc.nativeName != null) {
                        // After a native name is written, control falls through to the argument
                        // handling below, like an ordinary call.
                        icode.Append(stdfunc.nativeName);
                    } else if (stdfunc.funcGenCode != null) {
                        Irony.Interpreter.Ast.AstNodeList param = null;
                        // Arguments are passed to the callback only for the three-child shape with
                        // an expList in the middle; otherwise param stays null.
                        if (this.ChildNodes.Count == 3) {
                            if (((Irony.Interpreter.Ast.AstNode)ChildNodes[1]).Term.Name == "expList") {
                                param = ((Irony.Interpreter.Ast.AstNode)ChildNodes[1]).ChildNodes;
                            }
                        }
                        if (stdfunc.funcGenCode(icode, stdfunc, this.Location, param) == false) {
                            icode.ThrowCodeGenerationError(this, CodeGeneration.enumCodeGenerationErrorNumbers.Func_GenCode, string.Format("METHOD GENERROR {0}", stdfunc.Name));
                        }
                        // The callback writes the whole call, including arguments, so the generic
                        // argument emission is skipped.
                        return;
                    }
                } else if (symbol != null) {
                    icode.AppendFunctionName(symbol.symbolName);
                } else {
                    icode.ThrowCodeGenerationError(this, CodeGeneration.enumCodeGenerationErrorNumbers.Func_GenCode, string.Format("FUNCTION NOT FOUND {0}", variablename));
                }
                if (this.ChildNodes.Count == 3) {
                    if (((Irony.Interpreter.Ast.AstNode)ChildNodes[1]).Term.Name == "expList") {
                        SymbolTable.SymbolProgOrgUnit porg = symbol as SymbolTable.SymbolProgOrgUnit;
                        CodeGenerationCs icodecs = icode as CodeGenerationCs;
                        if (porg != null) {
                            // The arity check applies only to program-organisation-unit symbols.
                            // For example, three expressions against a unit expecting two raises
                            // the too-many-parameters error.
                            if (this.ChildNodes[1].ChildNodes.Count > porg.NumberOfFunctionCallParameters) {
                                icode.ThrowCodeGenerationError(this, CodeGeneration.enumCodeGenerationErrorNumbers.Func_GenCode_TooManyParams, string.Format("TOO MANY PARAMETER {0}", symbol.Name));
                            } else if (this.ChildNodes[1].ChildNodes.Count < porg.NumberOfFunctionCallParameters) {
                                icode.ThrowCodeGenerationError(this, CodeGeneration.enumCodeGenerationErrorNumbers.Func_GenCode_TooLittleParams, string.Format("NOT ENOUGH PARAMETER {0}", symbol.Name));
                            }
                        }
                        icode.Append("(");
                        // Arguments are separated by commas, giving "(a,b,c)" for three
                        // expressions.
                        for (int n = 0; n < this.ChildNodes[1].ChildNodes.Count; n++) {
                            if (n > 0) {
                                icode.Append(",");
                            }
                            if (icodecs != null && porg != null) {
                                // In C#, an argument whose matching parameter is declared
                                // VAR_IN_OUT is prefixed with "ref ". This looks up
                                // SymbolVariables by argument position.
                                if (porg.SymbolVariables[n].ioDeclType == "VAR_IN_OUT") {
                                    icodecs.Append("ref ");
                                }
                            }

                            ((Irony.Interpreter.Ast.AstNode)this.ChildNodes[1].ChildNodes[n]).AcceptVisitor(icode);
                        }
                        icode.Append(")");
                    }
                }
            }
        }

        /// <summary>
        /// Functions and function blocks pass without a message. A program name is reported as the
        /// wrong symbol type. Any other non-function symbol, like a missing one, is reported as not
        /// declared.
        /// </summary>
        internal override void CheckSymbols(DependencyChecker tret, string level) {
            if (Generator.Generator.generator != null) {
                SymbolTable.SymbolFunction fsym;
                symbol = Generator.Generator.FindSymbol(variablename);
                if (symbol == null) {
                    // function/procedurename/factory/type not found
                    tret.AddMessage(this, DependencyChecker.MessageKind.SymbolNotFound, "Symbol '{0}' not declared", new object[] { this.variablename });
                } else {
                    fsym = symbol as SymbolTable.SymbolFunction;
                    if (fsym == null) {
                        string kind = symbol.GetNodeType();
                        if (kind != "FunctionBlockSymbol") {
                            if (kind == "ProgSymbol") {
                                tret.AddMessage(this, DependencyChecker.MessageKind.WrongSymbolType, "Name '{0}' is a Programname", new object[] { variablename });
                            } else {
                                tret.AddMessage(this, DependencyChecker.MessageKind.SymbolNotFound, "Symbol '{0}' not declared", new object[] { this.variablename });
                            }
                        }
                    }
                }
            }
            // Child nodes are checked whether or not this name resolved.
            base.CheckSymbols(tret, level);
        }
    }
}
