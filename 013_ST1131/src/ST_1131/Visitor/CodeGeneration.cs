using System;
using System.Text;
using ST_1131.Nodes;
using Irony.Ast;
using static ST_1131.SymbolTable;
using Irony.Interpreter.Ast;
using Irony.Parsing;

namespace ST_1131.Visitor
{
    /// <summary>
    /// General purpose code generator for AST (uses IAstVisitor pattern) for items useful in all code generation.
    /// Code Generation classes should derive from this.
    /// Code Generation classes will add data access functionality implemented specifically for their languages.
    /// </summary>
    public abstract class CodeGeneration : IAstVisitor
    {
        /// <summary>
        /// Thousands group the errors: 1000s for variables, 2000s for function generation, 3000s
        /// for function blocks.
        /// </summary>
        public enum enumCodeGenerationErrorNumbers : int
        {
            Variable = 1000,
            Variable_NotDefined = 1001,
            Func_GenCode = 2000,
            Func_GenCode_TooManyParams = 2001,
            Func_GenCode_TooLittleParams = 2002,
            FuncBlk_GenCode = 3000
        }

        private StringBuilder sb;
        private int numTabs;

        // keep track of parameters on function call
        private int currentParam;

        private ST_1131AstNode node;
        private SymbolProgOrgUnit currentProgOrgUnit;

        public abstract void AppendFunctionName(string functionName);

        private DiagnosticList errors = null;

        internal abstract string ResolveTypeName(string type, bool long_fn);

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sb">StringBuilder to output results to</param>
        internal CodeGeneration(StringBuilder sb)
        {
            this.sb = sb;
            numTabs = 0;
        }
        /// <summary>
        /// Callbacks from AstNode when it starts processing.
        /// </summary>
        public void BeginVisit(IVisitableNode node)
        {
        }
        /// <summary>
        /// Callbacks from AstNode when it is finished processing.
        /// </summary>
        public void EndVisit(IVisitableNode node)
        {
        }

        /// <summary>
        /// Sends one node's output into newSB and then restores the previous builder; an exception
        /// from the visit leaves sb pointing at newSB.
        /// </summary>
        internal void VisitWithOutput(ST_1131AstNode actionNode, StringBuilder newSB)
        {
            StringBuilder oldSb = sb;
            sb = newSB;
            actionNode.AcceptVisitor(this);
            sb = oldSb;
        }


        /// <summary>
        /// Appends line with indenting
        /// </summary>
        /// <param name="format">format argument to string.Format()</param>
        /// <param name="args">Args argument to string.Format()</param>
        public void AppendLine(string format, params object[] args)
        {
            AppendLine(String.Format(format, args));
        }
        /// <summary>
        /// Appends line with indenting
        /// </summary>
        /// <param name="txt"></param>
        public void AppendLine(string txt)
        {
            // Each indent level is three spaces, not a tab character.
            for (int i = 0; i < numTabs; i++)
            {
                sb.Append("   ");
            }
            sb.AppendLine(txt);
        }
        /// <summary>
        /// Append text to end of the current string
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="appendTab">Should we append tabs?</param>
        public void Append(string txt, bool appendTab)
        {
            if (appendTab)
            {
                for (int i = 0; i < numTabs; i++)
                {
                    sb.Append("   ");
                }
            }
            sb.Append(txt);
        }
        /// <summary>
        /// Writes into the given builder, but the indent still comes from this generator's numTabs.
        /// </summary>
        public void Append(StringBuilder sb, string txt, bool appendTab)
        {
            if (appendTab)
            {
                for (int i = 0; i < numTabs; i++)
                {
                    sb.Append("   ");
                }
            }
            sb.Append(txt);
        }
        /// <summary>
        /// Append text to end of string (calls Append(txt,false))
        /// </summary>
        /// <param name="txt"></param>
        public void Append(string txt)
        {
            Append(txt, false);
        }

        /// <summary>
        /// Used at start of function call to reset function parameter counter
        /// </summary>
        public void AppendFunctionParamStart(string txt)
        {
            currentParam = 0;
            Append(txt, false);
        }

        /// <summary>
        /// Used at end of function call (just resets currentParam counter)
        /// </summary>
        public void AppendFunctionParamEnd(string txt)
        {
            currentParam = 0;
            Append(txt, false);
        }

        /// <summary>
        /// Adds a function parameter to sb stringbuilder, separated by a comma from any previous parameter.
        /// </summary>
        /// <param name="type">Type string written before the name, or null for none.</param>
        /// <param name="name">Name of parameter</param>
        public void AppendFunctionParam(string type, string name)
        {
            // create new string for function definition
            if (currentParam > 0)
                Append(", ", false);
            if (type!=null)
                Append(type + " ", false);
            Append(name, false);
            currentParam++;
        }

