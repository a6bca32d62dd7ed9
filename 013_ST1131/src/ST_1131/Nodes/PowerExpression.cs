/*
 * Translates the power operator into a helper call. A node with exactly three children whose
 * middle child is "**" becomes "NISHPOWER(a, b)". Any other shape falls back to the default
 * expression output.
 */
using System;
using System.Linq;

using Irony.Parsing;
using Irony.Interpreter;
using Irony.Interpreter.Ast;
using Irony.Ast;

using ST_1131.Visitor;

namespace ST_1131.Nodes
{
    public class PowerExpression : Expression
    {
        public PowerExpression()
            : base()
        {
        }

        #region Code Generation
        internal override void AcceptVisitor(CodeGeneration as1)
        {
            // power <exp1> '**' <exp2>
            if ((ChildNodes.Count == 3) && (ChildNodes[1].AsString == "**"))
            {
                string method = null;
                
                if (as1 is CodeGenerationC)
                {
                    method = "NISHPOWER";                    
                }
                else if (as1 is CodeGenerationCs)
                {
                    method = "NISHPOWER";
                }

                // Both known generators choose the same helper name. Any other generator type gets
                // an exception instead of silent output.
                if (method == null)
                {
                    throw new Exception("Unknown code generator class in AST power expression node");
                }

                as1.Append(string.Format("{0}(", method));

                ChildNodes[0].AcceptVisitor(as1);
                as1.Append(", ");
                ChildNodes[2].AcceptVisitor(as1);

                as1.Append(")");
            }
            else
            {
                base.AcceptVisitor(as1);
            }
        }

        #endregion
    }
}
