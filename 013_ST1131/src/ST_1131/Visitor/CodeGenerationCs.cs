using System;
using Irony.Parsing;
using Irony.Interpreter.Ast;
using ST_1131.Generator;
using ST_1131.Nodes;
using System.Text;
using static ST_1131.SymbolTable;

namespace ST_1131.Visitor
{
    /// <summary>
    /// C# back end: PLC symbols and functions are written with a "PLC." prefix.
    /// </summary>
    public class CodeGenerationCs : CodeGeneration
    {
        /// <summary>
        /// Control constructor - just calls parent class constructor
        /// </summary>
        /// <param name="sb">StringBuilder that receives the output</param>
        internal CodeGenerationCs(StringBuilder sb)
            : base(sb)
        {
        }


        /// <summary>
        /// Initialize code to use namespaces correctly
        /// Yes, it would be cleaner/more code-protecting/etc to add these managed libs
        /// to an internal Visual Studio project rather than including these here, but this allows
        /// users to see this process.
        /// 
        /// Namespaces only need to be added once in a C# program.
        /// </summary>
        public void InitNamespace()
        {
           
            AppendLine("using System;");

            // needed for parameter passing
            AppendLine("using System.Reflection;");
           
            // needed for accessing PLC variables and symbols
            AppendLine("using Telvotec;");
          
            // opens the PLC default namespace, closed by FinalizeNamespace
            AppendLine("namespace PLCProj");
            AppendLine("{");

            // Indents everything after the using lines; FinalizeNamespace undoes this and closes
            // the namespace.
            AddTab();

        }
        /// <summary>
        /// Finalize code -- note closes PLC default namespace
        /// </summary>
        public void FinalizeNamespace()
        {
          
            RemoveTab();
            // This closing brace matches the opening namespace line written by InitNamespace.
            AppendLine("}//namespace PLCProj");
        }
        /// <summary>
        /// This contains the mapping between the ST data format string and the correct data format string for the platform.
        /// 
        /// This is done so that new IEC-61131-3 styles can easily be included or existing ones changed. 
        /// Thus, new platforms just need to define their own version of this function and then it will work.
        /// </summary>
        /// <param name="type"></param>
        public static string GetVarType2(string type)
        {
            switch (type)
            {
                case ST_1131AstNode.ST_1131TypeBool:
                    return "bool";

                case ST_1131AstNode.ST_1131TypeChar:
                    return "char";

                case ST_1131AstNode.ST_1131TypeSint:
                    return "sbyte";

                case ST_1131AstNode.ST_1131TypeInt:
                    return "short";

                case ST_1131AstNode.ST_1131TypeDint:
                    return "int";

                case ST_1131AstNode.ST_1131TypeByte:
                case ST_1131AstNode.ST_1131TypeUsint:
                    return "byte";

                case ST_1131AstNode.ST_1131TypeWord:
                case ST_1131AstNode.ST_1131TypeUint:
                    return "ushort";

                case ST_1131AstNode.ST_1131TypeDword:
                case ST_1131AstNode.ST_1131TypeUdint:
                    return "uint";

                case ST_1131AstNode.ST_1131TypeReal:
                    return "float";

                case ST_1131AstNode.ST_1131TypeLreal:
                    return "double";

                //for 64-bit ints, the bit widths change.
                case ST_1131AstNode.ST_1131TypeLint:
                    return "long";

                case ST_1131AstNode.ST_1131TypeLword:
                case ST_1131AstNode.ST_1131TypeUlint:
                    return "ulong";

                case ST_1131AstNode.ST_1131TypeTime:
                    // TIME becomes double in generated C#, but GetVarType3 has no TIME case and
                    // returns null for it.
                    return "double";

            }
            return null;
        }
        /// <summary>
        /// Returns a Type object based on the ST type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static Type GetVarType3(string type)
        {
            switch (type)
            {
                case ST_1131AstNode.ST_1131TypeBool:
                    return typeof(System.Boolean);

                case ST_1131AstNode.ST_1131TypeChar:
                    return typeof(System.Char);

                case ST_1131AstNode.ST_1131TypeSint:
                    return typeof(System.SByte);

                case ST_1131AstNode.ST_1131TypeInt:
                    return typeof(System.Int16);

                case ST_1131AstNode.ST_1131TypeDint:
                    return typeof(System.Int32);

                case ST_1131AstNode.ST_1131TypeByte:
                case ST_1131AstNode.ST_1131TypeUsint:
                    return typeof(System.Byte);

                case ST_1131AstNode.ST_1131TypeWord:
                case ST_1131AstNode.ST_1131TypeUint:
                    return typeof(System.UInt16);

                case ST_1131AstNode.ST_1131TypeDword:
                case ST_1131AstNode.ST_1131TypeUdint:
                    return typeof(System.UInt32);

                case ST_1131AstNode.ST_1131TypeReal:
                    return typeof(System.Single);

                case ST_1131AstNode.ST_1131TypeLreal:
                    return typeof(System.Double);

                //for 64-bit ints, the bit widths change.
                case ST_1131AstNode.ST_1131TypeLint:
                    return typeof(System.Int64);

                case ST_1131AstNode.ST_1131TypeLword:
                case ST_1131AstNode.ST_1131TypeUlint:
                    return typeof(System.UInt64);
            }
            return null;
        }

        /// <summary>
        /// Parse data type to determine datatype to use for code generation.
        /// This will also call FindSymbol to try and detect a symbol of that name
        /// and return null if nothing found.
        /// </summary>
        /// <param name="type">Type string (i.e. node.type.value.ToString()</param>
        /// <param name="long_fn">Not used for C#</param>
        internal override string ResolveTypeName(string type, bool long_fn)
        {
            string outputType = GetVarType2(type);
            if (outputType != null)
                return outputType;

            // Symbols found in the symbol table are qualified with the "PLC." prefix, the same as
            // function names.
            Symbol symbol = Generator.Generator.generator.symbolTable.FindSymbol(type);
            if (symbol != null)
                return "PLC." + symbol.Name;

            // Unknown type names give null here, so callers have to handle a missing type.
            return null;
        }

        public override void AppendFunctionName(string functionName)
        {
            Append(String.Format("PLC.{0}", functionName));
        }
    }
}
