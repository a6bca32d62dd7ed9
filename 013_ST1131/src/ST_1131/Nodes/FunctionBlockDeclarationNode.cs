/*
 * Builds the syntax-tree node for a Structured Text FUNCTION_BLOCK declaration and turns it into C
 * prototypes and definitions or into C# source. Init reads the name, the I/O declaration sections
 * and the statement list from the parse tree. It also picks out a return variable, notes whether
 * any I/O variable is an array or string, and registers the block's symbols with the generator's
 * symbol table. AcceptVisitor dispatches on the generator pass. The prototype pass must run before
 * the code pass, because it sets hasDynMemJump, and the code pass reads that flag to choose
 * between one C function and a split pair of functions.
 */
using System;
using System.Linq;
using System.Text;
using Irony.Ast;
using Irony.Interpreter.Ast;
using Irony.Parsing;
using ST_1131.Visitor;
using ST_1131.Generator;

namespace ST_1131.Nodes
{
    /// <summary>
    /// Node for one FUNCTION_BLOCK … END_FUNCTION_BLOCK declaration; Init fills its fields and both
    /// generator passes read them.
    /// </summary>
    public class FunctionBlockDeclarationNode : ST_1131AstNode
    {
        /// <summary>
        /// Identifier child added from the NAME part of the grammar; Name and FunctionName read its
        /// text, and FunctionName yields null while it is unset.
        /// </summary>
        AstNode functionNameNode;
        /// <summary>
        /// Name of the first variable whose varType is FUNCTION_BLOCK, taken from an INPUT section,
        /// or null if there is none. When set, generated signatures take a float value parameter
        /// and bodies end by assigning this variable to value.
        /// </summary>
        internal string returnVarName;
        /// <summary>
        /// Set only by AcceptVisitorPrototypes: true when the current program unit has any INPUT
        /// symbol other than returnVarName. It keeps its default false until that pass has run on
        /// this node.
        /// </summary>
        bool hasDynMemJump;
        /// <summary>
        /// True when any INPUT, OUTPUT or IN_OUT variable has an array or string type; VAR sections
        /// are not examined. When true, the split two-function C output is never produced.
        /// </summary>
        bool hasIOVarArrayVariables;
        IoVarDeclarationsListNode ioVarDeclarationsList;
        StatementListNode statements;

        //Public Constructors
        public FunctionBlockDeclarationNode() { }

        //Public Properties
        override internal string Name { get { return this.FunctionName; } }
        public IoVarDeclarationsListNode IoVarDecls { get { return ioVarDeclarationsList; } }
        public string FunctionName { get { return functionNameNode == null ? null : functionNameNode.AsString; } }

        //Public Methods
        //"FUNCTION_BLOCK" ~ NAME ~ Iovardecl.Rep ~ Stmtlist.Opt ~ "END_FUNCTION_BLOCK"
        //      1              2             3              4          5
        public override void Init(AstContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);
            // Both values are cleared first because the loops below only ever set them and never
            // clear them.
            returnVarName = null;
            hasIOVarArrayVariables = false;

