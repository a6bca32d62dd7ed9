/*
 * Maps an operator parse node to the matching C-family operator text and writes it with
 * surrounding spaces. Init translates "mod", "multiply", "=", "<>" and "NOT" and keeps the token
 * text for other operators. Only the C and C# generators produce output.
 */
using Irony.Parsing;
using ST_1131.Visitor;
using System.Linq;
namespace ST_1131.Nodes {
    public class InfixOperatorNode : MyExpNode {
        public InfixOperatorNode() {
        }

        public override void Init(Irony.Ast.AstContext context, Irony.Parsing.ParseTreeNode treeNode) {
            ParseTreeNode cd = null;
            // The operator is read only when the node has exactly one child; otherwise AsString is
            // left untouched.
            if (treeNode.ChildNodes.Count == 1) {
                cd = treeNode.FirstChild;
            }
            if (cd != null) {
                switch (cd.Term.Name) {
                    case "mod":
                        AsString = "%";
                        break;
                    case "multiply":
                        AsString = "*";
                        break;
                    case "+":
                        AsString = "+";
                        break;
                    case "-":
                        AsString = "-";
                        break;
                    case "=":
                        // Equality and inequality become "==" and "!=", and NOT becomes "!".
                        AsString = "==";
                        break;
                    case "<>":
                        AsString = "!=";
                        break;
                    case "NOT":
                        AsString = "!";
                        break;
                    default:
                        AsString = cd.Token.Text;
                        break;
                }
            }
        }

        internal override void AcceptVisitor(ST_1131.Visitor.CodeGeneration icode) {
            CodeGenerationCs icodecs = icode as CodeGenerationCs;
            if(icodecs!=null) {
                // The surrounding spaces keep operands and operator apart, so "a mod b" is written
                // as "a % b".
                icodecs.Append(" " + this.AsString + " ");
            } else {
                CodeGenerationC codegenc = icode as CodeGenerationC;
                if(codegenc!=null) {
                    codegenc.Append(" " + this.AsString + " ");
                }
            }
        }
    }
}
