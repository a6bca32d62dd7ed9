/*
 * Builds the root AST node of a code module and drives its code generation. Init adds every parse
 * child that has an AST node as a child. It then sorts that child by exact runtime type or parse
 * term into functions, function blocks, programs, global variable blocks and type declarations.
 * AcceptVisitor walks those lists in the order functions, function blocks, programs, and sets the
 * visitor's CurrentProgOrgUnit from the shared Generator.generator.symbolTable before each unit is
 * visited. Only the C# and C visitors produce output; with any other visitor nothing is emitted.
 */
using System.Collections.Generic;
using Irony.Ast;
using Irony.Parsing;
using Irony.Interpreter.Ast;
using ST_1131.Generator;
using ST_1131.Visitor;



namespace ST_1131.Nodes
{
    /*Node is used for two purposes:
     * 1.Library node: This is used to declare POU (Program,Function,and Function block declaration).
     * This can also declare below constructs inside a POU block.
     * -Variable Declarations .
     * -Usertype definitions.
     * -Reference initializations.
     * 2.Global Variables: Using this node we can declare all the global variables in the current code module.
     */ 

    public class LibraryNode : ST_1131AstNode
    {
        private List<FunctionDeclarationNode> functionNodes;
        public List<FunctionDeclarationNode> FunctionNodes
        {
            get { return functionNodes; }
        }

        private List<FunctionBlockDeclarationNode> functionBlockNodes;
        public List<FunctionBlockDeclarationNode> FunctionBlockNodes
        {
            get { return functionBlockNodes; }
        }

        private List<ProgramDeclarationNode> programNodes;
        public List<ProgramDeclarationNode> ProgramNodes
        {
            get { return programNodes; }
        }

        /// <summary>
        /// Stays null until a VAR_GLOBAL block with a varDeclInit_s2 list at the expected index is
        /// seen. Entries are null where a parse node's AST node is not a VariableDeclarationNode.
        /// </summary>
        private List<VariableDeclarationNode> globalVariables;
        /// <summary>
        /// Holds the AST children of each DataTypeDeclaration, not the declaration nodes
        /// themselves.
        /// </summary>
        private List<ST_1131AstNode> typeDeclarations;
        public List<ST_1131AstNode> TypeDeclarations
        {
            get { return typeDeclarations; }
        }

        public List<VariableDeclarationNode> GlobalVariables
        {
            get { return globalVariables; }
        }

        /// <summary>
        /// Created lazily on the first glved_s0 child, so GlobalVariableDeclarations returns null
        /// for a module with none.
        /// </summary>
        private List<GlobalVariableDeclarations> globalVariablesDeclarations;

        public List<GlobalVariableDeclarations> GlobalVariableDeclarations
        {
            get { return globalVariablesDeclarations; }
        }
      
        public LibraryNode()
        {

        }

        public override void Init(AstContext context, ParseTreeNode treeNode)
        {
            // These four lists are created on every Init, so their properties are non-null
            // afterwards, unlike the two global-variable lists.
            functionNodes = new List<FunctionDeclarationNode>();
            functionBlockNodes = new List<FunctionBlockDeclarationNode>();
            programNodes = new List<ProgramDeclarationNode>();
            typeDeclarations = new List<ST_1131AstNode>();

            base.Init(context, treeNode);
            foreach (ParseTreeNode childNode in treeNode.ChildNodes)
            {
                // Parse children without an AST node are skipped entirely. Children of kinds not
                // tested below are added as AST children but kept in no list.
                if (childNode.AstNode != null)
                {
                    AstNode myNode = this.AddChild(string.Empty, childNode);
                    // GetType() == typeof matches the exact type only, so a subclass of one of
                    // these node types falls through to the later checks.
                    if (myNode.GetType() == typeof(FunctionDeclarationNode))
                    {
                        functionNodes.Add(myNode as FunctionDeclarationNode);
                        continue;
                    }
                    if (myNode.GetType() == typeof(FunctionBlockDeclarationNode))
                    {
                        functionBlockNodes.Add(myNode as FunctionBlockDeclarationNode);
                        continue;
                    }
                    if (myNode.GetType() == typeof(ProgramDeclarationNode))
                    {
                        programNodes.Add(myNode as ProgramDeclarationNode);
                        continue;
                    }
                    if (childNode.Term.Name == "glved_s0")
                    {
                        ParseTreeNodeList varDeclChildNodes = null;

                        // Per examples VAR_GLOBAL
                        if (this.globalVariablesDeclarations == null) this.globalVariablesDeclarations = new List<GlobalVariableDeclarations>();
                        this.globalVariablesDeclarations.Add(myNode as GlobalVariableDeclarations);

                        // The declaration list is looked for at index 2 of a four-child block or
                        // at index 1 of a three-child block. In any other shape the block is still
                        // recorded, but globalVariables is left as it was.
                        if (childNode.ChildNodes.Count == 4 && childNode.ChildNodes[2].Term.Name == "varDeclInit_s2")
                        {
                            varDeclChildNodes = childNode.ChildNodes[2].ChildNodes;
                        }
                        else if (childNode.ChildNodes.Count == 3 && childNode.ChildNodes[1].Term.Name == "varDeclInit_s2")
                        {
                            varDeclChildNodes = childNode.ChildNodes[1].ChildNodes;
                        }

                        if (varDeclChildNodes != null)
                        {
                            this.globalVariables = new List<VariableDeclarationNode>();
                            foreach (ParseTreeNode varNode in varDeclChildNodes)
                            {
                                // The AST node already built for each parse child is taken as is,
                                // rather than passed to AddChild.
                                globalVariables.Add(varNode.AstNode as VariableDeclarationNode);
                            }
                        }

                        continue;
                    }
                    if (myNode.GetType() == typeof(DataTypeDeclaration))
                    {
                        DataTypeDeclaration typeDeclarationNode = myNode as DataTypeDeclaration;
                        // The declaration is flattened: each of its AST children is stored, cast
                        // to ST_1131AstNode, which gives null for a child of another type.
                        foreach (AstNode varNode in typeDeclarationNode.ChildNodes)
                        {
                            typeDeclarations.Add(varNode as ST_1131AstNode);                            
                        }
                        continue;
                    }
                }
            }

            AsString = "LIBRARY Module";
        }