            // ChildNodes[1] is the NAME term of the grammar above; its first child carries the
            // identifier token.
            functionNameNode = AddChild("String_Identifier", treeNode.ChildNodes[1].FirstChild);
            // Only the first child whose term is IOVarDecl.Rep is used for the declaration list.
            var repeatChildNode = treeNode.ChildNodes.Where((a) => a.Term.Name == "IOVarDecl.Rep");
            var repeatNode = repeatChildNode.First();
            if (repeatNode != null)
            {
                ioVarDeclarationsList = AddChild(string.Empty, repeatNode) as IoVarDeclarationsListNode;

                // The foreach casts every child to IoVarDeclarationsNode, so the list must hold
                // only such nodes or the loop throws InvalidCastException.
                foreach (IoVarDeclarationsNode varDeclaration in ioVarDeclarationsList.ChildNodes)
                {
                    // Return-variable search: for each INPUT section, and only while none has been
                    // found yet, just the section's first child is examined, since every path of
                    // the inner loop breaks after one pass. Example: INPUT sections [a : INT] then
                    // [fb : FUNCTION_BLOCK] take fb from the second section, because the first
                    // section's check fails and leaves the name null.
                    if (varDeclaration.ioVarDeclType == "INPUT" && returnVarName == null)
                    {
                        foreach (var varNode in varDeclaration.ChildNodes)
                        {
                            VariableDeclarationNode varDec = varNode as VariableDeclarationNode;

                            if (varDec == null)
                                break;
                            
                            if (varDec.varType != "FUNCTION_BLOCK")
                                break;
                            
                            // The first child of the variable declaration holds the variable name.
                            returnVarName = varDec.ChildNodes[0].AsString;
                            break;
                        }
                    }

                    // Array or string detection covers all three parameter-passing sections and
                    // every variable declaration in each of them.
                    if ((varDeclaration.ioVarDeclType == "INPUT") || (varDeclaration.ioVarDeclType == "OUTPUT") || 
                        (varDeclaration.ioVarDeclType == "IN_OUT"))
                    {
                        foreach (var varNode in varDeclaration.ChildNodes)
                        {
                            VariableDeclarationNode varDec = varNode as VariableDeclarationNode;

                            if (varDec != null)
                            {
                                if ((varDec.arrayType != null) || (varDec.stringType != null))
                                {
                                    hasIOVarArrayVariables = true;
                                }
                            }
                        
                        }
                    }
                }

            }


            // FirstOrDefault leaves statements null when the optional statement list is absent.
            var repeatChildNode1 = treeNode.ChildNodes.Where((a) => a.Term.Name == "StmtList.Opt");
            var repeatNode1 = repeatChildNode1.FirstOrDefault();
            if (repeatNode1 != null)
            {
                statements = (StatementListNode)AddChild(string.Empty, repeatNode1);
            }

            // Display text for this node in the syntax tree, e.g. "Function Block <Ramp>".
            AsString = "Function Block <" + functionNameNode.AsString + ">";
            string errorMsg;
            // Symbols are registered only when a generator and its symbol table exist. A rejected
            // registration is added as an error message on the context at this node's location, so
            // parsing goes on rather than throwing.
            if ((Generator.Generator.generator != null) && (Generator.Generator.generator.symbolTable != null))
            {
                if (!Generator.Generator.generator.symbolTable.TryAddFunctionBlockSymbols(out errorMsg, this, ioVarDeclarationsList))
                    context.AddMessage(Irony.ErrorLevel.Error, Location, errorMsg, new object[0]);

            }
        }

        /// <summary>
        /// Writes nothing in passes other than the two named ones.
        /// </summary>
        internal override void AcceptVisitor(CodeGeneration visitor)
        {
            if (Generator.Generator.generator.Pass == enumGeneratorPass.GeneratePrototypes)
                AcceptVisitorPrototypes(visitor);
            else if (Generator.Generator.generator.Pass == enumGeneratorPass.GenerateCode)
                AcceptVisitorCode(visitor);
        }

