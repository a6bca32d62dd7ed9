/*
 * Models a structured-text variable reference: a base name with an optional member (a.b) and
 * optional array indices (a[i, j]), possibly wrapping another such reference. Init pulls the base,
 * member and index children out of the parse tree. ValidateVariable, run by the dependency
 * checker, resolves the base against the local and then the global symbol table, and resolves the
 * member against struct or type declarations, storing the results in fields. AcceptVisitor reads
 * those fields to emit the name, the member and the indices, so validation must run on a node
 * before it is visited for code.
 */
using System.Collections.Generic;
using System.Linq;

using Irony.Parsing;
using Irony.Interpreter;
using Irony.Interpreter.Ast;
using Irony.Ast;
using ST_1131.Errors;
using ST_1131.Generator;

namespace ST_1131.Nodes
{
    public class MultiElementVariableNode : ST_1131AstNode
    {
        /// <summary>
        /// Base AST child. It is either the bare variable name or a nested reference node that is
        /// kept whole. Null if no ParseVariable branch matched.
        /// </summary>
        private AstNode baseNode;
        /// <summary>
        /// Member name after the base, set only on the dereferenced grammar form.
        /// </summary>
        private AstNode memberNode;
        /// <summary>
        /// Index expression children in source order. Stays null when the reference has no
        /// brackets, and every null check below uses that to tell an indexed reference from a plain
        /// one.
        /// </summary>
        private List<ST_1131AstNode> indexNodes;

        /// <summary>
        /// Symbol that ValidateVariable finds for the base name. Within this class only validation
        /// assigns it, and the plain branch of AcceptVisitor emits its Name.
        /// </summary>
        internal SymbolTable.SymbolVariable resolvedVariable;
        /// <summary>
        /// Both filled through the out parameters of TryFindMemberVariable or by the array-of-type
        /// fallback. Code generation emits memberSymbol.Name, and a nested outer node reads this
        /// node's memberSymbol declaration for index lower bounds.
        /// </summary>
        private SymbolTable.SymbolVariable structVariable;
        private SymbolTable.Symbol memberSymbol;

        public MultiElementVariableNode()
        {
        }

        #region METHODS            
        /// <summary>
        /// Returns the source text of the base child, or null when no base was captured. Error
        /// messages and member lookups use it.
        /// </summary>
        internal string GetBaseName()
        {
            if (this.baseNode != null )
                return this.baseNode.AsString;

                return null;
            }
        internal string GetMemberName()
        {
            if (this.memberNode != null )
                return this.memberNode.AsString;

            return null;
        }
        /// <summary>
        /// Fills baseNode, memberNode and indexNodes from one MULTI_ELEMENT_NO_DEREF_VAR or
        /// MULTI_ELEMENT_DEREF_VAR parse node, and sets AsString. Every AddChild appends in order,
        /// so the base always becomes ChildNodes[0], which validation and generation later inspect.
        /// </summary>
        private void ParseVariable(AstContext context, ParseTreeNode treeNode)
        {
            /*
            * <MULTI_ELEMENT_NO_DEREF_VAR>		::= <VARIABLE_REF> | <VARIABLE_REF> "[" <EXPRESSION> { "," <EXPRESSION> } "]" | <VARIABLE_REF> "[" <EXPRESSION> "," <EXPRESSION> ".." <EXPRESSION> "]"
            * <MULTI_ELEMENT_DEREF_VAR>		::= ( <VARIABLE_REF> "^" ) | ( <VARIABLE_REF> "^" "[" <EXPRESSION> { "," <EXPRESSION> } "]" ) | ( <VARIABLE_REF> "^" "[" <EXPRESSION> "," <EXPRESSION> ".." <EXPRESSION> "]" )
            */

            if (treeNode.Term.Name == "MULTI_ELEMENT_NO_DEREF_VAR")
            {
                // A bare name is used directly. A VARIABLE_REF is unwrapped one level to its name.
                // A reference whose inner node is a dereferenced variable is added whole, which
                // makes this a nested reference.
                if (treeNode.FirstChild.Term.Name == "VARIABLE_NAME")
                {
                    this.baseNode = AddChild(string.Empty, treeNode.FirstChild);
                }
                else if (treeNode.FirstChild.Term.Name == "VARIABLE_REF")
                {
                    this.baseNode = AddChild(string.Empty, treeNode.FirstChild.FirstChild);
                }
                else if (treeNode.FirstChild.FirstChild.Term.Name == "MULTI_ELEMENT_DEREF_VAR")
                {
                    this.baseNode = AddChild(string.Empty, treeNode.FirstChild);
                }

                // Every expression under the middle child of ARRAY_INDICES becomes an index child,
                // in order. The first is taken as FirstChild and the loop continues from 1, so a
                // list of n expressions yields n entries.
                if (treeNode.LastChild.Term.Name == "ARRAY_INDICES")
                {
                    this.indexNodes = new List<ST_1131AstNode>();
                    this.indexNodes.Add( base.AddChild( string.Empty, treeNode.LastChild.ChildNodes[1].FirstChild ) as ST_1131AstNode );
                    for (var x = 1; x < treeNode.LastChild.ChildNodes[1].ChildNodes.Count; x++)
                    {
                        this.indexNodes.Add( base.AddChild( string.Empty, treeNode.LastChild.ChildNodes[1].ChildNodes[x] ) as ST_1131AstNode );
                    }

                    string s = string.Empty;
                    for (var x = 0; x < this.indexNodes.Count; x++)
                    {
                        if (x > 0)
                            s += ", ";
                    }

                    AsString = this.baseNode.AsString + "[" + s + "]";

                    return;
                }
            }
            else if (treeNode.Term.Name == "MULTI_ELEMENT_DEREF_VAR")
            {
                // The dereferenced form takes the base from the first parse child and the member
                // from the last child when that child is a VARIABLE_NAME. For example, base
                // "inputs" with member "status" gives AsString "inputs.status", and with no member
                // AsString is just "inputs".
                if (treeNode.FirstChild.Term.Name == "VARIABLE_NAME")
                {
                    this.baseNode = AddChild(string.Empty, treeNode.FirstChild);
                }
                else if (treeNode.FirstChild.Term.Name == "VARIABLE_REF")
                {
                    this.baseNode = AddChild(string.Empty, treeNode.FirstChild.FirstChild);
                }
                if (treeNode.LastChild.Term.Name == "VARIABLE_NAME")
                {
                    this.memberNode = AddChild(string.Empty, treeNode.LastChild);
                }

                if (this.memberNode != null)
                {
                    AsString = this.baseNode.AsString + "." + this.memberNode.AsString;
                    return;
                }

                AsString = this.baseNode.AsString;
            }
        }

