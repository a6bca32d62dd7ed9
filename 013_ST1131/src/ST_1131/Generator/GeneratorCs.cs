/*
 * Registers a Structured Text compiler's standard functions in a symbol table, writes C# text for
 * calls to them, and compiles the finished C# source into an in-memory assembly.
 * AddStandardFunctions adds type-conversion symbols, single-parameter system functions, and
 * functions that carry a code-writing delegate. Each delegate is given a CodeGeneration visitor
 * and the call's argument nodes. It checks the argument count, appends a C# call prefix, visits
 * each argument with the same visitor so its text lands in place, and ends with a shared resource
 * string. GetCodeGeneration supplies a C# visitor over a StringBuilder, and Compile turns such a
 * builder's text into an assembly, keeping the outcome for the CompilerResults property.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Irony.Interpreter.Ast;
using Irony.Parsing;

using ST_1131.Nodes;
using ST_1131.Visitor;

namespace ST_1131.Generator {
    /// <summary>
    /// C#-targeting generator: it supplies the standard-function table, the C# visitor and
    /// in-memory compilation on top of the base Generator, and keeps the result of the most recent
    /// Compile call.
    /// </summary>
    public class GeneratorCs : Generator {
        /// <summary>
        /// Holds the result of the latest Compile call; it is null until Compile runs and each
        /// later call replaces it.
        /// </summary>
        private CompilerResults compilerResults;

        /// <summary>
        /// The constructors are protected, so the class is only created through a derived type;
        /// each passes its arguments unchanged to the matching base constructor.
        /// </summary>
        protected GeneratorCs() : base() { }
        protected GeneratorCs(string root) : base(root) { }
        protected GeneratorCs(Type grammerType, string root) : base(grammerType, root) { }

        /// <summary>
        /// Writes a two-argument call whose C# function name is the symbol's own name. For a symbol
        /// named F with arguments a and b, it appends " (F(", the text of a, ", ", the text of b,
        /// then the shared trailing resource string. It returns true to report that it handled the
        /// call.
        /// </summary>
        internal bool AppendBinaryFunction(CodeGeneration codeGeneration, SymbolTable.SymbolStandardFunction symbolStandardFunction, SourceLocation sourceLocation, AstNodeList astNodeList) {
            // A null list or any count other than two stops generation with an exception naming
            // the current program organisation unit and the call's source location.
            if(astNodeList == null || astNodeList.Count != 2) {
                throw new Exception(string.Format("{0}: Expected two parameters to the system function call at {1}.", codeGeneration.CurrentProgOrgUnit.Name, sourceLocation));
            }

            codeGeneration.Append(@" (" + symbolStandardFunction.Name + @"(");
            // Arguments are visited in order through the same CodeGeneration, so their output is
            // placed between the separators appended here.
            astNodeList[0].AcceptVisitor(codeGeneration);
            codeGeneration.Append(@", ");
            astNodeList[1].AcceptVisitor(codeGeneration);
            codeGeneration.Append(ResourceStrings2.GetString(-340366565));
            return true;
        }

        /// <summary>
        /// Writes the C# text for every function registered with this delegate, choosing the branch
        /// by the symbol's name. Each branch checks the exact argument count, or a minimum count
        /// for CONCAT, and throws with the unit name and source location on a mismatch. It returns
        /// true once text is written and false when the name matches no branch.
        /// </summary>
        private bool GenerateStandardFunctionCall(CodeGeneration codeGeneration, SymbolTable.SymbolStandardFunction symbolStandardFunction, SourceLocation sourceLocation, AstNodeList astNodeList) {
            // ABS takes exactly one argument and maps to Math.Abs: " (Math.Abs(", then the
            // argument, then the trailing resource string.
            if(symbolStandardFunction.Name == "ABS") {
                if(astNodeList == null || astNodeList.Count != 1) {
                    throw new Exception(string.Format("{0}: Expected one parameter to the system function call at {1}.", codeGeneration.CurrentProgOrgUnit.Name, sourceLocation));
                }

                codeGeneration.Append(@" (Math.Abs(");
                astNodeList[0].AcceptVisitor(codeGeneration);
                codeGeneration.Append(ResourceStrings2.GetString(-340366565));
                return true;
            }

            // MAX, MIN and MUX all take two arguments and differ only in the call prefix, so they
            // share one count check and one argument layout.
            if(symbolStandardFunction.Name == "MAX" || symbolStandardFunction.Name == "MIN" || symbolStandardFunction.Name == "MUX") {
                if(astNodeList == null || astNodeList.Count != 2) {
                    throw new Exception(string.Format("{0}: Expected two parameters to the system function call at {1}.", codeGeneration.CurrentProgOrgUnit.Name, sourceLocation));
                }

                // Exactly one prefix is written, because the else-if chain covers the same three
                // names that let control into this branch. The MUX prefix starts with a space and
                // the Math prefixes do not.
                if(symbolStandardFunction.Name == "MAX")
                    codeGeneration.Append(@"(Math.Max(");
                else if(symbolStandardFunction.Name == "MIN")
                    codeGeneration.Append(@"(Math.Min(");
                else if(symbolStandardFunction.Name == "MUX")
                    codeGeneration.Append(@" (MUX(");

                astNodeList[0].AcceptVisitor(codeGeneration);
                codeGeneration.Append(@", ");
                astNodeList[1].AcceptVisitor(codeGeneration);
                codeGeneration.Append(ResourceStrings2.GetString(-340366565));
                return true;
            }

            // LIMIT, SEL and MUL_TIME each require exactly three arguments.
            if(symbolStandardFunction.Name == "LIMIT" || symbolStandardFunction.Name == "SEL" || symbolStandardFunction.Name == "MUL_TIME") {
                if(astNodeList == null || astNodeList.Count != 3) {
                    throw new Exception(string.Format("{0}: Expected three parameters to the system function call at {1}.", codeGeneration.CurrentProgOrgUnit.Name, sourceLocation));
                }

                // LIMIT has no single C# counterpart and is built from nested Math calls. For
                // LIMIT(a, b, c) the output is "(Math.Min(Math.Max(" a ", " b "), " c, then the
                // trailing resource string, so a and b go to Math.Max and its result and c go to
                // Math.Min.
                if(symbolStandardFunction.Name == "LIMIT")
                    codeGeneration.Append(@"(Math.Min(Math.Max(");
                if(symbolStandardFunction.Name == "SEL")
                    codeGeneration.Append(@"(SEL(");
                if(symbolStandardFunction.Name == "MUL_TIME")
                    codeGeneration.Append(@"(MUL_TIME(");

                astNodeList[0].AcceptVisitor(codeGeneration);
                codeGeneration.Append(@", ");
                astNodeList[1].AcceptVisitor(codeGeneration);
                // Only LIMIT closes its inner Math.Max call before the third argument. SEL and
                // MUL_TIME keep all three arguments in one call.
                codeGeneration.Append(symbolStandardFunction.Name == "LIMIT" ? @"), " : @", ");
                astNodeList[2].AcceptVisitor(codeGeneration);
                codeGeneration.Append(ResourceStrings2.GetString(-340366565));
                return true;
            }

            // CONCAT accepts any number of arguments from two upward. The argument count becomes
            // part of the emitted function name, so each count calls a different C# function.
            if(symbolStandardFunction.Name == "CONCAT") {
                if(astNodeList == null || astNodeList.Count < 2) {
                    throw new Exception(string.Format("{0}: Expected at least two parameters to the system function call at {1}.", codeGeneration.CurrentProgOrgUnit.Name, sourceLocation));
                }

                codeGeneration.Append(@"(CONCAT");
                // For three arguments a, b and c, the loop below produces "(CONCAT3( a,  b,  c",
                // then the trailing resource string. Each argument gets a leading space and every
                // argument after the first is also preceded by ", ".
                codeGeneration.Append(string.Format("{0}(", astNodeList.Count));
                for(int i=0; i<astNodeList.Count; i++) {
                    if(i > 0)
                        codeGeneration.Append(@", ");
                    codeGeneration.Append(@" ");
                    astNodeList[i].AcceptVisitor(codeGeneration);
                }
                codeGeneration.Append(ResourceStrings2.GetString(-340366565));
                return true;
            }

            // The name compared here comes from the same resource key used when the symbol is
            // registered in AddStandardFunctions. Both must stay in step, or calls to that
            // function fall through to return false.
            if(symbolStandardFunction.Name == ResourceStrings2.GetString(-340369373)) {
                // This function takes exactly four arguments. The first two are joined by a
                // separator taken from resources, and the last three by ", ".
                if(astNodeList == null || astNodeList.Count != 4) {
                    throw new Exception(string.Format("{0}: Expected four parameters to the system function call at {1}.", codeGeneration.CurrentProgOrgUnit.Name, sourceLocation));
                }

                codeGeneration.Append(ResourceStrings2.GetString(-340365311));
                astNodeList[0].AcceptVisitor(codeGeneration);
                codeGeneration.Append(ResourceStrings2.GetString(-340364842));
                astNodeList[1].AcceptVisitor(codeGeneration);
                codeGeneration.Append(@", ");
                astNodeList[2].AcceptVisitor(codeGeneration);
                codeGeneration.Append(@", ");
                astNodeList[3].AcceptVisitor(codeGeneration);
                codeGeneration.Append(ResourceStrings2.GetString(-340366565));
                return true;
            }

            // False tells the caller that no text was written for this name. Every name registered
            // with this delegate in AddStandardFunctions matches one of the branches above.
            return false;
        }

        /// <summary>
        /// Fills the symbol table with the standard functions for C# output. Symbols registered
        /// without a delegate get a description string instead, while the others carry
        /// AppendBinaryFunction or GenerateStandardFunctionCall to write their calls.
        /// </summary>
        protected override void AddStandardFunctions(SymbolTable symTbl) {
            // Twelve type names are read from resources. They are used both as parameter types and
            // as return types of the conversion functions.
            string[] theDataTypes = { ResourceStrings2.GetString(-340368372), ResourceStrings2.GetString(-340367877), ResourceStrings2.GetString(-340367898),
                                      ResourceStrings2.GetString(-340367918), ResourceStrings2.GetString(-340367906), ResourceStrings2.GetString(-340367931),
                                      ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340367938), ResourceStrings2.GetString(-340367963),
                                      ResourceStrings2.GetString(-340367983), ResourceStrings2.GetString(-340367972), ResourceStrings2.GetString(-340367992) };

            // Each ordered pair of different type names gets one conversion symbol, so twelve
            // distinct names yield 12 × 11 = 132 symbols. The name comes from a resource format
            // string filled with the parameter type and then the return type. The description
            // embeds the C# type that CodeGenerationCs.GetVarType2 gives for the return type.
            foreach (string returnType in theDataTypes) {
                foreach (string paramType in theDataTypes) {
                    // Pairs with the same name on both sides are skipped, so no symbol converts a
                    // type to itself.
                    if (returnType != paramType)
                        symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(string.Format(ResourceStrings2.GetString(-340368012), paramType, returnType),
                                                                                string.Format("Convert to <%1 Type=\"{0}\"/>", ST_1131.Visitor.CodeGenerationCs.GetVarType2(returnType)),
                                                                                returnType, 
                                                                                new SymbolTable.FunctionParamater(paramType, ResourceStrings2.GetString(-340368047))));
                }
            }

            // System functions
            symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367727), ResourceStrings2.GetString(-340365012), ResourceStrings2.GetString(-340367753), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367753), ResourceStrings2.GetString(-340368047))));
            // These single-parameter system functions are registered with a description string
            // instead of a code-writing delegate. All of them here share one type name for their
            // parameter and their return.
            symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367775), ResourceStrings2.GetString(-340365025), ResourceStrings2.GetString(-340367692), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367692), ResourceStrings2.GetString(-340368047))));
            symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367781), ResourceStrings2.GetString(-340365041), ResourceStrings2.GetString(-340367692), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367692), ResourceStrings2.GetString(-340368047))));
            symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367794), ResourceStrings2.GetString(-340364546), ResourceStrings2.GetString(-340367692), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367692), ResourceStrings2.GetString(-340368047))));
            symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367840), ResourceStrings2.GetString(-340364561), ResourceStrings2.GetString(-340367692), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367692), ResourceStrings2.GetString(-340368047))));
            symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367852), ResourceStrings2.GetString(-340364578), ResourceStrings2.GetString(-340367692), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367692), ResourceStrings2.GetString(-340368047))));
            symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367864), ResourceStrings2.GetString(-340364599), ResourceStrings2.GetString(-340367692), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367692), ResourceStrings2.GetString(-340368047))));
            symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367364), ResourceStrings2.GetString(-340364616), ResourceStrings2.GetString(-340367692), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367692), ResourceStrings2.GetString(-340368047))));
            symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367408), ResourceStrings2.GetString(-340364629), ResourceStrings2.GetString(-340367692), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367692), ResourceStrings2.GetString(-340368047))));
            symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367414), ResourceStrings2.GetString(-340364645), ResourceStrings2.GetString(-340367692), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367692), ResourceStrings2.GetString(-340368047))));
            symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367428), ResourceStrings2.GetString(-340364661), ResourceStrings2.GetString(-340367692), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367692), ResourceStrings2.GetString(-340368047))));

            // These four functions are all written by AppendBinaryFunction, so each call becomes a
            // C# call under the symbol's own name. They share one return type and the same two
            // parameter declarations.
            symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367489), new SymbolTable.delegateFunctionGenerateCode(AppendBinaryFunction), ResourceStrings2.GetString(-340367515), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367515), ResourceStrings2.GetString(-340367529)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367705), ResourceStrings2.GetString(-340367524))));
            symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367548), new SymbolTable.delegateFunctionGenerateCode(AppendBinaryFunction), ResourceStrings2.GetString(-340367515), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367515), ResourceStrings2.GetString(-340367529)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367705), ResourceStrings2.GetString(-340367524))));
            symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367566), new SymbolTable.delegateFunctionGenerateCode(AppendBinaryFunction), ResourceStrings2.GetString(-340367515), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367515), ResourceStrings2.GetString(-340367529)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367705), ResourceStrings2.GetString(-340367524))));
            symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367560), new SymbolTable.delegateFunctionGenerateCode(AppendBinaryFunction), ResourceStrings2.GetString(-340367515), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367515), ResourceStrings2.GetString(-340367529)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367705), ResourceStrings2.GetString(-340367524))));

            // From here on, every symbol is written by GenerateStandardFunctionCall. Each name
            // registered below must match a branch there, or the delegate returns false for it.
            symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction("ABS", new SymbolTable.delegateFunctionGenerateCode(GenerateStandardFunctionCall), ResourceStrings2.GetString(-340367705), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369254), ResourceStrings2.GetString(-340367529))));
            symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction("MAX", new SymbolTable.delegateFunctionGenerateCode(GenerateStandardFunctionCall), ResourceStrings2.GetString(-340369254), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369254), ResourceStrings2.GetString(-340367529)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367705), ResourceStrings2.GetString(-340369290))));
            symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction("MIN", new SymbolTable.delegateFunctionGenerateCode(GenerateStandardFunctionCall), ResourceStrings2.GetString(-340369254), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369254), ResourceStrings2.GetString(-340367529)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367705), ResourceStrings2.GetString(-340369290))));

            symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction("LIMIT", new SymbolTable.delegateFunctionGenerateCode(GenerateStandardFunctionCall), ResourceStrings2.GetString(-340369254), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369254), ResourceStrings2.GetString(-340367529)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367705), ResourceStrings2.GetString(-340369290)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367705), ResourceStrings2.GetString(-340369328))));

            // CONCAT is declared with two parameters, while GenerateStandardFunctionCall accepts
            // two or more arguments for it and encodes the count in the emitted name.
            symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction("CONCAT", new SymbolTable.delegateFunctionGenerateCode(GenerateStandardFunctionCall), ResourceStrings2.GetString(-340369254), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369254), ResourceStrings2.GetString(-340367529)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369254), ResourceStrings2.GetString(-340367529))));

            symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction("SEL", new SymbolTable.delegateFunctionGenerateCode(GenerateStandardFunctionCall), ResourceStrings2.GetString(-340369254), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369254), ResourceStrings2.GetString(-340367477)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369254), ResourceStrings2.GetString(-340367503)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367705), ResourceStrings2.GetString(-340369328))));
            symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction("MUL_TIME", new SymbolTable.delegateFunctionGenerateCode(GenerateStandardFunctionCall), ResourceStrings2.GetString(-340369254), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369254), ResourceStrings2.GetString(-340367529)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367705), ResourceStrings2.GetString(-340369290)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367705), ResourceStrings2.GetString(-340369328))));
            // This name comes from the same resource key that GenerateStandardFunctionCall checks
            // for its four-argument branch. The four parameter declarations here match the four
            // arguments that branch requires.
            symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340369373), new SymbolTable.delegateFunctionGenerateCode(GenerateStandardFunctionCall), ResourceStrings2.GetString(-340369254), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369254), ResourceStrings2.GetString(-340367477)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369254), ResourceStrings2.GetString(-340367503)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367705), ResourceStrings2.GetString(-340369290)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367705), ResourceStrings2.GetString(-340369328))));
            symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction("MUX", new SymbolTable.delegateFunctionGenerateCode(GenerateStandardFunctionCall), ResourceStrings2.GetString(-340367705), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369254), ResourceStrings2.GetString(-340367477)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369254), ResourceStrings2.GetString(-340367503))));
        }

        /// <summary>
        /// Adds no function blocks for this target; the override leaves the table unchanged.
        /// </summary>
        protected override void AddStandardFunctionBlocks(SymbolTable symTbl) {
            // System Function Blocks
        }

        /// <summary>
        /// Passes the caller's StringBuilder to a new CodeGenerationCs. The text the visitor writes
        /// is what a later Compile call receives.
        /// </summary>
        internal override CodeGeneration GetCodeGeneration(StringBuilder sb) {
            return new CodeGenerationCs(sb);
        }

        /// <summary>
        /// Compiles the builder's full text with the C# CodeDom provider into a library held in
        /// memory, with no executable and no extra referenced assemblies.
        /// </summary>
        public override bool Compile(StringBuilder sb) {
            CodeDomProvider provider = new Microsoft.CSharp.CSharpCodeProvider();
            CompilerParameters Parameters = new CompilerParameters();

            Parameters.GenerateExecutable = false;
            Parameters.GenerateInMemory = true;

            // CompilerResults.Errors holds warnings as well as errors. A warning alone therefore
            // makes this return false, and the stored results keep the details for the
            // CompilerResults property.
            compilerResults = provider.CompileAssemblyFromSource(Parameters, sb.ToString());
            return compilerResults.Errors.Count == 0;
        }
        /// <summary>
        /// Same in-memory library compilation as the overload above, but it can add referenced
        /// assemblies so the generated code can use types from them.
        /// </summary>
        public override bool Compile(StringBuilder sb, params string[] refAsms) {
            CodeDomProvider provider = new Microsoft.CSharp.CSharpCodeProvider();
            CompilerParameters Parameters = new CompilerParameters();

            Parameters.GenerateExecutable = false;
            Parameters.GenerateInMemory = true;

            // A null or empty array adds nothing, which makes this call behave like the overload
            // without references.
            if (refAsms != null && refAsms.Count() > 0)
                Parameters.ReferencedAssemblies.AddRange(refAsms);

            compilerResults = provider.CompileAssemblyFromSource(Parameters, sb.ToString());
            return compilerResults.Errors.Count == 0;
        }

        /// <summary>
        /// Exposes the results of the most recent Compile call, including any diagnostics and, when
        /// compilation succeeds, the in-memory assembly; it is null before the first call.
        /// </summary>
        public CompilerResults CompilerResults {
            get { return compilerResults; }
        }
    }
}
