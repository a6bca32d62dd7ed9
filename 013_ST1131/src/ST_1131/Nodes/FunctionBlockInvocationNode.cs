/*
 * Represents a call to a function block in Structured Text and turns it into a call in the
 * generated C or C#. Init keeps the called name and an optional argument list as children.
 * CheckSymbols resolves the name, first in the checker's current unit and otherwise in the
 * generator's global symbols, records which case applied, and checks arguments against the
 * callee's INPUT and IN_OUT variables. AcceptVisitor depends on what CheckSymbols recorded, so
 * CheckSymbols must run first. A local target becomes a plain call. A global target is written
 * through a standard function's native name or code delegate, or as a named call with
 * argument-count checks.
 */
using System;
using Irony.Ast;
using Irony.Interpreter.Ast;
using Irony.Parsing;
using ST_1131.Visitor;

namespace ST_1131.Nodes
{
    public class FunctionBlockInvocationNode : ST_1131AstNode
    {
        private AstNode functionNameNode;
        private ParamAssignmentListNode paramAssignmentListNode;
        /// <summary>
        /// Symbol found in the checker's current unit; it supplies the callee name for local calls.
        /// </summary>
        private SymbolTable.Symbol foundFBsymbolx86;
        /// <summary>
        /// Symbol from the generator's global lookup, set only when the local lookup failed.
        /// </summary>
        private SymbolTable.Symbol foundFBsymbolx64;
        /// <summary>
        /// True when the local lookup failed; it selects the runtime-library path in AcceptVisitor.
        /// </summary>
        private bool foundInRuntimeLibrary;

        //Public Constructors
        public FunctionBlockInvocationNode() { }

        //Public Methods
        public override void Init(AstContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);

            // The name child is added only when the first parse child is a String_Identifier.
            if ((treeNode.ChildNodes.Count > 0) && (treeNode.FirstChild.Term.Name == "String_Identifier"))
            {
                functionNameNode = AddChild("String_Identifier", treeNode.FirstChild);
            }

            // The argument list is taken from ChildNodes[2], which requires at least four parse
            // children. When both children are added, ChildNodes is [name, arguments], the shape
            // that CheckSymbols and AcceptVisitor test with Count == 2.
            if ((treeNode.ChildNodes.Count >= 4) && (treeNode.ChildNodes[2].Term.Name == "ParamAssignmentList"))
            {
                paramAssignmentListNode = AddChild("ParamAssignment", treeNode.ChildNodes[2]) as ParamAssignmentListNode;
            }
        }

        internal override void CheckSymbols(DependencyChecker visitor, string typeSymbol)
        {
            // Results of a previous check are cleared before the lookups run.
            foundInRuntimeLibrary = false;
            foundFBsymbolx64 = null;
            SymbolTable.SymbolProgOrgUnit found_sym = null;

            if ((foundFBsymbolx86 = visitor.GetSymbolUnit().FindSymbol(functionNameNode.AsString)) == null)
            {
                foundInRuntimeLibrary = true;

                foundFBsymbolx64 = Generator.Generator.FindSymbol(functionNameNode.AsString);

                if (foundFBsymbolx64 == null)
                    visitor.ThrowError(this, DependencyChecker.MessageKind.INVALID_FUNCTION_BLOCK_KEYWORD,
                        string.Format("Function Block reference {0} is undefined.",
                        functionNameNode.AsString));

                // The found symbol's type name is looked up again to reach the program unit whose
                // variables describe the parameters.
                found_sym = Generator.Generator.FindSymbol(foundFBsymbolx64.GetTypeName()) as SymbolTable.SymbolProgOrgUnit;
            }
            else
            {
                found_sym = Generator.Generator.FindSymbol(foundFBsymbolx86.GetTypeName()) as SymbolTable.SymbolProgOrgUnit;
            }

            if (found_sym != null)
            {
                // Argument checks need both the name and argument children; each argument is
                // checked against the type name of the callee variable it lines up with.
                if ((ChildNodes.Count == 2) && (ChildNodes[1].Term.Name == "ParamAssignmentList"))
                {
                    int i1 = 0;
                    AstNodeList x86params = ChildNodes[1].ChildNodes;

                    // Parameters are matched by position to the callee's INPUT and IN_OUT
                    // variables, in symbol order. Missing trailing arguments are reported once for
                    // each variable, and extra arguments are never checked here.
                    foreach (SymbolTable.SymbolVariable sv in found_sym.SymbolVariables)
                    {
                        if (sv.ioDeclType == "INPUT" || sv.ioDeclType == "IN_OUT")
                        {
                            string t1 = sv.GetTypeName();

                            ST_1131AstNode node = x86params.Count > i1 ? x86params[i1] as ST_1131AstNode : null;
                            if (node != null)
                            {
                                node.CheckSymbols(visitor, t1);
                                i1++;
                            }
                            else
                            {
                                visitor.ThrowError(this, DependencyChecker.MessageKind.OPERATOR_EXPECTED,
                                    string.Format("FB Invocation {0} has a missing parameter.",
                                    functionNameNode.AsString));
                            }
                        }
                    }
                }
            }
            else
            {
                // When the type does not resolve to a program unit, checking falls back to the
                // base implementation.
                base.CheckSymbols(visitor, typeSymbol);
            }
        }