        /// <summary>
        /// This node's parse node wraps a single multi-element child, so parsing starts from
        /// FirstChild rather than from treeNode itself.
        /// </summary>
        public override void Init(AstContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);

            this.ParseVariable(context, treeNode.FirstChild);
        }

        /// <summary>
        /// Validates a reference that wraps another reference m. It validates m first, which
        /// recursively fills m's resolved fields, and then checks this node's member or indices
        /// against what m resolved to. It returns false after adding exactly one checker message
        /// for the first failed rule.
        /// </summary>
        private bool ValidateDereferencedVariable( DependencyChecker checker, ST_1131AstNode parent, string parentType )
        {
            // The nested reference is the base child added first by ParseVariable.
            var m = ChildNodes[0] as MultiElementVariableNode;

            if (!m.ValidateVariable(checker, parent, parentType))
                return false;

            if (memberNode != null)
            {
                // multport has this structure
                if (!Generator.Generator.generator.symbolTable.TryFindMemberVariable( checker.GetSymbolUnit(), m.GetBaseName(), memberNode.AsString, out this.structVariable, out this.memberSymbol))
                {
                    // we may have an array of custom variable types, such as nodes or stations
                    // these are declared in symbolTypeDeclaration
                    if (this.structVariable != null)
                    {
                        // The struct lookup found the variable but not the member, so the member
                        // is searched again among the custom type declarations. Here the out
                        // values replace the earlier ones.
                        if (!Generator.Generator.generator.symbolTypeDeclaration.TryFindMemberVariable( checker.GetSymbolUnit(), m.GetBaseName(), memberNode.AsString, out this.structVariable, out this.memberSymbol))
                        {
                            checker.AddMessage( this, DependencyChecker.MessageKind.SymbolNotFound, string.Format(Errors.Message.Member_not_founpd_int_list_structure_1, this.structVariable.GetTypeName(), memberNode.AsString));
                            return false;
                        }                        
                    }
                    else if (m.ChildNodes.Count > 0)
                    {
                        // Fallback when no struct variable was found. If m's own first child
                        // resolved a member that is an array variable, that array becomes the
                        // struct, and the member is looked up among the variables of the array's
                        // declared element type, named by the declaration's arrayType.
                        MultiElementVariableNode mvn1 = m.ChildNodes[0] as MultiElementVariableNode;
                        MultiElementVariableNode mvn = mvn1;
                        if (mvn1 != null)
                        {
                            if (mvn.memberSymbol != null)
                            {
                                SymbolTable.SymbolVariable sv1 = mvn.memberSymbol as SymbolTable.SymbolVariable;

                                if (sv1 != null)
                                {
                                    if (sv1.IsArray)
                                    {
                                        this.structVariable = sv1;

                                        VariableDeclarationNode v1;

                                        if ( (v1 = (sv1.node as VariableDeclarationNode)) != null )
                                        {
                                            SymbolTable.Symbol symType;

                                            // get the type name, we know that the second element of the multi-element variable reference is
                                            // a type name
                                            if ((symType = Generator.Generator.generator.symbolTypeDeclaration.FindSymbol(v1.arrayType.AsString)) != null)
                                            {
                                                // find the nested symbol variable
                                                SymbolTable.SymbolTypeDeclaration std;

                                                if ((std = symType as SymbolTable.SymbolTypeDeclaration) != null)
                                                {
                                                    this.memberSymbol = std.FindSymbolVariable( memberNode.AsString);
                                                }

                                            }

                                        }
                                    }
                                }
                            }

                        }
                    }
                
                }

                // The checks run in a fixed order (struct found, member found, index present when
                // needed), so only the first failure is reported.
                if (this.structVariable == null)
                {
                    checker.AddMessage( this, DependencyChecker.MessageKind.SymbolNotFound, string.Format(Errors.Message.Variable__0__is_not_in_appopriate_scope, m.GetBaseName()));
                    return false;
                }
                if (this.memberSymbol == null)
                {
                    checker.AddMessage( this, DependencyChecker.MessageKind.SymbolNotFound, string.Format(Errors.Message.Member_not_founpd_int_list_structure_1, this.structVariable.GetTypeName(), memberNode.AsString));
                    return false;
                }

                // the variable must be an array
                if ((this.structVariable.IsArray) && (m.indexNodes == null ))
                {
                    checker.AddMessage( this, DependencyChecker.MessageKind.MissingArrayIndex, string.Format(Errors.Message.Type_mismatch_variable__0__must_be_an_array_for_this_sub_element_construct, m.GetBaseName()) );
                    return false;
                }                
            }
            else if ((memberNode == null) && (indexNodes != null ))
            {
                // mport inputs.status[1] construct
                
                if (m.memberSymbol == null)
                {
                    // Index-only form without a member: the inner reference must itself have
                    // resolved a member, and that member must be an array.
                    checker.AddMessage( this, DependencyChecker.MessageKind.SymbolNotFound, string.Format(Errors.Message.Variable__0__is_not_in_appopriate_scope, m.GetBaseName()) );
                    return false;
                }

                // The cast assumes the inner member symbol is a variable symbol.
                if (((SymbolTable.SymbolVariable) m.memberSymbol).IsArray == false )
                {
                    checker.AddMessage( this, DependencyChecker.MessageKind.NotAnArray, string.Format(Message.Type_mismatch_variable_0_may_not_be_an_array_for_this_sub_element_construct_, m.memberSymbol.Name));
                    return false;
                }

            }

            // Reached when every rule for the branch taken has passed. A nested reference with
            // neither member nor indices needs only the inner check to succeed.
            return true;
        }

