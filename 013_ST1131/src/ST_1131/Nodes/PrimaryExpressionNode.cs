/*
 * Builds a primary expression from its parse children and records, for tracing, the symbol type of
 * the operands it finds. After a function call or variable reference, the following parentheses
 * and expression arguments are attached directly under that node instead of becoming siblings.
 * Code generation simply visits the children in order.
 */
using System;

using Irony.Parsing;
using Irony.Interpreter;
using Irony.Interpreter.Ast;
using Irony.Ast;

using ST_1131.Visitor;

namespace ST_1131.Nodes
{
    public class PrimaryExpressionNode : ST_1131AstNode
    {
        private string sTypeName = null;

        public PrimaryExpressionNode()
            : base()
        {
        }

        public override void Init(AstContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);
            // Holds the most recent function-call or variable-reference child while its
            // parenthesised arguments are being collected. It is null when no collection is under
            // way.
            AstNode functionNode = null;

            // <PRIMARY_EXPRESSION>	::=
            //    <PRIMARY_EXPRESSION> <MEMBER_ACCESS>   |
            //    <FUNCTION_CALL>		                  |
            //    <VARIABLE_REF>		                  |
            //    <ATOM>			                          |
            //    LEFT_PAREN <EXPRESSION> RIGHT_PAREN

            foreach (ParseTreeNode treeNode1 in treeNode.ChildNodes)
            {
                if (treeNode1.AstNode != null)
                {
                    // A call or variable reference starts collection, and the parse nodes that
                    // follow are tested against it.
                    if ((treeNode1.Term.Name == "FUNCTION_CALL") || (treeNode1.Term.Name == "VARIABLE_REF"))
                    {
                        functionNode = AddChild(string.Empty, treeNode1);
                        continue;
                    }
                    else if (functionNode != null)//If we had function -> add parameters as childs
                    {
                        if (treeNode1.Term.Name == "LEFT_PAREN" || treeNode1.Term.Name == "RIGHT_PAREN")
                        {
                            // Parenthesis tokens without an AST node get a placeholder NullNode so
                            // they still take a slot. Their Parent is set to this primary
                            // expression rather than to the call node that lists them.
                            AstNode parameter = (AstNode)treeNode1.AstNode ?? new NullNode(treeNode1.Term);
                            parameter.Role = string.Empty;
                            parameter.Parent = this;
                            functionNode.ChildNodes.Add(parameter);

                            // A right parenthesis closes the argument list, so later children are
                            // handled normally again.
                            if (treeNode1.Term.Name == "RIGHT_PAREN")
                                functionNode = null;

                            continue;
                        }
                        else if (treeNode1.Term.Name == "EXPRESSION")
                        {
                            // add parameter
                            AstNode parameter = (AstNode)treeNode1.AstNode ?? new NullNode(treeNode1.Term);
                            parameter.Role = string.Empty;
                            parameter.Parent = this;
                            functionNode.ChildNodes.Add(parameter);
                            continue;
                        }
                        else
                        {
                            // Any other term ends collection and then falls through to be added as
                            // an ordinary child.
                            functionNode = null;
                        }
                    }

                    ST_1131AstNode child;

                    if ((child = AddChild(string.Empty, treeNode1) as ST_1131AstNode) != null)
                    {
                        // get the symbol
                        if (Generator.Generator.generator != null)
                        {
                            SymbolTable.Symbol s1;

                            // The child's symbol name is looked up in the symbol table and its
                            // type name is kept. When several children resolve, the last one found
                            // wins.
                            s1 = Generator.Generator.generator.symbolTable.FindSymbol(child.GetSymbolName());

                            if (s1 != null)
                            {
                                this.sTypeName = s1.GetTypeName();
                                Console.WriteLine("Expression {0} is of type {1}", child.GetSymbolName(), sTypeName);
                            }
                        }
                    }
                    
                }
                else
                {
                    // Parse nodes without their own AST node are flattened, so their children are
                    // added here directly.
                    foreach (ParseTreeNode childNode in treeNode1.ChildNodes)
                        AddChild(string.Empty, childNode); //No AstNode create a child node
                }
            }
        }

        #region Code Generation

        internal override void AcceptVisitor(CodeGeneration as1)
        {
            base.AcceptVisitor(as1);
        }

        #endregion
    }
}
