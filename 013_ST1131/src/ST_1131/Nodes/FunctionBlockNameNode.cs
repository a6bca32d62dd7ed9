/*
 * Node for a function block name, optionally with an argument list, written out as a call
 * statement. Init records the text of a single token child, and AcceptVisitor writes name(...);
 * for C# or FB_name(...); for C, letting each argument node write itself in turn.
 */
using Irony.Ast;
using Irony.Interpreter.Ast;
using Irony.Parsing;
using ST_1131.Visitor;

namespace ST_1131.Nodes
{
    public class FunctionBlockNameNode : ST_1131AstNode
    {
        string functionBlockName;

        //Public Constructors
        public FunctionBlockNameNode() { }

        //Public Methods
        public override void Init(AstContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);

            // The name is taken only when the parse node has exactly one child; otherwise it stays
            // null.
            if (treeNode.ChildNodes.Count == 1)
            {
                functionBlockName = treeNode.FirstChild.Token.Text;
                AsString = "Function Block Name <" + functionBlockName + ">";
            }
        }

        internal override void AcceptVisitor(Visitor.CodeGeneration visitor)
        {
            // Passes only for visitors whose runtime type derives from CodeGeneration, not for
            // CodeGeneration itself.
            if (visitor.GetType().IsSubclassOf(typeof(CodeGeneration)))
            {
                var cs = visitor as CodeGenerationCs;
                var cc = visitor as CodeGenerationC;

                if (cs != null)
                {
                    cs.Append(string.Format("{0}(", functionBlockName));

                    if ((ChildNodes.Count == 1) && (ChildNodes[0].Term.Name == "ParamAssignmentList"))
                    {
                        foreach (ST_1131AstNode sn in ChildNodes[0].ChildNodes)
                        {
                            sn.AcceptVisitor(visitor);
                        }
                    }

                    cs.Append(");");
                    return;
                }

                if (cc != null)
                {
                    // C output prefixes the name with FB_, e.g. a block Timer1 is written as
                    // FB_Timer1(...);
                    cc.Append(string.Format("FB_{0}(", functionBlockName));

                    if ((ChildNodes.Count == 1) && (ChildNodes[0].Term.Name == "ParamAssignmentList"))
                    {
                        foreach (ST_1131AstNode sn in ChildNodes[0].ChildNodes)
                        {
                            sn.AcceptVisitor(visitor);
                        }
                    }

                    cc.Append(");");
                }
            }
        }
    }
}
