/*
 * Writes a two-child unary expression as its operator followed by its operand. A NOT whose operand
 * is a variable of type BOOL is marked as boolean before the operator is written. Other shapes go
 * to the base handler.
 */
using System.Linq;
using Irony.Parsing;
using ST_1131.Visitor;

namespace ST_1131.Nodes
{
	public class UnaryExpression : Expression
	{
		public UnaryExpression()
		{
		}

		internal override void AcceptVisitor (CodeGeneration visitor)
		{
			if (this.ChildNodes.Count == 2) {
				visitor.Append ("");
				NotNode notNode;
				if ((notNode = ChildNodes [0] as NotNode) != null) {
					VariableNode variableNode = ChildNodes [1] as VariableNode;
					if (variableNode != null && variableNode.Symbol != null && variableNode.Symbol.GetTypeName() == "BOOL") {
						notNode.IsBoolExp = true;
					}
				}
				ChildNodes [0].AcceptVisitor (visitor);
				visitor.Append ("");

				ChildNodes [1].AcceptVisitor (visitor);
				visitor.Append ("");
				visitor.Append ("");
			} else {
				base.AcceptVisitor (visitor);
			}
		}
	}
}
