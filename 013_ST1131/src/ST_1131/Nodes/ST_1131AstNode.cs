using System.Linq;
using System.Text;

using Irony.Parsing;
using Irony.Interpreter;
using Irony.Interpreter.Ast;
using Irony.Ast;
using ST_1131.Visitor;

namespace ST_1131.Nodes
{
    /// <summary>
    /// Base for all nodes of this translator, holding the default recursive symbol check and code
    /// generation.
    /// </summary>
    public abstract class ST_1131AstNode : AstNode
    {
        // The elementary type names of IEC 61131-3 that the code generators translate.
        public const string ST_1131TypeBool = "BOOL";
        public const string ST_1131TypeChar = "CHAR";
        public const string ST_1131TypeSint = "SINT";
        public const string ST_1131TypeInt = "INT";
        public const string ST_1131TypeDint = "DINT";
        public const string ST_1131TypeLint = "LINT";
        public const string ST_1131TypeByte = "BYTE";
        public const string ST_1131TypeUsint = "USINT";
        public const string ST_1131TypeWord = "WORD";
        public const string ST_1131TypeUint = "UINT";
        public const string ST_1131TypeDword = "DWORD";
        public const string ST_1131TypeUdint = "UDINT";
        public const string ST_1131TypeLword = "LWORD";
        public const string ST_1131TypeUlint = "ULINT";
        public const string ST_1131TypeReal = "REAL";
        public const string ST_1131TypeLreal = "LREAL";
        public const string ST_1131TypeTime = "TIME";

        protected ST_1131AstNode()
            : base()
        {
        }

        /// <summary>
        /// The name a declaration is known by (POU, type or global block); AsString by default.
        /// </summary>
        internal virtual string Name
        {
            get { return AsString; }
        }

        internal virtual void CheckSymbols( DependencyChecker checker, string parentType)
        {
            ST_1131AstNode node;

            foreach (AstNode as1 in this.ChildNodes)
            {
                if ((node = as1 as ST_1131AstNode) != null)
                    node.CheckSymbols(checker, parentType);
            }
        }
        #region Code Generation

        internal virtual void AcceptVisitor(CodeGeneration as1)
        {
            ST_1131AstNode node;

            foreach (AstNode as2 in this.ChildNodes)
            {
                if ((node = as2 as ST_1131AstNode) != null)
                    node.AcceptVisitor(as1);
            }
        }

        #endregion

        internal virtual void VisitWithOutput(CodeGeneration as1, StringBuilder sb)
        {
            as1.VisitWithOutput( this, sb );
        }

        /// <summary>
        /// Only CodeGeneration visitors are handled; any other visitor is ignored without error.
        /// </summary>
        public override void AcceptVisitor(IAstVisitor visitor)
        {
            var v1 = visitor as CodeGeneration;
            if (v1 != null)
            {
                AcceptVisitor(v1);
            }
        }

        #region Evaluation Runtime

        /// <summary>
        /// Defaults to AsString, which the primary expression uses as a symbol table key.
        /// </summary>
        virtual internal string GetSymbolName()
        {
            return AsString;
        } // used for variable handling

        #endregion

        /// <summary>
        /// if treeNode is an action statement, has no child or has more than one child (operator for example) then
        /// it is simply added: AddChild(string.Empty, treeNode);
        /// 
        /// if treeNode has exactly one child, recurse on the FirstChild of that treeNode
        /// </summary>
        /// <param name="context"></param>
        /// <param name="treeNode"></param>
        /// <returns>true if a node was added</returns>

        internal bool AddLeafOrDescend(AstContext context, ParseTreeNode treeNode)
        {
            // #74 - Singular expressions are removed from output AST tree
            // these terms are singular cleanouts only if they are followed by a single child node

            // if there is more than one child node (binary operator tree), there is nothing to prune
            if ((treeNode.ChildNodes.Count > 1 ) 
                || (treeNode.ChildNodes.Count == 0 ) 
                || (treeNode.Term.Name == "STATEMENT") || (treeNode.Term.Name == "ASSIGNMENT_STATEMENT") || ( treeNode.Term.Name == "RETURN_STATEMENT"))   // these all have action, no pruning
            {
                // A node with no children or several, or an action statement, is kept whole, so
                // the return is true and pruning stops.
                this.AddChild(string.Empty, treeNode);
                return true;
            }
            
            // singular, continue to search for pruning points
            if ( treeNode.ChildNodes.Count == 1)
                return this.AddLeafOrDescend(context, treeNode.FirstChild);

            // node does not have exactly one child
            return false;
        }
    }
}