        /// <summary>
        /// Resolves this reference's symbols and checks that its shape fits them, adding a checker
        /// message and returning false on the first problem. Child nodes are always checked first
        /// through the base recursion, whatever the outcome here.
        /// </summary>
        internal bool ValidateVariable(DependencyChecker checker, ST_1131AstNode parent, string parentType)
        {
            base.CheckSymbols(checker, parentType);

            // A nested reference is handed to the dereferenced validator, and its result is
            // returned without the lookups below.
            if (ChildNodes[0].Term.Name == "MULTI_ELEMENT_VAR_DEREF")
            {
                // The result of the dereferenced check is passed straight back to the caller.
                return this.ValidateDereferencedVariable( checker, parent, parentType );
            }

            // #35 - search the local variable table first then the global one, do NOT search the constant table(s)
            // that's the job of the atomvar parser, it is not a variable at all
            SymbolTable.Symbol s1;

            // The local table for the checker's current unit is searched first, and the global
            // variables only when that gives nothing, so a local name shadows a global one.
            if ((s1 = Generator.Generator.generator.symbolTable.FindVariableForNode( checker.GetSymbolUnit(), baseNode)) == null)
                s1 = Generator.Generator.generator.symbolGlobalVariables.FindVariableForNode(checker.GetSymbolUnit(), baseNode);

            if (s1 == null)
            {
                // #28 - be considerate to the coder and offer the variable name, offending or otherwise
                checker.AddMessage( this, DependencyChecker.MessageKind.SymbolNotFound, string.Format(Errors.Message.Variable__0__is_not_in_appopriate_scope, this.GetBaseName()));
                return false;
            }
                
            

            // The as-cast leaves resolvedVariable null when the found symbol is not a variable
            // symbol.
            this.resolvedVariable = s1 as SymbolTable.SymbolVariable;

            if ((memberNode == null) && (indexNodes != null ))
            {
                // mport inputs.status[1] construct
                // check to see that this is an array variable
                // the var must be an array type standard or derived
                if (!((this.resolvedVariable.arrayFlag) || (this.resolvedVariable.stringFlag)))
                {
                    checker.AddMessage( this, DependencyChecker.MessageKind.NotAnArray, string.Format(Message.Type_mismatch_variable_0_may_not_be_an_array_for_this_sub_element_construct_, this.GetBaseName()));
                    return false;
                }
            }
            else if (memberNode != null)
            {
                // check for symbol variable with variable type (node)

                // multport has this structure

                if (!Generator.Generator.generator.symbolTable.TryFindMemberVariable( checker.GetSymbolUnit(), this.GetBaseName(), memberNode.AsString, out this.structVariable, out this.memberSymbol) && this.structVariable != null)
                {
                    // This second lookup runs only when the first one failed yet still returned a
                    // struct variable, and its out values overwrite the earlier ones.
                    Generator.Generator.generator.symbolTypeDeclaration.TryFindMemberVariable( checker.GetSymbolUnit(), this.GetBaseName(), memberNode.AsString, out this.structVariable, out this.memberSymbol);                    
                }
                
                // The same ordered checks as the dereferenced path, but applied to this node's own
                // base name and indices.
                if (this.structVariable == null)
                {
                    checker.AddMessage( this, DependencyChecker.MessageKind.SymbolNotFound, string.Format(Errors.Message.Variable__0__is_not_in_appopriate_scope, this.GetBaseName()));
                    return false;
                }
                if (this.memberSymbol == null)
                {
                    checker.AddMessage( this, DependencyChecker.MessageKind.SymbolNotFound, string.Format(Errors.Message.Member_not_founpd_int_list_structure_1, this.structVariable.GetTypeName(), memberNode.AsString));
                    return false;
                }

                // the variable must be an array
                if ( ( this.structVariable.IsArray ) &&   ( indexNodes == null ) )
                {
                    checker.AddMessage( this, DependencyChecker.MessageKind.MissingArrayIndex, string.Format(Errors.Message.Type_mismatch_variable__0__must_be_an_array_for_this_sub_element_construct, this.GetBaseName()));
                    return false;
                }
            }

            return true;
        }