        internal override void AcceptVisitor(Visitor.CodeGeneration visitor)
        {
            var cs = visitor as CodeGenerationCs;
            var cc = visitor as CodeGenerationC;

            // Local call: the name and comma-separated arguments are written the same way for C#
            // and for C.
            if (!foundInRuntimeLibrary)
            {
                if (cs != null)
                {
                    cs.Append(foundFBsymbolx86.Name, true);
                    cs.Append("(");

                    if ((ChildNodes.Count == 2) && (ChildNodes[1].Term.Name == "ParamAssignmentList"))
                    {
                        int i = 0;
                        foreach (ST_1131AstNode asn in ChildNodes[1].ChildNodes)
                        {
                            if (i > 0)
                                cs.Append(", ");

                            asn.AcceptVisitor(visitor);
                            i++;
                        }
                    }

                    cs.Append(");" + Environment.NewLine);
                    return;
                }

                if (cc != null)
                {
                    cc.Append(foundFBsymbolx86.Name, true);
                    cc.Append("(");

                    if ((ChildNodes.Count == 2) && (ChildNodes[1].Term.Name == "ParamAssignmentList"))
                    {
                        int i1 = 0;
                        foreach (ST_1131AstNode sn2 in ChildNodes[1].ChildNodes)
                        {
                            if (i1 > 0)
                                cc.Append(", ");

                            sn2.AcceptVisitor(visitor);
                            i1++;
                        }
                    }

                    cc.Append(");" + Environment.NewLine);
                    return;
                }
            }

            else // Runtime Library Calls
            {
                var std_func = foundFBsymbolx64 as SymbolTable.SymbolStandardFunction;

                if (std_func != null)
                {
                    // A native name is written as it is, and the argument list below is then
                    // appended after it.
                    if (std_func.nativeName != null)
                    {
                        visitor.Append(std_func.nativeName, true);
                    }

                    else
                    {
                        if (std_func.funcGenCode != null)
                        {
                            AstNodeList im1 = null;
                            if ((ChildNodes.Count == 2) && (ChildNodes[1].Term.Name == "ParamAssignmentList"))
                            {
                                im1 = ChildNodes[1].ChildNodes;
                            }

                            visitor.Append(string.Empty, true);

                            // The delegate writes the call from the raw argument nodes, which are
                            // null when there are none. A false return is reported as a code
                            // generation error, and the semicolon is written in either case.
                            if (!std_func.funcGenCode(visitor, std_func, Location, im1))
                            {
                                visitor.ThrowCodeGenerationError(this, Visitor.CodeGeneration.enumCodeGenerationErrorNumbers.Func_GenCode,
                                    string.Format("Generation of code for function '{0}' failed.", std_func.Name));
                            }

                            visitor.Append(";" + Environment.NewLine);
                            return;
                        }
                    }
                }

                else if (foundFBsymbolx64 != null)
                {
                    visitor.Append(string.Empty, true);
                    visitor.AppendFunctionName(foundFBsymbolx64.symbolName);
                }

                else
                {
                    visitor.ThrowCodeGenerationError(this, Visitor.CodeGeneration.enumCodeGenerationErrorNumbers.Variable_NotDefined,
                        string.Format("Function '{0}' not defined.", functionNameNode.AsString));
                }


                if ((ChildNodes.Count == 2) && (ChildNodes[1].Term.Name == "ParamAssignmentList"))
                {
                    SymbolTable.SymbolProgOrgUnit pou = foundFBsymbolx64 as SymbolTable.SymbolProgOrgUnit;
                    if (pou != null)
                    {
                        // Argument count is compared with the unit's call parameters: for example,
                        // 3 arguments to a unit declaring 2 report too many, and 1 reports too
                        // few.
                        if (ChildNodes[1].ChildNodes.Count > pou.NumberOfFunctionCallParameters)
                        {
                            visitor.ThrowCodeGenerationError(this, Visitor.CodeGeneration.enumCodeGenerationErrorNumbers.Func_GenCode_TooManyParams,
                                string.Format("Number of function {0} parameters is too many.", pou.Name));
                        }

                        else if (ChildNodes[1].ChildNodes.Count < pou.NumberOfFunctionCallParameters)
                        {
                            visitor.ThrowCodeGenerationError(this, Visitor.CodeGeneration.enumCodeGenerationErrorNumbers.Func_GenCode_TooLittleParams,
                                string.Format("Number of function {0} parameters is too few.", pou.Name));
                        }
                    }

                    visitor.Append("(");

                    for (int i = 0; i < ChildNodes[1].ChildNodes.Count; i++)
                    {
                        if (i > 0)
                            visitor.Append(", ");

                        // For C#, an argument whose position matches an INPUT variable in the
                        // unit's symbol list gets ref; SymbolVariables is indexed by argument
                        // position.
                        if ((cs != null) && (pou != null))
                        {
                            if (pou.SymbolVariables[i].ioDeclType == "INPUT")
                            {
                                cs.Append("ref ");
                            }
                        }

                        ChildNodes[1].ChildNodes[i].AcceptVisitor(visitor);
                    }

                    visitor.Append(");" + Environment.NewLine);
                }
            }
        }
    }
}
