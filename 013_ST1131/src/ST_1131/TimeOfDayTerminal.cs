/*
 * Recognizes time-of-day literals written hour:minute:second, such as 8:30:15.5, and returns a
 * token whose value is an ST_TimeSpan. TryMatch reads the three numbers with GetNumber, allowing a
 * decimal point only in the seconds. It requires each colon, and a whitespace, delimiter or end of
 * input after the seconds. CalculateValue then parses the texts and stores the result in the tod
 * field, which TryMatch reads straight after, so the two calls must stay in that order.
 */
using System;
using System.Globalization;
using System.Linq;
using Irony.Parsing;
using Irony.Ast;

namespace ST_1131
{
    public class TimeOfDayTerminal : Terminal
    {
        private ST_1131.ST_TimeSpan tod;

        public TimeOfDayTerminal()
          : base("TimeOfDayLiteral")
        {
        }

        public override Token TryMatch(ParsingContext context, ISourceStream source)
        {
            string hour = null;
            string minute = null;
            string second = null;

            // read hour (int)
            TerminalList currentTerminals = context.CurrentTerminals;
            var result = currentTerminals.Where(td => td.Name == "TimeOfDayLiteral").FirstOrDefault();
            // Returns no match unless the parser currently expects a terminal named
            // TimeOfDayLiteral.
            if (result == null) return null;
            hour = GetNumber(context, source, false); // do not allow floating point
            if (source.PreviewChar!=':') return null;

            source.PreviewPosition++; //consume delimitter

            minute = GetNumber(context, source, false);
            if (source.PreviewChar!=':') return null;

            source.PreviewPosition++; //consume delimitter

            second = GetNumber(context, source, true);
            // A trailing character, such as the x in 8:30:15x, rejects the whole literal.
            if (!source.EOF() && !Grammar.IsWhitespaceOrDelimiter(source.PreviewChar)) return null;

            // let's check input
            if (!CalculateValue(hour, minute, second)) return null;

            // ok, let's build new TIME token
            return source.CreateToken(OutputTerminal, tod);

        }

        /// <summary>
        /// Same scan as the interval terminal's GetNumber, except that a decimal point is only
        /// accepted when allowFP is true; in 8:30 the hour stops at the colon.
        /// </summary>
        string GetNumber(ParsingContext context, ISourceStream source, bool allowFP)
        {
            var value = String.Empty;
            char currentChar;

            bool haveDigits = false;
            bool haveDecimalPoint = false;

            while (!source.EOF())
            {
                currentChar = source.PreviewChar;
                if (Char.IsDigit(currentChar))
                {
                    value += currentChar;
                    haveDigits = true;
                }
                else if (currentChar == '_')
                    haveDigits = true;
                else if (currentChar == '-' && value.Length == 0)
                {
                    value += currentChar;
                    haveDigits = true;
                }
                else if (allowFP && currentChar == '.' && haveDigits)
                {
                    if (haveDecimalPoint) return null;
                    haveDecimalPoint = true;
                    value += currentChar;
                }
                else break;
                source.PreviewPosition++;
            }//while
            if (!haveDigits)
            {
                return null;
            }
            return value;
        }
        /// <summary>
        /// Fails when any part is missing or does not parse; it checks no ranges, so 25:99:00 still
        /// reaches the ST_TimeSpan constructor.
        /// </summary>
        bool CalculateValue(string textHour, string textMinute, string textSecond)
        {
            if (textHour==null || textMinute==null || textSecond==null) return false;

            int hour = 0;
            if (!Int32.TryParse(textHour, out hour)) return false; 

            Int32 minute = 0;
            if (!Int32.TryParse(textMinute, out minute)) return false;

            double seconds;
            if (!Double.TryParse(textSecond, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return false;

            tod = new ST_TimeSpan(hour, minute, seconds);
            return true;
        }
    }
}
