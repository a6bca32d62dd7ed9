/*
 * Fills a symbol table with the built-in functions for a back end that emits C, and supplies the
 * callbacks that write each of those calls as C text. AddStandardFunctions registers each entry
 * with either a fixed text template or one of the private GenerateCode* methods. A callback entry
 * is later given the code generator, the symbol, a source location and the argument nodes. Each
 * callback checks the argument count and throws with the unit name and location on a mismatch. It
 * then appends an opening text, lets each argument node emit itself through the same generator,
 * and appends a shared closing string. GenerateCodeStdFncC relies on GetConversionCast and
 * GetTruncCast, which list the same resource ids used at registration.
 */
using System;
using System.Linq;
using System.Text;
using Irony.Parsing;
using Irony.Interpreter.Ast;
using SourceLocation=Irony.Parsing.SourceLocation;
using ST_1131.Visitor;


namespace ST_1131.Generator
{
    /// <summary>
    /// The class has no fields, so everything a callback needs arrives through its parameters, and
    /// the generator object v carries the output text.
    /// </summary>
    public class GeneratorC : Generator
    {
        /// <summary>
        /// The three protected constructors only forward to the matching base constructors, so only
        /// subclasses can create this generator and all grammar setup happens in the base.
        /// </summary>
        protected GeneratorC() : base() { }
        protected GeneratorC(System.Type grammerType, string root) : base(grammerType, root) { }
        protected GeneratorC(string root) : base(root) { }