        /// <summary>
        /// Writes the C prototype; any other visitor returns at once. The parameters are, in order,
        /// the VAR and INPUT variables, the rtc_data pointer, then float value or void, then
        /// whatever AppendFunctionParamStart writes, and last the OUTPUT and IN_OUT variables.
        /// </summary>
        private void AcceptVisitorPrototypes(CodeGeneration visitor)
        {
            var cs = visitor as CodeGenerationC;

            if (cs == null)
                return;

            cs.AppendLine("void " + functionNameNode.AsString);
            cs.AppendLine("(");
            cs.AddTab();

            // Recomputed on every prototype pass from the symbols of the visitor's current program
            // unit, so the flag reflects whichever unit the visitor holds at this point.
            hasDynMemJump = false;

            if ((ioVarDeclarationsList != null) && (ioVarDeclarationsList.ChildNodes != null))
            {
                foreach (IoVarDeclarationsNode node in ioVarDeclarationsList.ChildNodes)
                {
                    if (node.ioVarDeclType == "VAR" || node.ioVarDeclType == "INPUT")
                        node.GenerateVariables(cs, this, false);
                }
            }

            foreach (SymbolTable.SymbolVariable entry in visitor.CurrentProgOrgUnit.SymbolVariables)
            {
                if (entry.ioDeclType == "INPUT" && entry.symbolName != returnVarName)
                {
                    hasDynMemJump = true;
                }
            }
            
            // Example: a block named Ramp gets the parameter line "const Ramp_RTC_DATA* const
            // rtc_data,".
            cs.Append(string.Format("const {0}_RTC_DATA* const rtc_data,", functionNameNode.AsString) + Environment.NewLine, true);
            
            if (returnVarName != null)
                cs.Append("float value", true);
            else
                cs.Append("void", true);

            visitor.AppendFunctionParamStart("I_RTC_Current_Column");

            if (ioVarDeclarationsList != null && ioVarDeclarationsList.ChildNodes != null)
            {
                foreach (IoVarDeclarationsNode node in ioVarDeclarationsList.ChildNodes)
                {
                    if (node.ioVarDeclType == "OUTPUT" || node.ioVarDeclType == "IN_OUT")
                        node.GenerateVariables(cs, this, true);
                }
            }

            cs.Append(");" + Environment.NewLine);

            // A second, float-returning prototype is added only when there is a return variable,
            // at least one other INPUT symbol, and no array or string I/O variable. In that
            // prototype every pointer parameter gets a default value.
            if (hasDynMemJump && returnVarName != null && !hasIOVarArrayVariables)
            {
                cs.Append("float ", true);
                visitor.AppendFunctionParamStart("const");

                string face = string.Empty;

                foreach (SymbolTable.SymbolVariable entry in visitor.CurrentProgOrgUnit.SymbolVariables)
                {
                    // IN_OUT entries are left out here and in the matching list in
                    // AcceptVisitorCode. The forwarding call in AcceptVisitorCode leaves out
                    // IN_OUT too, so the three lists must be kept in step.
                    if ((entry.ioDeclType == "OUTPUT") || (entry.ioDeclType == "INPUT" && entry.symbolName != returnVarName))
                    {
                        if (face.Length != 0)
                            face += ", ";
                        // Example: an INPUT symbol x whose type resolves to T gives "*V_TENGL_OLD
                        // = x_DYNV_voidArray"; an OUTPUT symbol uses ENGL instead of ENGL_OLD.
                        // Fragments are joined with ", ".
                        face += String.Format("*V_{0}{1} = {2}_DYNV_voidArray",
                                              visitor.ResolveTypeName(entry.typeName, false),
                                              (entry.ioDeclType == "INPUT" ? "ENGL_OLD" : "ENGL"),
                                              entry.symbolName);
                    }
                }

                cs.Append(face);
                cs.Append(");" + Environment.NewLine);
            }

            // Balances the AddTab after the opening parenthesis.
            cs.RemoveTab();
        }

