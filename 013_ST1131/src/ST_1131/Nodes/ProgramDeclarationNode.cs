/*
 * Builds a PROGRAM declaration. Init captures the program name, the optional IO variable
 * declarations and the optional statement list, then registers the program in the generator's
 * symbol table. Code generation wraps the declarations and the body in an execute_<name>()
 * function. The C# form puts the body in a nested init_program() that is called at the end.
 */
using System.Linq;

using Irony.Parsing;
using Irony.Interpreter;
using Irony.Interpreter.Ast;
using Irony.Ast;

namespace ST_1131.Nodes
{
    public class ProgramDeclarationNode : ST_1131AstNode
    {
        /// <summary>
        /// Parse child 1 holds the program name.
        /// </summary>
        private AstNode identNode;
        /// <summary>
        /// Both stay null when the parse tree has no child with the matching term, and code
        /// generation then skips that part.
        /// </summary>
        private IoVarDeclarationsListNode ioVarDeclarationsNode;
        private StatementListNode statementListNode;

        public ProgramDeclarationNode()
            : base()
        {
        }

        public string ProgramName {
            get { return identNode == null ? null : identNode.AsString; }
        }

        public IoVarDeclarationsListNode IoVarDecls {
            get { return ioVarDeclarationsNode;  }
        }

        /// <summary>
        /// The declarations and the statement list are located by term name, and the first match is
        /// used.
        /// </summary>
        public override void Init(AstContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);

            // get the identifier
            identNode = AddChild( "< prog_id > ", treeNode.ChildNodes[1] );

            // io variable declrations
            var n1 = treeNode.ChildNodes.Where( x => x.Term.Name == "IO_VARIABLE_DECLARATIONS" ).FirstOrDefault();

            if (n1 != null)
                this.ioVarDeclarationsNode = AddChild(string.Empty, n1) as IoVarDeclarationsListNode;

            var n2 = treeNode.ChildNodes.Where(x => x.Term.Name == "STATEMENT_LIST").FirstOrDefault();

            if (n2 != null)
                this.statementListNode = AddChild(string.Empty, n2) as StatementListNode;

            // For a program named Main the label is "PROGRAM Main VAR".
            AsString = "PROGRAM " + identNode.AsString + " VAR";
            
            // add program to symbol table
            string msg;
            // Registration happens only when a generator and its symbol table exist. A failure is
            // reported as an Irony error at this node's location, and parsing still finishes.
            if ( ( Generator.Generator.generator != null ) && ( Generator.Generator.generator.symbolTable != null) && (!Generator.Generator.generator.symbolTable.TryAddProgramSymbols( out msg, this, this.ioVarDeclarationsNode  ))  )
            {
                context.AddMessage(Irony.ErrorLevel.Error, this.Location, msg);
            }
        }

        /// <summary>
        /// Emits nothing during the prototype pass. Otherwise the C# generator is tried first and
        /// returns, so the C branch runs only for a C generator that is not also C#.
        /// </summary>
        internal override void AcceptVisitor(Visitor.CodeGeneration as1)
        {
            // ensure no program body generated on a prototype run
            if (Generator.Generator.generator.Pass == Generator.enumGeneratorPass.GeneratePrototypes)
                return;

            Visitor.CodeGenerationCs cs = as1 as Visitor.CodeGenerationCs;

            if ( cs != null )
            {
                cs.AppendLine( string.Format( "void execute_{0}()", identNode.AsString ));
                cs.AppendLine("{");
                cs.AddTab();
                // global variable declarations
                if ( ioVarDeclarationsNode != null )
                {
                    foreach (IoVarDeclarationsNode n2 in this.ioVarDeclarationsNode.ChildNodes)
                    {
                        n2.GenerateVariables(cs, this, false);
                    }
                }
                cs.AppendLine("");

                // In the C# output the statements sit inside a nested init_program() within
                // execute_<name>(), after the variable declarations.
                cs.AppendLine("void init_program()");
                cs.AppendLine("{");
                cs.AddTab();
                // body
                if ( this.statementListNode != null )
                {
                    foreach (ST_1131AstNode n1 in this.statementListNode.ChildNodes)
                    {
                        n1.AcceptVisitor(cs);
                    }
                }

                cs.RemoveTab();
                cs.AppendLine("}");
                // The nested function is called immediately, so running execute_<name>() runs the
                // body once.
                cs.AppendLine("init_program();");

                cs.RemoveTab();
                cs.AppendLine("}");

                return;
            }


            // in the body
            Visitor.CodeGenerationC c = as1 as Visitor.CodeGenerationC;
            // The C form has no nested function: the declarations are followed directly by the
            // statements in one body.
            if (c != null)
            {
                c.AppendLine( string.Format( "void execute_{0}()", identNode.AsString ));
                c.AppendLine("{");
                c.AddTab();

                // global variable declarations
                if (ioVarDeclarationsNode != null)
                {
                    foreach (IoVarDeclarationsNode n3 in ioVarDeclarationsNode.ChildNodes)
                    {
                        n3.GenerateVariables(c, this, false);
                    }
                }


                if ( this.statementListNode != null )
                {
                    foreach (ST_1131AstNode n1 in this.statementListNode.ChildNodes)
                        n1.AcceptVisitor(c);
                }

                c.RemoveTab();
                c.AppendLine("}");
            }
        }
    }
}