        internal override void AcceptVisitor(Visitor.CodeGeneration visitor)
        {
            // The C# visitor is tried first; the C branch runs only when the visitor is not a
            // CodeGenerationCs.
            Visitor.CodeGenerationCs visitorCs = visitor as ST_1131.Visitor.CodeGenerationCs;
            if (visitorCs != null)
            {

                if (this.functionNodes.Count > 0)
                {
                    visitorCs.AppendLine("#region Functions ");
                    // Functions and function blocks are wrapped in a #region with C# warning
                    // CS0219 (variable assigned but never used) disabled, and indented one tab
                    // level inside it. AddTab and RemoveTab must stay paired around the loop.
                    visitorCs.AppendLine("#pragma warning disable 0219 ");
                    visitorCs.AddTab();
                    foreach (FunctionDeclarationNode functionNode in this.functionNodes)
                    {
                        // CurrentProgOrgUnit must be set before the unit's AcceptVisitor call so
                        // the unit is generated against its own symbol-table entry. The lookup
                        // goes through the static Generator.generator, which must already be
                        // initialised.
                        visitorCs.CurrentProgOrgUnit = ST_1131.Generator.Generator.generator.symbolTable.FindFunctionUnit(functionNode);
                        functionNode.AcceptVisitor(visitor);
                        visitorCs.AppendLine(string.Empty);
                    }
                    visitorCs.RemoveTab();
                    visitorCs.AppendLine("#endregion ");
                    visitorCs.AppendLine(string.Empty);
                }

                if (this.functionBlockNodes.Count > 0)
                {
                    visitorCs.AppendLine("#region FunctionBlocks ");
                    visitorCs.AppendLine("#pragma warning disable 0219 ");
                    visitorCs.AddTab();
                    foreach (FunctionBlockDeclarationNode functionBlockNode in this.functionBlockNodes)
                    {
                        visitorCs.CurrentProgOrgUnit = ST_1131.Generator.Generator.generator.symbolTable.FindFunctionBlockUnit(functionBlockNode);
                        functionBlockNode.AcceptVisitor(visitor);
                        visitorCs.AppendLine(string.Empty);
                    }
                    visitorCs.RemoveTab();
                    visitorCs.AppendLine("#endregion ");
                    visitorCs.AppendLine(string.Empty);
                }

                // Programs get no region, no indentation and no blank line after each one.
                if (this.programNodes.Count > 0)
                {
                    foreach (ProgramDeclarationNode progNode in this.programNodes)
                    {
                        visitorCs.CurrentProgOrgUnit = ST_1131.Generator.Generator.generator.symbolTable.FindProgramUnit(progNode);
                        progNode.AcceptVisitor(visitor);
                    }
                }
            }
            else
            {
                Visitor.CodeGenerationC visitorC = visitor as ST_1131.Visitor.CodeGenerationC;
                if (visitorC != null)
                {
                    if (this.functionNodes.Count > 0)
                    {                       
                        foreach (FunctionDeclarationNode functionNode in this.functionNodes)
                        {
                            visitorC.CurrentProgOrgUnit = ST_1131.Generator.Generator.generator.symbolTable.FindFunctionUnit(functionNode);
                            functionNode.AcceptVisitor(visitor);
                            visitorC.AppendLine(string.Empty);
                        }
                    }

                    if (this.functionBlockNodes.Count > 0)
                    {
                    
                        foreach (FunctionBlockDeclarationNode functionBlockNode in this.functionBlockNodes)
                        {
                            visitorC.CurrentProgOrgUnit = ST_1131.Generator.Generator.generator.symbolTable.FindFunctionBlockUnit(functionBlockNode);
                            functionBlockNode.AcceptVisitor(visitor);
                            visitorC.AppendLine(string.Empty);
                        }
                    }

                    if (this.programNodes.Count > 0)
                    {
                        foreach (ProgramDeclarationNode progNode in this.programNodes)
                        {
                            visitorC.CurrentProgOrgUnit = ST_1131.Generator.Generator.generator.symbolTable.FindProgramUnit(progNode);
                            progNode.AcceptVisitor(visitor);
                        }
                    }
                }
            }   
        }
    }
}
