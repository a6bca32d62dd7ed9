/*
 * Emits a call's argument list by visiting each structured-text child in order with ", " between
 * them. It reuses the child-building Init of MyExpNode.
 */
using System.Linq;

using Irony.Parsing;
using Irony.Interpreter;
using Irony.Interpreter.Ast;
using Irony.Ast;

using ST_1131.Visitor;

namespace ST_1131.Nodes
{
    public class ParamAssignmentListNode : MyExpNode
    {
        public ParamAssignmentListNode()
            : base()
        {
        }

        #region Code Generation
        internal override void AcceptVisitor(CodeGeneration as1)
        {
            bool needComma = false;

            foreach (AstNode node in ChildNodes)
            {
                ST_1131AstNode node1;

                if ((node1 = node as ST_1131AstNode) != null)
                {
                    // needComma is set only after a child is emitted, so children that are not
                    // ST_1131AstNode produce neither output nor a separator.
                    if (needComma) as1.Append(", ");

                    node1.AcceptVisitor(as1);
                    needComma = true;
                }
            }
        }
        #endregion
    }
}
