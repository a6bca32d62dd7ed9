/*
 * Parses global variable declaration lists. The constructor switches the shared ST_1131 generator
 * to the global_var_declarations_list root, the name is fixed, and the result is never treated as
 * ladder-callable.
 */
using Irony;
using Irony.Ast;
using Irony.Interpreter.Ast;
using Irony.Parsing;
using ST_1131.Generator;
using ST_1131.Nodes;
using Telvotec.EZLadder.Framework.LDObjs;

namespace Telvotec.EZLadder.ST
{
    public class GlobalVariableGenerator : Generator, IGenerator
    {
        public GlobalVariableGenerator() : base()
        {
            ST_1131.Generator.Generator.SetGrammarRoot("global_var_declarations_list");
        }

        public override string Name
        {
            get 
            {
                return "Global Variables";
            }
        }

        public override string ReturnType
        {
            get 
            {
                return null;
            }
        }

        /// <summary>
        /// Global variable lists have no pins, so this always reports not callable.
        /// </summary>
        protected override bool CheckLdCallable(ST_1131AstNode astNode)
        {
            return false;
        }
    }
}