        #endregion

        #region Code Generation
        /// <summary>
        /// Writes the target-language text for the reference from the symbols stored during
        /// validation. A nested reference emits its inner reference first and then its own member
        /// or indices. A plain reference emits the resolved variable name followed by its indices
        /// or member.
        /// </summary>
        internal override void AcceptVisitor(Visitor.CodeGeneration as1)
        {
            // The comparison is on the exact type, so a generator derived from CodeGenerationCs
            // would take the other, flattening path.
            bool csharp = as1.GetType() == typeof(Visitor.CodeGenerationCs);

            // Nested case: the inner reference is written first and the suffix is appended to its
            // text.
            if (ChildNodes[0].Term.Name == "MULTI_ELEMENT_VAR_DEREF")
            {
                MultiElementVariableNode me = ChildNodes[0] as MultiElementVariableNode;
                // (*inputs[1].status[2]).port

                me.AcceptVisitor(as1);

                if (memberNode != null)
                {
                    as1.Append(".");
                    // The member is written from the resolved symbol's name, not from the source
                    // text.
                    as1.Append(this.memberSymbol.Name);
                }
                else if (this.indexNodes != null)
                {
                    // (*inputs[1].status[2]).port
                    VariableDeclarationNode vd = me.memberSymbol.node as VariableDeclarationNode;

                    // Lower bounds come from the declaration attached to the inner member symbol.
                    // When that is not a VariableDeclarationNode, the indices are written without
                    // any shift.
                    if (csharp)
                    {
                        // The C# form keeps one subscript per dimension, each shifted to start at
                        // zero. For bounds [1..3, 0..4] and indices i, j this writes "[i-1, j-0]".
                        // The [0] entry of each subrange is the lower bound and [1] the upper one,
                        // as the extent formula below shows.
                        as1.Append("[");
                        for (var x = 0; x < this.indexNodes.Count; x++)
                        {
                            if (x > 0)
                                as1.Append(", ");

                            indexNodes[x].AcceptVisitor(as1);

                            if (vd != null)
                            {
                                as1.Append("-" + vd.subranges[x][0].ToString() );
                            }
                        }

                        as1.Append("]");
                    }
                    else
                    {
                        as1.Append("[");
                        // A single index is only shifted, so bounds [1..10] and index i give
                        // "[i-1]".
                        if (indexNodes.Count == 1)
                        {
                            indexNodes[0].AcceptVisitor( as1);
                            if (vd != null)
                            {
                                as1.Append("-" + vd.subranges[0][0].ToString() );
                            }
                        }
                        else
                        {
                            // Row-major flattening: for bounds [1..3, 0..4] and indices i, j this
                            // gives "[((i-1) * 5 + j-0)]".
                            for (var x = 0; x < indexNodes.Count; x++)
                            {
                                // Every dimension but the last is multiplied by the extents of all
                                // later dimensions. For bounds [1..2, 0..3, 1..4] and indices i,
                                // j, k this gives "[((i-1) * 4 * 4 + (j-0) * 4 + k-1)]".
                                if (x < indexNodes.Count - 1)
                                {
                                    // not last
                                    as1.Append(x > 0 ? " + (" : "((");
                                    indexNodes[x].AcceptVisitor( as1);
                                    if (vd != null)
                                    {
                                        as1.Append( "-" + vd.subranges[x][0].ToString() );
                                    }
                                    as1.Append(")");
                                    for (var y = x + 1; y < indexNodes.Count; y++)
                                    {
                                        // Extent of a later dimension: upper minus lower plus one,
                                        // so 0..4 gives 5.
                                        as1.Append(string.Format(" * {0}", (vd.subranges[y][1] - vd.subranges[y][0] + 1)));
                                    }
                                }
                                else
                                {
                                    as1.Append(" + ");
                                    indexNodes[x].AcceptVisitor(as1);
                                    if (vd != null)
                                    {
                                        as1.Append( "-" + vd.subranges[x][0].ToString());
                                    }
                                    as1.Append(")");
                                }
                            }
                        }
                        as1.Append("]");
                    }
                }
            }
            else
            {
                // "inputs[1].status[2]"

                as1.Append(resolvedVariable.Name);

                // Plain case: the same index layouts as above, but the bounds come from the
                // declaration that is the parent of the resolved variable's node.
                if ((memberNode == null) && (indexNodes != null))
                {
                    VariableDeclarationNode vd = resolvedVariable.node.Parent as VariableDeclarationNode;                    // reference to the declaration node has lost it translated name already (because it started later)
                    // (*inputs.d[ (unsigned) 0]).e d[1];

                    if (csharp == true)
                    {
                        as1.Append("[");
                        for (var x = 0; x < this.indexNodes.Count; x++)
                        {
                            if (x > 0)
                                as1.Append(", ");

                            indexNodes[x].AcceptVisitor(as1);

                            if (vd != null)
                            {
                                as1.Append("-" + vd.subranges[x][0].ToString());
                            }


                        }

                        as1.Append("]");
                    }
                    else
                    {
                        as1.Append("[");
                        if (indexNodes.Count == 1)
                        {
                            indexNodes[0].AcceptVisitor( as1);
                            // Only this single-index branch also guards against a declaration that
                            // has no subranges.
                            if ((vd != null) && (vd.subranges != null))
                            {
                                as1.Append("-" + vd.subranges[0][0].ToString() );
                            }
                        }
                        else
                        {
                            for (var x = 0; x < indexNodes.Count; x++)
                            {
                                if (x < indexNodes.Count - 1)
                                {
                                    // not last
                                    as1.Append(x > 0 ? " + (" : "((");
                                    indexNodes[x].AcceptVisitor( as1);
                                    if (vd != null)
                                    {
                                        as1.Append("-" + vd.subranges[x][0].ToString());
                                    }
                                    as1.Append(")");
                                    for (var y = x + 1; y < indexNodes.Count; y++)
                                    {
                                        as1.Append(string.Format(" * {0}", (vd.subranges[y][1] - vd.subranges[y][0] + 1)));
                                    }
                                }
                                else
                                {
                                    as1.Append(" + ");
                                    indexNodes[x].AcceptVisitor(as1);
                                    if (vd != null)
                                    {
                                        as1.Append("-" + vd.subranges[x][0].ToString());
                                    }
                                    as1.Append(")");
                                }
                            }
                        }
                        as1.Append("]");
                    }
                }
                else if (memberNode != null)
                {
                    // A member access is written as a dot followed by the resolved member symbol's
                    // name.
                    as1.Append(".");
                    as1.Append(this.memberSymbol.Name);
                }
            }

        }
        #endregion
    }
}
