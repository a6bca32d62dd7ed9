/*
 * Generates C for a single REPEAT node through ST_1131's CodeGenerationC visitor and compares the
 * written text.
 */
using System;
using System.Reflection;
using System.Text;
using ST_1131.Nodes;
using Xunit;

namespace Toolkit.Tests.ST1131
{
    /// <summary>The code that single statement nodes write, through the C code generator.</summary>
    public class CodeGenerationTests
    {
        private static string GenerateC(ST_1131AstNode node)
        {
            var output = new StringBuilder();
            Type generatorType = Type.GetType("ST_1131.Visitor.CodeGenerationC, ST_1131", true);
            // The visitor's constructor is not public; it takes the StringBuilder that the
            // generated code is written to.
            object generator = Activator.CreateInstance(generatorType, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { output }, null);
            node.AcceptVisitor((Irony.Interpreter.Ast.IAstVisitor)generator);
            return output.ToString();
        }

        [Fact]
        public void RepeatTestsItsConditionInsideTheLoop()
        {
            var repeat = new RepeatStatementNode { statementList = new StatementListNode(), expression = new StatementListNode() };

            string nl = Environment.NewLine;
            // Empty lists leave the condition as "(  )"; the loop is while(true) and breaks when
            // that condition equals OK, so the body runs before the test.
            Assert.Equal("while ( true )" + nl + "{" + nl + "   if ( (  ) == ( OK ) )  break;" + nl + "}" + nl, GenerateC(repeat));
        }
    }
}
