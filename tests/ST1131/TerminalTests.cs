/*
 * Tests each ST_1131 terminal on its own through Irony. OneTerminalGrammar makes a root rule that
 * holds only the terminal, or the terminal followed by one keyword, and Scan parses the text with
 * it. Scan returns the root's first token, or null on any parse error, which the tests read as
 * rejection. The tests cover literal values, signed typed literals, fractions under a German
 * culture, interval unit order, a function-block name terminal and an impossible date.
 */
using System;
using System.Globalization;
using System.Threading;
using Irony.Parsing;
using ST_1131;
using Xunit;

namespace Toolkit.Tests.ST1131
{
    /// <summary>The terminals of the ST compiler, each scanned on its own by Irony.</summary>
    public class TerminalTests
    {
        private sealed class OneTerminalGrammar : Grammar
        {
            public OneTerminalGrammar(Terminal terminal, string follower) : base(false)
            {
                var root = new NonTerminal("root");
                // The follower lets a terminal that depends on what comes next, such as a name
                // before ";", be scanned in context.
                root.Rule = follower == null ? terminal : terminal + ToTerm(follower);
                Root = root;
            }
        }

        private static Token Scan(Terminal terminal, string text, string follower = null)
        {
            ParseTree tree = new Parser(new OneTerminalGrammar(terminal, follower)).Parse(text);
            return tree.HasErrors() ? null : tree.Root.ChildNodes[0].Token;
        }

        private static Terminal TypedNumber()
        {
            // The terminal type is created by reflection with the name "literal" and signs
            // allowed.
            return (Terminal)Activator.CreateInstance(Type.GetType("TypedNumberLiteral, ST_1131", true), "literal", NumberOptions.AllowSign);
        }

        [Fact]
        public void LiteralsScanToTheirValues()
        {
            Assert.Equal(new ST_TimeSpan(0, 1, 2, 3, 0), Scan(new TimeIntervalTerminal(), "1h2m3s").Value);
            // 1.5 minutes is 1 minute and 30 seconds.
            Assert.Equal(new ST_TimeSpan(0, 0, 1, 30, 0), Scan(new TimeIntervalTerminal(), "1.5m").Value);
            Assert.Equal(new DateTime(2024, 2, 29), Scan(new DateTerminal(), "2024-02-29").Value);
            Assert.Equal(new ST_TimeSpan(12, 34, 56.5), Scan(new TimeOfDayTerminal(), "12:34:56.5").Value);
            // "INT#16#FF" is an INT written in base 16, and FF is 255.
            Assert.Equal(255, Convert.ToInt32(Scan(TypedNumber(), "INT#16#FF").Value));
        }

        [Fact]
        public void SignedTypedLiteralsTakeNegativeValues()
        {
            Assert.Equal(-5, Convert.ToInt32(Scan(TypedNumber(), "SINT#-5").Value));
            Assert.Equal(-300, Convert.ToInt32(Scan(TypedNumber(), "INT#-300").Value));
            Assert.Equal(-70000, Convert.ToInt32(Scan(TypedNumber(), "DINT#-70000").Value));
            Assert.Equal(-5L, Convert.ToInt64(Scan(TypedNumber(), "LINT#-5").Value));
        }

        [Fact]
        public void FractionsReadTheSameInAGermanCulture()
        {
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            // de-DE uses a comma as its decimal separator, so the dot in "56.5" must still read as
            // a fraction.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(new ST_TimeSpan(12, 34, 56.5), Scan(new TimeOfDayTerminal(), "12:34:56.5").Value);
                Assert.Equal(new ST_TimeSpan(0, 0, 1, 30, 0), Scan(new TimeIntervalTerminal(), "1.5m").Value);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        [Fact]
        public void IntervalUnitsMustComeLargestFirst()
        {
            Assert.NotNull(Scan(new TimeIntervalTerminal(), "1d2h3m4s5ms"));
            // Units out of order ("3s1h") and a repeated unit ("1h1h") both fail to scan.
            Assert.Null(Scan(new TimeIntervalTerminal(), "3s1h"));
            Assert.Null(Scan(new TimeIntervalTerminal(), "1h1h"));
        }

        [Fact]
        public void AFunctionBlockTypeIsTakenOnlyOnceLearned()
        {
            // The terminal of derived function block names, as in "timer : MyBlock;".
            Type terminalType = Type.GetType("CodeKeywordTerminal, ST_1131", true);
            // The terminal is built with the scope enum's value 2 and a keyword list holding
            // "MYBLOCK"; a new one is made for each scan.
            Func<Terminal> derivedNames = () => (Terminal)Activator.CreateInstance(terminalType,
                Enum.ToObject(terminalType.GetNestedType("KeywordScope"), 2),
                Activator.CreateInstance(terminalType.GetNestedType("KeywordList"), new object[] { new[] { "MYBLOCK" } }));

            // "MyBlock" matches the listed "MYBLOCK" and is returned in the list's spelling.
            Assert.Equal("MYBLOCK", Scan(derivedNames(), "MyBlock;", ";").Value);
            Assert.Null(Scan(derivedNames(), "Unknown;", ";"));
        }

        [Fact]
        public void ImpossibleDateIsRejected()
        {
            // 2023 is not a leap year, so February 29 is rejected.
            Assert.Null(Scan(new DateTerminal(), "2023-02-29"));
        }
    }
}