        /// <summary>
        /// Adds desired number of tab characters to beginning of each line
        /// </summary>
        public void AddTab()
        {
            numTabs++;
        }

        /// <summary>
        /// removes desired number of tab characters to beginning of each line
        /// </summary>
        public void RemoveTab()
        {
            // The level is clamped at zero, so extra RemoveTab calls do not make indenting
            // negative.
            numTabs--;
            if (numTabs < 0) numTabs = 0;
        }

        public SymbolProgOrgUnit CurrentProgOrgUnit
        {
            get { return currentProgOrgUnit; }
            set { currentProgOrgUnit = value; }
        }

        internal DiagnosticList GetErrors() { return errors; }

        public void AddErrorMessage(AstNode node, enumCodeGenerationErrorNumbers errNum, string format, params object[] args)
        {
            string outputMsg;
            // With null args the format is used as written, so braces in it are not treated as
            // placeholders.
            if (args == null) outputMsg = format;
            else outputMsg = String.Format(format, args);
            // The list is created on the first error; GenerateCodeSub treats a null list as
            // success.
            if (errors == null)
                errors = new DiagnosticList();

            // The source name comes from the root node under generation, while the location comes
            // from the node passed in.
            errors.Add(new CompileDiagnostic(this.node.Name, (int)errNum, node.Location, outputMsg));
        }

        /// <summary>
        /// Clears earlier errors, selects the symbol unit for the root's exact type (subclasses do
        /// not match), visits it, and then restores the previous unit so that nested generation
        /// does not lose it.
        /// </summary>
        bool GenerateCodeSub(ST_1131AstNode root)
        {
            this.errors = null;
            node = root;

            //store program org unit, so that if we re-start code generation, we know things relating
            // to parameter passing etc
            SymbolProgOrgUnit pouStored = CurrentProgOrgUnit;

            // A root of any other type is visited with no current unit.
            CurrentProgOrgUnit = null;
            // look up symbol so things know as to type of function for parameter passing context
            if (node.GetType() == typeof(FunctionDeclarationNode))
                CurrentProgOrgUnit = Generator.Generator.generator.symbolTable.FindFunctionUnit((FunctionDeclarationNode)node);
            else if (node.GetType() == typeof(FunctionBlockDeclarationNode))
                CurrentProgOrgUnit = Generator.Generator.generator.symbolTable.FindFunctionBlockUnit((FunctionBlockDeclarationNode)node);
            else if (node.GetType()==typeof(ProgramDeclarationNode))
                CurrentProgOrgUnit = Generator.Generator.generator.symbolTable.FindProgramUnit((ProgramDeclarationNode)node);

            node.AcceptVisitor(this);
            CurrentProgOrgUnit = pouStored;

            return (errors==null);
        }
        /// <summary>
        /// Generates code prototypes to sb
        /// </summary>
        /// <param name="root">AST node containing non-null childNodes[enumST_1131TreeIndex.GlobalVarAsg].AstNode, childNodes[enumST_1131TreeIndex.ProgramStatements].AstNode and childNodes[enumST_1131TreeIndex.FunctionAsgList].AstNode </param>
        /// <returns>true if no errors occurred, false otherwise (see GetErrors())</returns>
        public bool GeneratePrototypes(ST_1131AstNode root)
        {
            return GenerateCodeSub(root);
        }

        /// <summary>
        /// Generate code for AST tree in given node object
        /// </summary>
        /// <param name="root">AST node containing non-null childNodes[enumST_1131TreeIndex.GlobalVarAsg].AstNode, childNodes[enumST_1131TreeIndex.ProgramStatements].AstNode and childNodes[enumST_1131TreeIndex.FunctionAsgList].AstNode </param>
        /// <returns>true if success, false if failure (see GetErrors())</returns>
        public bool GenerateCode(ST_1131AstNode root)
        {
            return GenerateCodeSub(root);
        }

        // throws the error rather than adding it to the error list
        internal void ThrowCodeGenerationError(ST_1131AstNode node, enumCodeGenerationErrorNumbers errNum, string message)
        {
            string msg = string.Empty;
            // Only the unit name and the message are put into the text; the location and error
            // number are passed but not shown.
            msg += string.Format("Error[CodeGeneration|Prog/Org Unit {0}]: {3}",
                                         CurrentProgOrgUnit.Name,
                                         node.Location.ToUiString(), (int)errNum, message);

            throw new Exception(msg);
        }
    }
}
