/*
 * Checks that the ST symbol table stores target functions and plain names so they are found in any
 * case. It returns null for a name never added and refuses a second registration of a name in any
 * case, whether as a plain name or as a function.
 */
using System.Linq;
using ST_1131;
using Xunit;

namespace Toolkit.Tests.ST1131
{
    /// <summary>The symbol table as a target plug-in fills it (see 008's PlchipStTargetInformation).</summary>
    public class SymbolTableTests
    {
        [Fact]
        public void TargetFunctionsAreFoundByNameInAnyCase()
        {
            var table = new SymbolTable();
            // An empty parameter array gives a function with no parameters; the third argument is
            // its description.
            Assert.True(table.AddSymbol(new SymbolTable.SymbolFunction("EZ_GetTickCount", "UDINT", "Number of milliseconds", new SymbolTable.FunctionParamater[] { })));
            Assert.True(table.AddSymbol(new SymbolTable.SymbolFunction("EZ_GPIO_Read", "BOOL", "Digital input state", new SymbolTable.FunctionParamater("UINT", "pin"))));

            var found = (SymbolTable.SymbolFunction)table.FindSymbol("ez_gettickcount");
            Assert.Equal("EZ_GetTickCount", found.Name);
            Assert.Equal("UDINT", found.ReturnType);
            // The prototype is the return type, the name, then each parameter's type and name in
            // parentheses.
            Assert.Equal("BOOL EZ_GPIO_Read (UINT pin)", ((SymbolTable.SymbolFunction)table.FindSymbol("EZ_GPIO_READ")).Prototype);
            // Here GetStandardFunctions gives the two functions in the order they were added.
            Assert.Equal(new[] { "EZ_GetTickCount", "EZ_GPIO_Read" }, table.GetStandardFunctions().Select(f => f.Name));
            Assert.Null(table.FindSymbol("EZ_Unknown"));
        }

        [Fact]
        public void ANameIsRegisteredOnce()
        {
            var table = new SymbolTable();
            Assert.True(table.AddSymbol("FD_Motor"));
            // The lower-case name counts as the same name, and so does a function under the
            // upper-case name.
            Assert.False(table.AddSymbol("fd_motor"));
            Assert.False(table.AddSymbol(new SymbolTable.SymbolFunction("FD_MOTOR", "BOOL", new SymbolTable.FunctionParamater[] { })));
        }
    }
}