        /// <summary>
        /// Adds the built-in functions in a fixed order and never checks for names already present,
        /// so SymbolTable.AddSymbol decides what happens to a repeated name. An entry built with a
        /// string takes that string as its output template. An entry built with a method name binds
        /// a callback that produces the call text each time the function is used.
        /// </summary>
        protected override void AddStandardFunctions(SymbolTable symTbl)
        {
            {
                // Twelve elementary type names used to build the conversion entries; both loops
                // below iterate this same array, so adding a type here adds its conversions in
                // every direction.
                string[] convs = new string[] { "BOOL", "BYTE", "WORD", "DWORD", "SINT", "INT", "DINT", "USINT", "UINT", "UDINT", "REAL", "LREAL" };				// standard convertion functions

                // Each ordered pair of distinct types gives one entry named SOURCE_TO_TARGET, 12 ×
                // 11 = 132 entries. For f = REAL and f2 = INT the name is INT_TO_REAL, the
                // template is the C type name for REAL in parentheses followed by (_), the return
                // type is REAL, and the single parameter has type INT and the name _, the same
                // token the template uses for the argument.
                foreach (string f in convs)
                    foreach (string f2 in convs)
                        if (f2 != f)
                            symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(string.Format("{0}_TO_{1}", f2, f), string.Format(("({0})(_)"), ST_1131.Visitor.CodeGenerationC.GetCTypeName(f, true)), f, new SymbolTable.FunctionParamater(f2, "_")));


                // Four more entries per type, 48 in all, each named by formatting the loop's type
                // name into a template read from resources.
                foreach (string f in convs)
                {
                    // These two entries take the loop type as their argument and return a fixed
                    // type read from resources, using a cast template built from that fixed type's
                    // C name, the same shape as the pairwise conversions above.
                    symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(string.Format(ResourceStrings2.GetString(-340368039), f), string.Format(("({0})(_)"), ST_1131.Visitor.CodeGenerationC.GetCTypeName(ResourceStrings2.GetString(-340368049), true)), ResourceStrings2.GetString(-340368049), new SymbolTable.FunctionParamater(f, "_")));
                    symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(string.Format(ResourceStrings2.GetString(-340368070), f), string.Format(("({0})(_)"), ST_1131.Visitor.CodeGenerationC.GetCTypeName(ResourceStrings2.GetString(-340368087), true)), ResourceStrings2.GetString(-340368087), new SymbolTable.FunctionParamater(f, "_")));
                    // These two go the other way: they return the loop type and take the fixed
                    // types from the two lines above as their parameter, and both share one
                    // template from resources instead of a computed cast.
                    symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(string.Format(ResourceStrings2.GetString(-340368107), f), ResourceStrings2.GetString(-340368117), f, new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340368049), "_")));
                    symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(string.Format(ResourceStrings2.GetString(-340367643), f), ResourceStrings2.GetString(-340368117), f, new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340368087), "_")));

                }

                // Single-parameter entries whose call text comes entirely from resource templates;
                // apart from this first one, which returns a different type than it takes, each
                // returns the type of its own parameter.
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367656), ResourceStrings2.GetString(-340367676), ResourceStrings2.GetString(-340367692), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367705), "_")));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367727), ResourceStrings2.GetString(-340367713), ResourceStrings2.GetString(-340367753), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367753), "_")));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367775), ResourceStrings2.GetString(-340367764), ResourceStrings2.GetString(-340367692), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367692), "_")));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367781), ResourceStrings2.GetString(-340367808), ResourceStrings2.GetString(-340367692), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367692), "_")));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367794), ResourceStrings2.GetString(-340367820), ResourceStrings2.GetString(-340367692), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367692), "_")));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367840), ResourceStrings2.GetString(-340367826), ResourceStrings2.GetString(-340367692), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367692), "_")));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367852), ResourceStrings2.GetString(-340367870), ResourceStrings2.GetString(-340367692), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367692), "_")));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367864), ResourceStrings2.GetString(-340367370), ResourceStrings2.GetString(-340367692), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367692), "_")));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367364), ResourceStrings2.GetString(-340367382), ResourceStrings2.GetString(-340367692), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367692), "_")));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367408), ResourceStrings2.GetString(-340367393), ResourceStrings2.GetString(-340367692), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367692), "_")));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367414), ResourceStrings2.GetString(-340367439), ResourceStrings2.GetString(-340367692), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367692), "_")));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367428), ResourceStrings2.GetString(-340367445), ResourceStrings2.GetString(-340367692), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367692), "_")));

                // A two-parameter template entry whose two parameters and return value all share
                // one type.
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367466), ResourceStrings2.GetString(-340367459), ResourceStrings2.GetString(-340367753), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367753), ResourceStrings2.GetString(-340367477)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367753), ResourceStrings2.GetString(-340367503))));

                // These four entries share GenerateCode1VarC, which insists on exactly two
                // arguments; they have the same return type and parameter declarations and differ
                // only in name, which the callback writes into the call.
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367489), GenerateCode1VarC, ResourceStrings2.GetString(-340367515), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367515), ResourceStrings2.GetString(-340367529)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367705), ResourceStrings2.GetString(-340367524))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367548), GenerateCode1VarC, ResourceStrings2.GetString(-340367515), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367515), ResourceStrings2.GetString(-340367529)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367705), ResourceStrings2.GetString(-340367524))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367566), GenerateCode1VarC, ResourceStrings2.GetString(-340367515), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367515), ResourceStrings2.GetString(-340367529)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367705), ResourceStrings2.GetString(-340367524))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367560), GenerateCode1VarC, ResourceStrings2.GetString(-340367515), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367515), ResourceStrings2.GetString(-340367529)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367705), ResourceStrings2.GetString(-340367524))));

                // These entries use callbacks that write the function name followed by the
                // argument list. GenerateCodeConvC requires exactly three arguments.
                // GenerateCodeNVarCinH requires at least two.
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367578), GenerateCodeConvC, ResourceStrings2.GetString(-340367572), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367590), ResourceStrings2.GetString(-340367615)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367572), ResourceStrings2.GetString(-340367607)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367572), ResourceStrings2.GetString(-340367477))));
                // Declared with two parameters, but GenerateCodeNVarCinH itself accepts any count
                // from two up and writes all of them.
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340369161), GenerateCodeNVarCinH, ResourceStrings2.GetString(-340369155), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369155), ResourceStrings2.GetString(-340367607)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369155), ResourceStrings2.GetString(-340367477))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340369194), GenerateCodeNVarCinH, ResourceStrings2.GetString(-340369155), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369155), ResourceStrings2.GetString(-340367607)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369155), ResourceStrings2.GetString(-340367477))));
                // Three declared parameters, matching the exact count GenerateCodeConvC demands.
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340369188), GenerateCodeConvC, ResourceStrings2.GetString(-340369155), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369155), ResourceStrings2.GetString(-340369208)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369155), ResourceStrings2.GetString(-340367529)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369155), ResourceStrings2.GetString(-340369231))));
                // Three parameters, the first of a different type from the other two and from the
                // return type.
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340369218), GenerateCodeNVarCinH, ResourceStrings2.GetString(-340367572), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367705), ResourceStrings2.GetString(-340369244)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367572), ResourceStrings2.GetString(-340367607)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367572), ResourceStrings2.GetString(-340367477))));

                // The GenerateCodeVarParamC entries are told apart inside that method by comparing
                // symbol.Name with these same resource ids, so a name changed here without the
                // matching branch there makes the callback return false. This one-parameter entry
                // takes the branch that also accepts a call with no argument list.
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340369236), GenerateCodeVarParamC, ResourceStrings2.GetString(-340367705), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369254), ResourceStrings2.GetString(-340367529))));
                // This entry, the next one and the last entry of this group take the two-argument
                // branch, which also accepts a call with no argument list.
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340369269), GenerateCodeVarParamC, ResourceStrings2.GetString(-340369254), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369254), ResourceStrings2.GetString(-340367529)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367705), ResourceStrings2.GetString(-340369290))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340369282), GenerateCodeVarParamC, ResourceStrings2.GetString(-340369254), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369254), ResourceStrings2.GetString(-340367529)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367705), ResourceStrings2.GetString(-340369290))));
                // Three-parameter entry handled by the three-argument branch, together with the
                // two entries after the next one.
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340369302), GenerateCodeVarParamC, ResourceStrings2.GetString(-340369254), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369254), ResourceStrings2.GetString(-340367529)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367705), ResourceStrings2.GetString(-340369290)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367705), ResourceStrings2.GetString(-340369328))));
                // Declares two parameters, but its branch accepts two or more arguments and writes
                // their count before them.
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340369320), GenerateCodeVarParamC, ResourceStrings2.GetString(-340369254), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369254), ResourceStrings2.GetString(-340367529)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369254), ResourceStrings2.GetString(-340367529))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340369339), GenerateCodeVarParamC, ResourceStrings2.GetString(-340369254), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369254), ResourceStrings2.GetString(-340367477)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369254), ResourceStrings2.GetString(-340367503)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367705), ResourceStrings2.GetString(-340369328))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340369354), GenerateCodeVarParamC, ResourceStrings2.GetString(-340369254), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369254), ResourceStrings2.GetString(-340367529)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367705), ResourceStrings2.GetString(-340369290)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367705), ResourceStrings2.GetString(-340369328))));
                // The only four-parameter entry here; its branch requires exactly four arguments
                // and uses a different separator after the first.
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340369373), GenerateCodeVarParamC, ResourceStrings2.GetString(-340369254), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369254), ResourceStrings2.GetString(-340367477)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369254), ResourceStrings2.GetString(-340367503)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367705), ResourceStrings2.GetString(-340369290)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367705), ResourceStrings2.GetString(-340369328))));
                // Returns a different type from its two parameters and shares the two-argument
                // branch with the entries near the top of this group.
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340369363), GenerateCodeVarParamC, ResourceStrings2.GetString(-340367705), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369254), ResourceStrings2.GetString(-340367477)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369254), ResourceStrings2.GetString(-340367503))));

                // Two-parameter entries bound to GenerateCodeStdFncC; each name here is listed in
                // GetConversionCast, which supplies the C function written in its place. Both
                // parameter declarations are identical across the group; only the name and return
                // type vary.
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340369384), GenerateCodeStdFncC, ResourceStrings2.GetString(-340367983), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340368938), GenerateCodeStdFncC, ResourceStrings2.GetString(-340367931), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340368953), GenerateCodeStdFncC, ResourceStrings2.GetString(-340367877), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340368971), GenerateCodeStdFncC, ResourceStrings2.GetString(-340367972), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340368984), GenerateCodeStdFncC, ResourceStrings2.GetString(-340367949), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340368994), GenerateCodeStdFncC, ResourceStrings2.GetString(-340367898), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340369011), GenerateCodeStdFncC, ResourceStrings2.GetString(-340367992), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340369056), GenerateCodeStdFncC, ResourceStrings2.GetString(-340367938), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340369066), GenerateCodeStdFncC, ResourceStrings2.GetString(-340367918), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920))));
                // This entry and the next return the two fixed types used in the per-type loop,
                // and GetConversionCast gives each of them a cast of its own instead of sharing
                // one with two other names.
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340369083), GenerateCodeStdFncC, ResourceStrings2.GetString(-340368049), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340369093), GenerateCodeStdFncC, ResourceStrings2.GetString(-340368087), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920))));
                // The second half repeats the first half's return types in the same order under
                // different names, and GetConversionCast maps it to a separate set of casts.
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340369106), GenerateCodeStdFncC, ResourceStrings2.GetString(-340367983), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340369124), GenerateCodeStdFncC, ResourceStrings2.GetString(-340367931), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340369139), GenerateCodeStdFncC, ResourceStrings2.GetString(-340367877), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340368669), GenerateCodeStdFncC, ResourceStrings2.GetString(-340367972), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340368682), GenerateCodeStdFncC, ResourceStrings2.GetString(-340367949), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340368700), GenerateCodeStdFncC, ResourceStrings2.GetString(-340367898), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340368709), GenerateCodeStdFncC, ResourceStrings2.GetString(-340367992), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340368722), GenerateCodeStdFncC, ResourceStrings2.GetString(-340367938), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340368740), GenerateCodeStdFncC, ResourceStrings2.GetString(-340367918), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340368781), GenerateCodeStdFncC, ResourceStrings2.GetString(-340368049), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340368799), GenerateCodeStdFncC, ResourceStrings2.GetString(-340368087), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920))));

                // Three-parameter entries bound to GenerateCodeStdFncC with an empty return type;
                // each name is listed in GetTruncCast. The first two parameters are the same as in
                // the group above, and the third parameter's type runs through the same eleven
                // types in the same order, twice.
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340368812), GenerateCodeStdFncC, string.Empty, new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367983), ResourceStrings2.GetString(-340368820))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340368838), GenerateCodeStdFncC, string.Empty, new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367931), ResourceStrings2.GetString(-340368820))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340368851), GenerateCodeStdFncC, string.Empty, new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367877), ResourceStrings2.GetString(-340368820))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340368891), GenerateCodeStdFncC, string.Empty, new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367972), ResourceStrings2.GetString(-340368820))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340368414), GenerateCodeStdFncC, string.Empty, new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368820))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340368422), GenerateCodeStdFncC, string.Empty, new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367898), ResourceStrings2.GetString(-340368820))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340368461), GenerateCodeStdFncC, string.Empty, new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367992), ResourceStrings2.GetString(-340368820))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340368472), GenerateCodeStdFncC, string.Empty, new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367938), ResourceStrings2.GetString(-340368820))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340368512), GenerateCodeStdFncC, string.Empty, new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367918), ResourceStrings2.GetString(-340368820))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340368519), GenerateCodeStdFncC, string.Empty, new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340368049), ResourceStrings2.GetString(-340368820))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340368559), GenerateCodeStdFncC, string.Empty, new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340368087), ResourceStrings2.GetString(-340368820))));
                // Second pass over the same third-parameter types under different names, matched
                // by a second set of casts in GetTruncCast.
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340368562), GenerateCodeStdFncC, string.Empty, new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367983), ResourceStrings2.GetString(-340368820))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340368602), GenerateCodeStdFncC, string.Empty, new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367931), ResourceStrings2.GetString(-340368820))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340368615), GenerateCodeStdFncC, string.Empty, new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367877), ResourceStrings2.GetString(-340368820))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340366095), GenerateCodeStdFncC, string.Empty, new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367972), ResourceStrings2.GetString(-340368820))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340366098), GenerateCodeStdFncC, string.Empty, new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368820))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340366138), GenerateCodeStdFncC, string.Empty, new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367898), ResourceStrings2.GetString(-340368820))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340366145), GenerateCodeStdFncC, string.Empty, new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367992), ResourceStrings2.GetString(-340368820))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340366188), GenerateCodeStdFncC, string.Empty, new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367938), ResourceStrings2.GetString(-340368820))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340366196), GenerateCodeStdFncC, string.Empty, new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367918), ResourceStrings2.GetString(-340368820))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340366235), GenerateCodeStdFncC, string.Empty, new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340368049), ResourceStrings2.GetString(-340368820))));
                symTbl.AddSymbol(new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340366243), GenerateCodeStdFncC, string.Empty, new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340369394), ResourceStrings2.GetString(-340368925)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340368920)), new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340368087), ResourceStrings2.GetString(-340368820))));

                // Reused holder for entries that need a Description assigned after construction.
                SymbolTable.SymbolStandardFunction tsf;

                // Five-parameter entry bound to GenerateCodeTruncC. This constructor overload
                // takes an extra string after the return type, and each parameter takes a third
                // string. GenerateCodeTruncC demands five arguments only for names ending in its
                // resource suffix and three otherwise, so this name must carry that suffix for the
                // declaration and the callback to agree.
                tsf = new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340366278), GenerateCodeTruncC, ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340366317),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340366322), ResourceStrings2.GetString(-340365833)),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340365888), ResourceStrings2.GetString(-340365875)),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340365928), ResourceStrings2.GetString(-340365965), ResourceStrings2.GetString(-340365959)),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340366008), ResourceStrings2.GetString(-340366027)),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340366070), ResourceStrings2.GetString(-340365584)));
                // Description is set after construction, and only then is the finished symbol
                // added.
                tsf.Description = ResourceStrings2.GetString(-340365614);
                symTbl.AddSymbol(tsf);

                // Same parameter types and names as the previous entry, with a different name,
                // extra string and parameter texts.
                tsf = new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340365662), GenerateCodeTruncC, ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340365672),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340366322), ResourceStrings2.GetString(-340365833)),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340365888), ResourceStrings2.GetString(-340365702)),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340365928), ResourceStrings2.GetString(-340365965), ResourceStrings2.GetString(-340365757)),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340366008), ResourceStrings2.GetString(-340365778)),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340366070), ResourceStrings2.GetString(-340365315)));
                tsf.Description = ResourceStrings2.GetString(-340365348);
                symTbl.AddSymbol(tsf);

                // Three-parameter variant for GenerateCodeTruncC; its third argument is the one
                // that callback inspects for a string variable to pick the alternative call form.
                tsf = new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340365402), GenerateCodeTruncC, ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340366317),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340366322), ResourceStrings2.GetString(-340365833)),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340365888), ResourceStrings2.GetString(-340365875)),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367572), ResourceStrings2.GetString(-340365414), ResourceStrings2.GetString(-340365439)));
                tsf.Description = ResourceStrings2.GetString(-340365466);
                symTbl.AddSymbol(tsf);

                // Same three-parameter shape as the previous entry, reusing the extra string of
                // the second five-parameter entry.
                tsf = new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340365501), GenerateCodeTruncC, ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340365672),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340366322), ResourceStrings2.GetString(-340365833)),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340365888), ResourceStrings2.GetString(-340365702)),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367572), ResourceStrings2.GetString(-340365414), ResourceStrings2.GetString(-340365516)));
                tsf.Description = ResourceStrings2.GetString(-340365566);
                symTbl.AddSymbol(tsf);

                // Bound to GenerateCodeVarParamC, whose branch for this name needs at least two
                // arguments and writes any beyond the second after plain commas, so the third
                // declared parameter is passed as an ordinary trailing argument.
                tsf = new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340367106), GenerateCodeVarParamC, ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340367152),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367179), ResourceStrings2.GetString(-340365965), ResourceStrings2.GetString(-340367194)),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367179), ResourceStrings2.GetString(-340367247), ResourceStrings2.GetString(-340367262)),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367572), ResourceStrings2.GetString(-340367274), ResourceStrings2.GetString(-340367268)));
                tsf.Description = ResourceStrings2.GetString(-340367345);
                symTbl.AddSymbol(tsf);

                // Seven-parameter entry for GenerateCodeXX_TOC, matching the exact count that
                // method demands for this name; this constructor call has no extra string between
                // the return type and the parameters.
                tsf = new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340366896), GenerateCodeXX_TOC, ResourceStrings2.GetString(-340366928),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367938), ResourceStrings2.GetString(-340366913), ResourceStrings2.GetString(-340366934)),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340366988), ResourceStrings2.GetString(-340367006)),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340366994), ResourceStrings2.GetString(-340367020)),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340367029), ResourceStrings2.GetString(-340367056)),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340367065), ResourceStrings2.GetString(-340367060)),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340367080), ResourceStrings2.GetString(-340367098)),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340366608), ResourceStrings2.GetString(-340366594)));
                tsf.Description = ResourceStrings2.GetString(-340366616);
                symTbl.AddSymbol(tsf);

                // The eight-parameter counterpart, with one more parameter inserted in the middle
                // of the list; GenerateCodeXX_TOC requires exactly eight arguments for this name.
                tsf = new SymbolTable.SymbolStandardFunction(ResourceStrings2.GetString(-340366671), GenerateCodeXX_TOC, ResourceStrings2.GetString(-340366928),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367938), ResourceStrings2.GetString(-340366913), ResourceStrings2.GetString(-340366703)),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340366988), ResourceStrings2.GetString(-340366719)),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340366994), ResourceStrings2.GetString(-340366751)),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340367029), ResourceStrings2.GetString(-340366776)),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340366829), ResourceStrings2.GetString(-340366818)),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340367065), ResourceStrings2.GetString(-340366368)),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340367080), ResourceStrings2.GetString(-340366400)),
                    new SymbolTable.FunctionParamater(ResourceStrings2.GetString(-340367949), ResourceStrings2.GetString(-340366608), ResourceStrings2.GetString(-340366426)));
                tsf.Description = ResourceStrings2.GetString(-340366460);
                symTbl.AddSymbol(tsf);
            }
        }
        /// <summary>
        /// Registers no function blocks for this back end.
        /// </summary>
        protected override void AddStandardFunctionBlocks(SymbolTable symTbl)
        {
        }

        /// <summary>
        /// Each call creates a new CodeGenerationC over the caller's builder, so the generated text
        /// goes straight into sb and no generator state is kept between calls.
        /// </summary>
        internal override ST_1131.Visitor.CodeGeneration GetCodeGeneration(StringBuilder sb)
        {
            return new CodeGenerationC(sb);
        }
        /// <summary>
        /// Returns false for every input without touching sb.
        /// </summary>
        public override bool Compile(StringBuilder sb)
        {
            return false;
        }

        /// <summary>
        /// Ignores refAsms and defers to the single-argument overload, so it also returns false.
        /// </summary>
        public override bool Compile(StringBuilder sb, params string[] refAsms)
        {
            return Compile(sb);
        }

        /// <summary>
        /// Writes name(first,second) between the shared prefix and closing strings. The argument
        /// nodes emit their own code through v, so nested calls are written in place. A null list
        /// or any count other than two throws before anything is appended, so a rejected call
        /// leaves the output unchanged.
        /// </summary>
        private bool GenerateCode1VarC(ST_1131.Visitor.CodeGeneration v, SymbolTable.SymbolStandardFunction symbol, SourceLocation loc, AstNodeList Vars)
        {
            if (Vars == null || Vars.Count != 2)
                throw new Exception(string.Format("Error generating code for [{0}]. Expected 2 variables. Function / FB declared as [{1}].", v.CurrentProgOrgUnit.Name, loc.ToUiString()));

            // Add function name
            v.Append(ResourceStrings2.GetString(-340364071) + symbol.Name + "(");


            // The visits run in output order: the first argument is fully written before the comma
            // and the second argument.
            Vars[0].AcceptVisitor(v);
            v.Append(",");
            Vars[1].AcceptVisitor(v);

            // Closes the call with the same closing string that every callback in this class uses.
            v.Append(ResourceStrings2.GetString(-340366565));
            return true;
        }
        /// <summary>
        /// This writes the prefix, the symbol name and then every argument, comma-separated. The
        /// count check allows exactly three arguments, so the loop always runs three times.
        /// </summary>
        private bool GenerateCodeConvC(ST_1131.Visitor.CodeGeneration v, SymbolTable.SymbolStandardFunction symbol, SourceLocation loc, AstNodeList Vars)
        {
            // The message names the current program unit and the call's source location;
            // v.CurrentProgOrgUnit is read only on this error path.
            if (Vars == null || Vars.Count != 3)
                throw new Exception(string.Format("Error generating code for [{0}]. Expected 3 variables. Function / FB declared as [{1}].", v.CurrentProgOrgUnit.Name, loc.ToUiString()));

            // Add function name
            v.Append(ResourceStrings2.GetString(-340364071) + symbol.Name + "(");

            for (int i = 0; i < Vars.Count; i++)
            {
                if (i > 0)
                    v.Append(",");

                // Each argument node appends its own code to v, so the order of Vars is the order
                // in the output.
                Vars[i].AcceptVisitor(v);
            }
            v.Append(ResourceStrings2.GetString(-340366565));
            return true;
        }
        /// <summary>
        /// Same output shape as GenerateCodeConvC but with no upper limit: any list of two or more
        /// arguments is written in order, so four arguments give name(a,b,c,d) between the shared
        /// prefix and closing strings. A single argument or a null list throws.
        /// </summary>
        private bool GenerateCodeNVarCinH(ST_1131.Visitor.CodeGeneration v, SymbolTable.SymbolStandardFunction symbol, SourceLocation loc, AstNodeList Vars)
        {
            if (Vars == null || Vars.Count < 2)
                throw new Exception(string.Format("Error generating code for [{0}]. Expected 2 minimum variables. Function / FB declared as [{1}].", v.CurrentProgOrgUnit.Name, loc.ToUiString()));

            // Add function name
            v.Append(ResourceStrings2.GetString(-340364071) + symbol.Name + "(");

            for (int i = 0; i < Vars.Count; i++)
            {
                if (i > 0)
                    v.Append(",");

                Vars[i].AcceptVisitor(v);
            }
            v.Append(ResourceStrings2.GetString(-340366565));
            return true;
        }
        /// <summary>
        /// Handles two families, chosen by a prefix test on the symbol name. Names with the prefix
        /// need two arguments and take their C function from GetConversionCast; all other names
        /// need three and use GetTruncCast. In both families the first argument is written twice,
        /// once as a plain argument and again framed by two resource strings. For a,b the call
        /// reads fn(a&lt;text&gt;a&lt;text&gt;,b) between the shared prefix and closing strings.
        /// </summary>
        private bool GenerateCodeStdFncC(ST_1131.Visitor.CodeGeneration v, SymbolTable.SymbolStandardFunction symbol, SourceLocation loc, AstNodeList Vars)
        {
            string fn;
            // The prefix test decides both the expected argument count and which lookup supplies
            // the function name.
            if (symbol.Name.StartsWith(ResourceStrings2.GetString(-340364175)))
            {
                if (Vars == null || Vars.Count != 2)
                    throw new Exception(string.Format("Error generating code for [{0}]. Expected 2 variables. Function / FB declared as [{1}].", v.CurrentProgOrgUnit.Name, loc.ToUiString()));

                // A name with the prefix that GetConversionCast does not list returns false here,
                // after the count check but before any text is written.
                fn = GetConversionCast(symbol.Name);
                if (fn == null)
                    return false;

                v.Append(ResourceStrings2.GetString(-340364071) + fn + "(");

                for (int i = 0; i < Vars.Count; i++)
                {
                    if (i > 0)
                        v.Append(",");

                    // This visit writes the first argument's code, and the second visit below
                    // writes it again, so whatever that expression contains appears twice in the
                    // output.
                    Vars[i].AcceptVisitor(v);
                    // Only the first argument gets the extra framed copy; later arguments are
                    // written once.
                    if (i == 0)
                    {
                        v.Append(ResourceStrings2.GetString(-340363827));

                        Vars[i].AcceptVisitor(v);
                        v.Append(ResourceStrings2.GetString(-340363869));
                    }
                }
                v.Append(ResourceStrings2.GetString(-340366565));
                return true;
            }

            // Every name without the prefix is treated as the three-argument form; this error text
            // comes from resources, unlike the inline message in the branch above.
            if (Vars == null || Vars.Count != 3)
                throw new Exception(string.Format(ResourceStrings2.GetString(-340363881), v.CurrentProgOrgUnit.Name, loc.ToUiString()));

            // A name that GetTruncCast does not list returns false with nothing written.
            fn = GetTruncCast(symbol.Name);
            if (fn == null)
                return false;

            v.Append(ResourceStrings2.GetString(-340364071) + fn + "(");

            // Same framing as the two-argument branch: the first argument is written twice, the
            // second and third once each.
            for (int i = 0; i < Vars.Count; i++)
            {
                if (i > 0)
                    v.Append(",");

                Vars[i].AcceptVisitor(v);
                if (i == 0)
                {
                    v.Append(ResourceStrings2.GetString(-340363827));

                    Vars[i].AcceptVisitor(v);
                    v.Append(ResourceStrings2.GetString(-340363869));
                }
            }
            v.Append(ResourceStrings2.GetString(-340366565));
            return true;
        }

        /// <summary>
        /// Compares name with the resource string for each id in turn, using ordinal,
        /// case-sensitive equality, and stops at the first match; an empty id list returns false.
        /// The strings are looked up again on every call.
        /// </summary>
        private static bool IsNamed(string name, params int[] nameIds)
        {
            foreach (int id in nameIds)
                if (name == ResourceStrings2.GetString(id))
                    return true;
            return false;
        }

        /// <summary>
        /// Maps a two-argument conversion name to the C function text written in its place. All 22
        /// names registered in the two-parameter GenerateCodeStdFncC group appear here, in six
        /// groups of three and four single names, giving ten casts. The ids are the ones used at
        /// registration, so the two lists must change together. A null or unknown name gives null,
        /// which GenerateCodeStdFncC turns into a false return.
        /// </summary>
        private static string GetConversionCast(string name)
        {
            if (name == null)
                return null;
            // Tests run top to bottom and the first match wins; each id appears only once in this
            // method, so the order affects only how many comparisons are made.
            if (IsNamed(name, -340369384, -340368938, -340368953))
                return ResourceStrings2.GetString(-340364161);
            if (IsNamed(name, -340368971, -340368984, -340368994))
                return ResourceStrings2.GetString(-340364179);
            if (IsNamed(name, -340369011, -340369056, -340369066))
                return ResourceStrings2.GetString(-340364221);
            // Single-name cases: this name and the next each get a cast of their own.
            if (IsNamed(name, -340369083))
                return ResourceStrings2.GetString(-340364239);
            if (IsNamed(name, -340369093))
                return ResourceStrings2.GetString(-340364250);
            // The second half of the names is mapped in the same grouping to its own set of casts.
            if (IsNamed(name, -340369106, -340369124, -340369139))
                return ResourceStrings2.GetString(-340364268);
            if (IsNamed(name, -340368669, -340368682, -340368700))
                return ResourceStrings2.GetString(-340364278);
            if (IsNamed(name, -340368709, -340368722, -340368740))
                return ResourceStrings2.GetString(-340363784);
            if (IsNamed(name, -340368781))
                return ResourceStrings2.GetString(-340363794);
            if (IsNamed(name, -340368799))
                return ResourceStrings2.GetString(-340363809);
            return null;
        }

        /// <summary>
        /// Counterpart of GetConversionCast for the three-parameter group. It uses the same pattern
        /// of six triples and four single names over 22 ids, all of them names registered with an
        /// empty return type. It returns null for a null or unlisted name.
        /// </summary>
        private static string GetTruncCast(string name)
        {
            if (name == null)
                return null;
            if (IsNamed(name, -340368812, -340368838, -340368851))
                return ResourceStrings2.GetString(-340363949);
            if (IsNamed(name, -340368891, -340368414, -340368422))
                return ResourceStrings2.GetString(-340363958);
            if (IsNamed(name, -340368461, -340368472, -340368512))
                return ResourceStrings2.GetString(-340363971);
            if (IsNamed(name, -340368519))
                return ResourceStrings2.GetString(-340364012);
            if (IsNamed(name, -340368559))
                return ResourceStrings2.GetString(-340364018);
            // Second set of names, mapped in the same grouping to their own casts.
            if (IsNamed(name, -340368562, -340368602, -340368615))
                return ResourceStrings2.GetString(-340363551);
            if (IsNamed(name, -340366095, -340366098, -340366138))
                return ResourceStrings2.GetString(-340363560);
            if (IsNamed(name, -340366145, -340366188, -340366196))
                return ResourceStrings2.GetString(-340363597);
            if (IsNamed(name, -340366235))
                return ResourceStrings2.GetString(-340363606);
            if (IsNamed(name, -340366243))
                return ResourceStrings2.GetString(-340363620);
            return null;
        }


        /// <summary>
        /// Requires five arguments when the name ends with a resource suffix and three otherwise; a
        /// null list throws in either case, with the same resource message. It then writes the call
        /// under the symbol's own name. For a three-argument call whose third argument is a string
        /// variable, it switches to an alternative opening text and puts an extra text before the
        /// third argument.
        /// </summary>
        private bool GenerateCodeTruncC(ST_1131.Visitor.CodeGeneration v, SymbolTable.SymbolStandardFunction symbol, SourceLocation loc, AstNodeList Vars)
        {
            if (symbol.Name.EndsWith(ResourceStrings2.GetString(-340363657)))
            {
                if (Vars == null || Vars.Count != 5)
                    throw new Exception(string.Format(ResourceStrings2.GetString(-340363677), v.CurrentProgOrgUnit.Name, loc.ToUiString()));
            }
            else if (Vars == null || Vars.Count != 3)
                throw new Exception(string.Format(ResourceStrings2.GetString(-340363677), v.CurrentProgOrgUnit.Name, loc.ToUiString()));

            // Only a three-argument call can set this, so five-argument calls are always written
            // in the plain form.
            bool convTruncString = false;

            // The third argument qualifies only when its node has exactly one child and that child
            // is a VariableNode; any other node shape keeps the plain form.
            if (Vars.Count == 3 && Vars[2].ChildNodes.Count == 1 && Vars[2].ChildNodes[0] is ST_1131.Nodes.VariableNode)
            {
                ST_1131.Nodes.VariableNode vn = Vars[2].ChildNodes[0] as ST_1131.Nodes.VariableNode;
                // The as-cast admits symbols of other kinds: anything that is not a
                // SymbolVariable, or a variable that is not a string, leaves the flag false.
                SymbolTable.SymbolVariable sv = vn.Symbol as SymbolTable.SymbolVariable;
                if (sv != null && sv.IsString)
                {
                    convTruncString = true;
                }
            }

            // In the string case the text after the name comes from resources instead of a plain
            // opening parenthesis.
            if (convTruncString)
                v.Append(ResourceStrings2.GetString(-340364071) + symbol.Name + ResourceStrings2.GetString(-340363714));
            else
                v.Append(ResourceStrings2.GetString(-340364071) + symbol.Name + "(");

            // Both forms share this loop; only the third position can receive the extra text.
            for (int i = 0; i < Vars.Count; i++)
            {
                if (i > 0)
                    v.Append(",");

                // The extra text goes after the comma and directly before the third argument, so
                // for a,b,s the output reads name<open>a,b,<text>s between the shared prefix and
                // closing strings.
                if (i == 2)
                {
                    if (convTruncString)
                    {
                        v.Append(ResourceStrings2.GetString(-340363736));
                    }
                }
                Vars[i].AcceptVisitor(v);

            }
            v.Append(ResourceStrings2.GetString(-340366565));
            return true;
        }

        /// <summary>
        /// Dispatches on symbol.Name, compared with the resource ids used at registration, to one
        /// of several output shapes, each with its own argument-count rule. Each branch writes its
        /// own opening text, then the arguments with their separators, then the shared closing
        /// string. None of the branches writes symbol.Name itself. A name that matches no branch
        /// returns false without writing anything.
        /// </summary>
        private bool GenerateCodeVarParamC(ST_1131.Visitor.CodeGeneration v, SymbolTable.SymbolStandardFunction symbol, SourceLocation loc, AstNodeList Vars)
        {
            // One-argument form; a call with no argument list at all is accepted and written as
            // fixed text instead.
            if (symbol.Name == ResourceStrings2.GetString(-340369236))
            {
                // A null list means the call had no argument list; only this branch and the next
                // one treat that as valid.
                if (Vars == null)
                {
                    v.Append(ResourceStrings2.GetString(-340363760));
                    return true;
                }
                // From here exactly one argument is required; an empty list or two arguments
                // throw.
                if (Vars == null || Vars.Count != 1)
                    throw new Exception(string.Format("Error generating code for [{0}]. Expected () variables. Function / FB declared as [{1}].", v.CurrentProgOrgUnit.Name, loc.ToUiString()));

                // This opening text takes the place of both the name and the parenthesis.
                v.Append(ResourceStrings2.GetString(-340363317));
                Vars[0].AcceptVisitor(v);

                v.Append(ResourceStrings2.GetString(-340366565));
                return true;
            }
            else if (symbol.Name == ResourceStrings2.GetString(-340369269) || symbol.Name == ResourceStrings2.GetString(-340369282) || symbol.Name == ResourceStrings2.GetString(-340369363))
            {
                // no params call
                if (Vars == null)
                {
                    // Each of the three names has its own fixed text for the call without
                    // arguments.
                    if (symbol.Name == ResourceStrings2.GetString(-340369269))
                        v.Append(ResourceStrings2.GetString(-340363350));
                    else if (symbol.Name == ResourceStrings2.GetString(-340369282))
                        v.Append(ResourceStrings2.GetString(-340363382));
                    else if (symbol.Name == ResourceStrings2.GetString(-340369363))
                        v.Append(ResourceStrings2.GetString(-340363413));
                    return true;
                }

                // With a list present, exactly two arguments are needed.
                if (Vars == null || Vars.Count != 2)
                    throw new Exception(string.Format("Error generating code for [{0}]. Expected 2 variables. Function / FB declared as [{1}].", v.CurrentProgOrgUnit.Name, loc.ToUiString()));


                // Per-name opening text, then the first argument, a separator string from
                // resources that differs from the plain comma used elsewhere, and then the second
                // argument.
                if (symbol.Name == ResourceStrings2.GetString(-340369269))
                    v.Append(ResourceStrings2.GetString(-340363446));
                else if (symbol.Name == ResourceStrings2.GetString(-340369282))
                    v.Append(ResourceStrings2.GetString(-340363477));
                else if (symbol.Name == ResourceStrings2.GetString(-340369363))
                    v.Append(ResourceStrings2.GetString(-340363511));

                Vars[0].AcceptVisitor(v);
                v.Append(ResourceStrings2.GetString(-340365079));
                Vars[1].AcceptVisitor(v);

                v.Append(ResourceStrings2.GetString(-340366565));
                return true;

            }
            else if (symbol.Name == ResourceStrings2.GetString(-340369302) || symbol.Name == ResourceStrings2.GetString(-340369339) || symbol.Name == ResourceStrings2.GetString(-340369354))
            {
                // Three-argument branch; it uses the resource error text shared with
                // GenerateCodeStdFncC.
                if (Vars == null || Vars.Count != 3)
                    throw new Exception(string.Format(ResourceStrings2.GetString(-340363881), v.CurrentProgOrgUnit.Name, loc.ToUiString()));

                // These are separate if statements rather than else-if, so all three are tested;
                // the opening text is written once as long as the three resource names differ.
                if (symbol.Name == ResourceStrings2.GetString(-340369302))
                    v.Append(ResourceStrings2.GetString(-340365103));
                if (symbol.Name == ResourceStrings2.GetString(-340369339))
                    v.Append(ResourceStrings2.GetString(-340365135));
                if (symbol.Name == ResourceStrings2.GetString(-340369354))
                    v.Append(ResourceStrings2.GetString(-340365164));

                // Both separators are the same resource string used by the two-argument branch.
                Vars[0].AcceptVisitor(v);
                v.Append(ResourceStrings2.GetString(-340365079));
                Vars[1].AcceptVisitor(v);
                v.Append(ResourceStrings2.GetString(-340365079));
                Vars[2].AcceptVisitor(v);

                v.Append(ResourceStrings2.GetString(-340366565));
                return true;
            }
            else if (symbol.Name == ResourceStrings2.GetString(-340369320))
            {
                // Variadic branch: any count of two or more arguments is accepted.
                if (Vars == null || Vars.Count < 2)
                    throw new Exception(string.Format("Error generating code for [{0}]. Expected 2 minimum variables. Function / FB declared as [{1}].", v.CurrentProgOrgUnit.Name, loc.ToUiString()));

                v.Append(ResourceStrings2.GetString(-340365189));
                // The argument count is formatted into a resource template before the arguments,
                // so the emitted code carries the count explicitly; with four arguments the value
                // 4 is inserted.
                v.Append(string.Format(ResourceStrings2.GetString(-340365218), Vars.Count));

                for (int i = 0; i < Vars.Count; i++)
                {
                    if (i > 0)
                        v.Append(",");

                    // Every argument, including the first, is preceded by the same resource text,
                    // with a comma between arguments: for a,b the output is <text>a,<text>b.
                    v.Append(ResourceStrings2.GetString(-340366526));
                    Vars[i].AcceptVisitor(v);
                }
                v.Append(ResourceStrings2.GetString(-340366565));
                return true;

            }
            else if (symbol.Name == ResourceStrings2.GetString(-340369373))
            {
                // Exactly four arguments are required; the error text comes from resources.
                if (Vars == null || Vars.Count != 4)
                    throw new Exception(string.Format(ResourceStrings2.GetString(-340365238), v.CurrentProgOrgUnit.Name, loc.ToUiString()));

                v.Append(ResourceStrings2.GetString(-340365311));
                Vars[0].AcceptVisitor(v);
                // The separator after the first argument differs from the one used between the
                // later arguments.
                v.Append(ResourceStrings2.GetString(-340364842));
                Vars[1].AcceptVisitor(v);
                v.Append(ResourceStrings2.GetString(-340365079));
                Vars[2].AcceptVisitor(v);
                v.Append(ResourceStrings2.GetString(-340365079));
                Vars[3].AcceptVisitor(v);

                v.Append(ResourceStrings2.GetString(-340366565));
                return true;
            }
            else if (symbol.Name == ResourceStrings2.GetString(-340367106))
            {
                // At least two arguments are required. The first two are joined by the same
                // separator as in the four-argument branch, and any further arguments follow after
                // plain commas, so three arguments give <open>a<sep>b,c.
                if (Vars == null || Vars.Count < 2)
                    throw new Exception(string.Format("Error generating code for [{0}]. Expected 2 minimum variables. Function / FB declared as [{1}].", v.CurrentProgOrgUnit.Name, loc.ToUiString()));

                v.Append(ResourceStrings2.GetString(-340364853));
                Vars[0].AcceptVisitor(v);
                v.Append(ResourceStrings2.GetString(-340364842));
                Vars[1].AcceptVisitor(v);

                for (int i = 2; i < Vars.Count; i++)
                {
                    v.Append(",");
                    Vars[i].AcceptVisitor(v);
                }
                v.Append(ResourceStrings2.GetString(-340366565));
                return true;
            }
            // No branch matched: false, with nothing written.
            return false;
        }

        /// <summary>
        /// Writes the call under a name picked from two known symbols, each with its own exact
        /// argument count: eight for one and seven for the other. The name written is the resource
        /// string that equals the symbol's own name. For any other symbol the default name below is
        /// used and no count check is made.
        /// </summary>
        private bool GenerateCodeXX_TOC(ST_1131.Visitor.CodeGeneration v, SymbolTable.SymbolStandardFunction symbol, SourceLocation loc, AstNodeList Vars)
        {
            // Default name, used when the symbol is neither of the two handled below.
            string fn = ResourceStrings2.GetString(-340364884);

            // The eight-argument form, matching the entry registered with the extra middle
            // parameter.
            if (symbol.Name == ResourceStrings2.GetString(-340366671))
            {
                fn = ResourceStrings2.GetString(-340366671);
                if (Vars == null || Vars.Count != 8)
                    throw new Exception(string.Format(ResourceStrings2.GetString(-340364908), v.CurrentProgOrgUnit.Name, loc.ToUiString()));
            }
            else if (symbol.Name == ResourceStrings2.GetString(-340366896))
            {
                fn = ResourceStrings2.GetString(-340366896);
                if (Vars == null || Vars.Count != 7)
                    throw new Exception(string.Format(ResourceStrings2.GetString(-340364976), v.CurrentProgOrgUnit.Name, loc.ToUiString()));
            }

            v.Append(ResourceStrings2.GetString(-340364071) + fn + "(");

            // All arguments are written in order with commas; seven arguments give
            // fn(a,b,c,d,e,f,g) between the shared prefix and closing strings.
            for (int i = 0; i < Vars.Count; i++)
            {
                if (i > 0)
                    v.Append(",");

                Vars[i].AcceptVisitor(v);
            }
            v.Append(ResourceStrings2.GetString(-340366565));
            return true;
        }
    }
}
