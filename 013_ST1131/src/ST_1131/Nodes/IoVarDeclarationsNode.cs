/*
 * Builds the AST node for one block of variable declarations from its Irony parse node. Init
 * records the block's keyword term in ioVarDeclType, sets IsConstantDeclaration from a CONSTANT
 * attribute, and collects each declaration as a child. It tries the parse shapes in a fixed order
 * and stops at the first match, so the order of its branches decides which shape wins. The code
 * generation methods and FindVariable all walk varDeclNode in declaration order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Irony.Ast;
using Irony.Parsing;
using Irony.Interpreter.Ast;


namespace ST_1131.Nodes
{
    public class IoVarDeclarationsNode : ST_1131AstNode
    {
        /// <summary>
        /// Term name of the block keyword; stays null when the parse node's term matches none of
        /// the four names checked in Init.
        /// </summary>
        public string ioVarDeclType;
        /// <summary>
        /// Filled in Init through an as cast on AddChild, so an entry is null when the child's AST
        /// node is not a VariableDeclarationNode; every reader below skips nulls for that reason.
        /// </summary>
        public List<VariableDeclarationNode> varDeclNode ;
        /// <summary>
        /// True only when an attribute_s2 whose first child is CONSTANT, with at least one child of
        /// its own, precedes the declarations; false otherwise.
        /// </summary>
        public bool IsConstantDeclaration;

        public IoVarDeclarationsNode()
        {
        }

        public override void Init(AstContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);
            // Normal declaration.
            if (treeNode.Term.Name == "varDeclarationLong" || treeNode.Term.Name == "varDeclarationShort")
            {
                // For the long and short forms the keyword sits one level deeper, under the first
                // child's first child.
                ioVarDeclType = treeNode.FirstChild.FirstChild.Term.Name;
            }
            else if (treeNode.Term.Name == "varBlock" || treeNode.Term.Name == "extern_s0")
            {
                ioVarDeclType = treeNode.FirstChild.Term.Name;
            } 
            varDeclNode = new List<VariableDeclarationNode>();
            // Declarations without attribute.
            if (treeNode.FirstChild.ChildNodes.Count >= 2 && treeNode.FirstChild.ChildNodes[1].ChildNodes.Count>=1 &&
                (treeNode.FirstChild.ChildNodes[1].FirstChild.Term.Name == "varDeclarationL" ||
                treeNode.FirstChild.ChildNodes[1].FirstChild.Term.Name == "varDeclarationInL" ||
                treeNode.FirstChild.ChildNodes[1].FirstChild.Term.Name == "varDeclarationExL"))
            {
                foreach (ParseTreeNode varDeclNodeChildI in treeNode.FirstChild.ChildNodes[1].ChildNodes)
                {
                    varDeclNode.Add(this.AddChild(string.Empty, varDeclNodeChildI) as VariableDeclarationNode);
                }
            } // Declarations after an attribute.
            else if (treeNode.FirstChild.ChildNodes.Count >= 3 && treeNode.FirstChild.ChildNodes[2].ChildNodes.Count >= 1 &&
                (treeNode.FirstChild.ChildNodes[2].FirstChild.Term.Name == "varDeclarationL" ||
                treeNode.FirstChild.ChildNodes[2].FirstChild.Term.Name == "varDeclarationInL" ||
                treeNode.FirstChild.ChildNodes[2].FirstChild.Term.Name == "varDeclarationExL"))
            {
                // The constant flag is read only when the language's grammar is exactly
                // ST_1131Grammar2; under any other grammar it stays false even with a CONSTANT
                // attribute.
                if (context.Language.Grammar.GetType() == typeof(ST_1131Grammar2))
                {
                    ParseTreeNode attribute = treeNode.FirstChild.ChildNodes[1];
                    IsConstantDeclaration = (attribute.Term.Name == "attribute_s2" && attribute.FirstChild.Term.Name == "CONSTANT" && attribute.FirstChild.ChildNodes.Count > 0);
                }
                foreach (ParseTreeNode varDeclNodeChildI in treeNode.FirstChild.ChildNodes[2].ChildNodes)
                {
                    varDeclNode.Add(this.AddChild(string.Empty, varDeclNodeChildI) as VariableDeclarationNode);
                }
            }// Program Parameters
            else if (treeNode.Term.Name == "varBlock")
            {
                    // Parameters directly after the keyword
                    ParseTreeNodeList IOvarDecl = null;
                    // Here the children sit directly under treeNode. The declaration list is at
                    // index 1 without an attribute, or at index 2 when an attribute takes index 1.
                    if(treeNode.ChildNodes[1].Term.Name == "inVarDeclarationLong_s9")
                    {
                        IOvarDecl = treeNode.ChildNodes[1].ChildNodes;
                    }
                    // Parameters after an attribute
                    else if ( treeNode.ChildNodes[2].Term.Name == "inVarDeclarationLong_s9")
                    {
                        IOvarDecl = treeNode.ChildNodes[2].ChildNodes;
                    }
                    // With more than two children, index 1 is tested as an attribute whichever
                    // index the list was found at; a term other than attribute_s2 simply yields
                    // false.
                    if (treeNode.ChildNodes.Count > 2)
                    {
                        ParseTreeNode attribute = treeNode.ChildNodes[1];
                        IsConstantDeclaration = (attribute.Term.Name == "attribute_s2" && attribute.FirstChild.Term.Name == "CONSTANT" && attribute.FirstChild.ChildNodes.Count > 0);    
                    }
                    if (IOvarDecl != null)
                    {
                        foreach (ParseTreeNode varDeclNodeChildI in IOvarDecl)
                        {
                            // A child with its own AST node is added as is. A wrapper with exactly
                            // one child that has an AST node is unwrapped. Any other child is
                            // dropped.
                            if (varDeclNodeChildI.AstNode != null)
                            {
                                varDeclNode.Add(this.AddChild(string.Empty, varDeclNodeChildI) as VariableDeclarationNode);
                            }
                            else if (varDeclNodeChildI.ChildNodes.Count == 1 && varDeclNodeChildI.FirstChild.AstNode != null)
                            {
                                varDeclNode.Add(this.AddChild(string.Empty, varDeclNodeChildI.FirstChild) as VariableDeclarationNode);
                            }
                        }
                    }
                }
                // External task variable.
            else if (treeNode.Term.Name == "extern_s0" && treeNode.ChildNodes[1].ChildNodes.Count>0 && treeNode.ChildNodes[1].FirstChild.Term.Name == "varDeclaration")
            {
                foreach (ParseTreeNode varDeclNodeChildI in treeNode.ChildNodes[1].ChildNodes)
                {
                    varDeclNode.Add(this.AddChild(string.Empty, varDeclNodeChildI.FirstChild) as VariableDeclarationNode);
                }
            }// Normal declaration with or without initilization
                // of Global or internal variables.
            else
            {
                // Fallback shape: the list is the first child's second child. varDeclarationExL
                // entries are added directly, and every other entry is added through its first
                // child.
                foreach (ParseTreeNode varDeclNodeChildI in treeNode.FirstChild.ChildNodes[1].ChildNodes)
                {
                    if (varDeclNodeChildI.Term.Name == "varDeclarationExL")
                    {
                        varDeclNode.Add(this.AddChild(string.Empty, varDeclNodeChildI) as VariableDeclarationNode);
                    }
                    else
                    {
                        varDeclNode.Add(this.AddChild(string.Empty, varDeclNodeChildI.FirstChild) as VariableDeclarationNode);       
                    }
                }
            }
            AsString = "IO_VAR_DECLARATION, \t Type : " + ioVarDeclType + " ";
        }

        #region Code Generation Methods

        internal void GenerateVariables(Visitor.CodeGeneration visitor, AstNode currentAstNode, bool IsPrefix)
        {
            // Emits each declaration in list order through EmitDeclaration, passing IsPrefix and
            // currentAstNode through unchanged.
            foreach (VariableDeclarationNode Node in this.varDeclNode)
            {
                if (Node != null)
                    Node.EmitDeclaration(visitor, currentAstNode, IsPrefix);
            }
        }


        /// <summary>
        /// Null entries are skipped here too, as in GenerateVariables.
        /// </summary>
        internal void WriteVariables(Visitor.CodeGeneration visitor, AstNode currentAstNode, StringBuilder str)
        {
            foreach (VariableDeclarationNode Node in this.varDeclNode)
            {
                if (Node != null)
                    Node.EmitInitializer(visitor, currentAstNode, str);
            }
        }

        internal void GenerateVariablesToText(Visitor.CodeGeneration visitor, AstNode currentAstNode, StringBuilder str)
        {
            // Same walk as WriteVariables, but calls EmitStringInitializer and appends to the same
            // builder in list order.
            foreach (VariableDeclarationNode Node in this.varDeclNode)
            {
                if (Node != null)
                    Node.EmitStringInitializer(visitor, currentAstNode, str);
            }
        }

        public VariableDeclarationNode FindVariable(string name)
        {
            IEnumerable<KeyValuePair<string, AstNode>> p;
            // Returns the first declaration node whose varNames holds a key equal to name under
            // ordinal, case-sensitive string equality. SortedList keys are unique, so the count is
            // 0 or 1. Returns null when nothing matches or the list is empty.
            foreach (VariableDeclarationNode varNode in this.varDeclNode)
            {
                if (varNode != null)
                {
                    SortedList<string, AstNode> sortedVarNodeList = varNode.varNames;
                    p = from sortedVarNode in sortedVarNodeList where sortedVarNode.Key == name select sortedVarNode;
                    if (p.Count() == 1)
                    {
                        return varNode;
                    }
                }

            }
            return null;
        }
        #endregion
    }
}