        /// <summary>
        /// Writes the definition. For C, the first function takes the VAR and INPUT variables, then
        /// float value or void, an ENGL_BLOCK pointer, and the OUTPUT and IN_OUT variables. For C#,
        /// it writes a header with port registrations and then a body.
        /// </summary>
        private void AcceptVisitorCode(CodeGeneration visitor)
        {
            var cs = visitor as CodeGenerationCs; // For C#
            var ic = visitor as CodeGenerationC; // For C

            if (ic != null)
            {
                ic.Append(string.Format("void " + functionNameNode.AsString + "{0}", "("), true);

                if ((ioVarDeclarationsList != null) && (ioVarDeclarationsList.ChildNodes != null))
                {
                    ic.AddTab();
                    // WriteVariables writes into a buffer, so the separating newline is added only
                    // when some variable text was produced.
                    StringBuilder sb = new StringBuilder();

                    foreach (IoVarDeclarationsNode node in ioVarDeclarationsList.ChildNodes)
                    {
                        if (node.ioVarDeclType == "VAR" || node.ioVarDeclType == "INPUT")
                        {
                            node.WriteVariables(ic, this, sb);
                        }
                    }

                    ic.RemoveTab();

                    if (sb.Length > 0)
                    {
                        ic.Append(string.Format("{0}", Environment.NewLine));
                        ic.Append(sb.ToString());
                    }

                    ic.Append(string.Format("{0}{0}", ")"));
                    ic.Append(String.Format("{0}", Environment.NewLine));
                }
                else
                {
                    ic.Append(string.Format("{0}{0}", ")"));
                    ic.Append(String.Format("{0}", Environment.NewLine));
                }
                
                if (returnVarName != null)
                    ic.Append("float value", true);
                else
                    ic.Append("void", true);

                visitor.AppendFunctionParamStart(string.Format("ENGL_BLOCK_{0} * engl_block",
                    functionNameNode.AsString));

                if ((ioVarDeclarationsList != null) && (ioVarDeclarationsList.ChildNodes != null))
                {
                    foreach (IoVarDeclarationsNode node in ioVarDeclarationsList.ChildNodes)
                    {
                        if ((node.ioVarDeclType == "OUTPUT") || (node.ioVarDeclType == "IN_OUT"))
                        {
                            node.GenerateVariables(ic, this, true);
                        }
                    }
                }

                ic.Append(string.Format("{0}){0}", Environment.NewLine));
                ic.AppendLine("{");
                ic.AddTab();

                // Split form: the first body only declares rtc_data and lists the OUTPUT and
                // non-return INPUT symbol names. The statements go into a second function written
                // after this body's closing brace.
                if (hasDynMemJump && returnVarName != null && !hasIOVarArrayVariables)
                {
                    ic.Append("RTC_DATA * rtc_data;", true);

                    bool isFirst = true;

                    // Names come from the same symbols, with the same filter and order, as the
                    // default-valued parameters of the second function below.
                    foreach (SymbolTable.SymbolVariable entry in visitor.CurrentProgOrgUnit.SymbolVariables)
                    {
                        if ((entry.ioDeclType == "OUTPUT") ||
                            (entry.ioDeclType == "INPUT" && entry.symbolName != returnVarName))
                        {
                            if (!isFirst)
                                ic.Append(", ");
                            ic.Append(entry.Name);
                            isFirst = false;
                        }
                    }

                    ic.Append(");" + Environment.NewLine);
                }
                else
                {
                    // Single-function form: OUTPUT and IN_OUT variables are generated as locals,
                    // each statement then writes itself, and the return variable, if any, is
                    // finally copied into value.
                    if ((ioVarDeclarationsList != null) && (ioVarDeclarationsList.ChildNodes != null))
                    {
                        foreach (IoVarDeclarationsNode node in ioVarDeclarationsList.ChildNodes)
                        {
                            if (node.ioVarDeclType == "OUTPUT" || node.ioVarDeclType == "IN_OUT")
                                node.GenerateVariables(ic, this, false);
                        }
                    }

                    foreach (ST_1131AstNode node in statements.ChildNodes)
                    {
                        node.AcceptVisitor(ic);
                    }

                    if (returnVarName != null)
                        ic.Append("value = " + returnVarName + ";" + Environment.NewLine, true);
                }

                ic.RemoveTab();
                ic.AppendLine("}");

                // Second function of the split form. It has the same parameter pattern as the
                // second prototype and holds the actual statement body.
                if (hasDynMemJump && returnVarName != null && !hasIOVarArrayVariables)
                {
                    ic.Append("float value", true);
                    visitor.AppendFunctionParamStart(string.Format("ENGL_BLOCK_{0} * engl_block",
                        functionNameNode.AsString));

                    string face = string.Empty;

                    foreach (SymbolTable.SymbolVariable entry in visitor.CurrentProgOrgUnit.SymbolVariables)
                    {
                        if ((entry.ioDeclType == "OUTPUT") || (entry.ioDeclType == "INPUT" && entry.symbolName != returnVarName))
                        {
                            if (face.Length != 0)
                                face += ", ";
                            face += String.Format("*V_{0}{1} = {2}_DYNV_voidArray",
                                                  visitor.ResolveTypeName(entry.typeName, false),
                                                  (entry.ioDeclType == "INPUT" ? "ENGL_OLD" : "ENGL"),
                                                  entry.symbolName);
                        }
                    }

                    ic.Append(face);
                    ic.Append(string.Format("{0}){0}", Environment.NewLine));
                    ic.AppendLine("{");
                    ic.AddTab();

                    if ((ioVarDeclarationsList != null) && (ioVarDeclarationsList.ChildNodes != null))
                    {
                        foreach (IoVarDeclarationsNode node in ioVarDeclarationsList.ChildNodes)
                        {
                            if (node.ioVarDeclType == "OUTPUT" || node.ioVarDeclType == "IN_OUT")
                                node.GenerateVariables(ic, this, false);
                        }
                    }

                    foreach (ST_1131AstNode node in statements.ChildNodes)
                    {
                        node.AcceptVisitor(ic);
                    }

                    if (returnVarName != null)
                        ic.Append("value = " + returnVarName + ";" + Environment.NewLine, true);

                    ic.RemoveTab();
                    ic.AppendLine("}");
                    // Returns early so that nothing is written after the second function.
                    return;
                }
            }

            else if (cs != null)
            {
                // C# output: the method header is followed by chained AddOutputPort calls for
                // edge-triggered outputs.
                cs.AppendLine("void " + functionNameNode.AsString);
                cs.AppendLine("(");
                cs.AddTab();

                if ((ioVarDeclarationsList != null) && (ioVarDeclarationsList.ChildNodes != null))
                {
                    foreach (IoVarDeclarationsNode node in ioVarDeclarationsList.ChildNodes)
                    {
                        if (node.ioVarDeclType == "VAR" || node.ioVarDeclType == "INPUT")
                        {
                            node.GenerateVariables(cs, this, false);
                        }
                        else if (node.ioVarDeclType == "OUTPUT")
                        {
                            // Only nodes whose exact runtime type is VariableDeclarationNode are
                            // taken; subclasses are not matched by this comparison.
                            var variableStatements = node.ChildNodes.Where((e) => e.GetType() == typeof(VariableDeclarationNode));

                            foreach (VariableDeclarationNode variable in variableStatements)
                            {
                                string portMode;

                                // RISING and FALLING map to pulse port modes; any other edge type
                                // adds no port for that declaration.
                                if (variable.edgeType == "RISING")
                                    portMode = "Irony.Interpreter.ScriptPortMode.OutputPulseOnRise";
                                else if (variable.edgeType == "FALLING")
                                    portMode = "Irony.Interpreter.ScriptPortMode.OutputPulseOnFall";
                                else
                                    continue;

                                foreach (var name in variable.varNames.Keys)
                                {
                                    // {1} receives the name and {0} the mode, e.g.
                                    // .AddOutputPort("q",
                                    // Irony.Interpreter.ScriptPortMode.OutputPulseOnRise), one
                                    // line for each declared name.
                                    cs.AppendLine(".AddOutputPort(\"{1}\", {0})", portMode,
                                        name);
                                }
                            }
                        }
                    }
                }
              
                cs.Append(".", true);

                visitor.AppendFunctionParamStart("I_RTC_Current_Column");
                
                if ((ioVarDeclarationsList != null) && (ioVarDeclarationsList.ChildNodes != null))
                {
                    // The counter counts sections, not variables, so ", " goes only between the
                    // output of consecutive OUTPUT or IN_OUT sections.
                    int i = 0;
                    foreach (IoVarDeclarationsNode node in ioVarDeclarationsList.ChildNodes)
                    {
                        if ((node.ioVarDeclType == "OUTPUT") || (node.ioVarDeclType == "IN_OUT"))
                        {
                            if (i > 0)
                                cs.Append(", ");

                            node.GenerateVariables(cs, this, true);

                            i++;
                        }
                    }
                }
                cs.Append(")" + Environment.NewLine);

                cs.AppendLine("{");
                cs.AddTab();

                // Inside the body only IN_OUT sections are generated again, under the same
                // separator rule.
                if ((ioVarDeclarationsList != null) && (ioVarDeclarationsList.ChildNodes != null))
                {
                    int i = 0;
                    foreach (IoVarDeclarationsNode node in ioVarDeclarationsList.ChildNodes)
                    {
                        if (node.ioVarDeclType == "IN_OUT")
                        {
                            if (i > 0)
                                cs.Append(", ");

                            node.GenerateVariables(cs, this, true);
                            i++;
                        }
                    }
                }

                // Each statement node writes its own C# code into the body.
                foreach (ST_1131AstNode node in statements.ChildNodes)
                {
                    node.AcceptVisitor(cs);
                }

                cs.RemoveTab();
                cs.AppendLine("}");
                cs.RemoveTab();
                cs.AppendLine("}");
            }

            return;
        }
    }
}
