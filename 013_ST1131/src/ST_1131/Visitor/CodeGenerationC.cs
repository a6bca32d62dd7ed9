using System;
using Irony.Parsing;
using System.Text;
using ST_1131.Nodes;
using Irony.Interpreter.Ast;
using ST_1131.Generator;
using static ST_1131.SymbolTable;


namespace ST_1131.Visitor
{
    /// <summary>
    /// C back end: maps the language's types to fixed-width C types and writes function names
    /// unchanged.
    /// </summary>
    public class CodeGenerationC : CodeGeneration
    {

        /// <summary>
        /// Control constructor - just calls parent class constructor - sets up stringbuilder.
        /// </summary>
        /// <param name="sb">StringBuilder that receives the output</param>
        internal CodeGenerationC(StringBuilder sb)
            : base(sb)
        {
        }



        /// <summary>
        /// This contains the mapping between the ST data format string and the correct data format string for the platform.
        /// This implementation is for C.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="long_fn">Use the wider type where the width depends on it</param>
        internal static string GetCTypeName(string type, bool long_fn)
        {
            switch (type)
            {
                case ST_1131AstNode.ST_1131TypeBool:
                    return "bool";

                case ST_1131AstNode.ST_1131TypeChar:
                    return "char";

                case ST_1131AstNode.ST_1131TypeSint:
                    return "int8_t";

                // INT, WORD and UINT widen from 16 to 32 bits when long_fn is set; the other types
                // do not change with long_fn.
                case ST_1131AstNode.ST_1131TypeInt:
                    if(!long_fn)
                        return "int16_t";
                    return "int32_t";

                case ST_1131AstNode.ST_1131TypeDint:
                    return "int32_t";

                case ST_1131AstNode.ST_1131TypeByte:
                case ST_1131AstNode.ST_1131TypeUsint:
                    return "uint8_t";

                case ST_1131AstNode.ST_1131TypeWord:
                case ST_1131AstNode.ST_1131TypeUint:
                    if(!long_fn)
                        return "uint16_t";
                    return "uint32_t";

                case ST_1131AstNode.ST_1131TypeDword:
                case ST_1131AstNode.ST_1131TypeUdint:
                    return "uint32_t";

                case ST_1131AstNode.ST_1131TypeReal:
                    return "float";

                case ST_1131AstNode.ST_1131TypeLreal:
                    return "double";


                // for 64-bit ints, ino the bit widths change.
                case ST_1131AstNode.ST_1131TypeLint:
                    return "int64_t";

                case ST_1131AstNode.ST_1131TypeLword:
                case ST_1131AstNode.ST_1131TypeUlint:
                    return "uint64_t";

                // TIME becomes time_t here, while the C# back end uses double.
                case ST_1131AstNode.ST_1131TypeTime:
                    return "time_t";

            }
            // Returns null for types not listed, such as user-defined ones, so ResolveTypeName can
            // search the symbol table.
            return null;
        }

        /// <summary>
        /// Parse data type to determine datatype to use for code generation.
        /// This will also call FindSymbol to try and detect a symbol of that name
        /// and return the type string itself if nothing found.
        /// </summary>
        /// <param name="type">Type string (i.e. node.type.value.ToString()</param>
        /// <param name="long_fn">Use the wider type where the width depends on it</param>
        internal override string ResolveTypeName(string type, bool long_fn)
        {
            string outputType = GetCTypeName(type, long_fn);
            if (outputType != null)
                return outputType;

            Symbol symbol = Generator.Generator.generator.symbolTable.FindSymbol(type);
            if (symbol != null)
                return symbol.Name;

            // An unknown name is passed through as written, unlike the C# version, which returns
            // null.
            return type;
        }

        public override void AppendFunctionName(string functionName)
        {
            Append(functionName);
        }
    }
}
