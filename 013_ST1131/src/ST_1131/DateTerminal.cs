/*
 * Recognizes a date literal written as year-month-day digit groups separated by '-' and produces a
 * token whose value is the matching DateTime. Each group is read by ValidateToken. ValidateDate
 * then checks the three numbers against the calendar and stores the result in a field that
 * TryMatch reads at once to build the token.
 */
using System;
using System.Linq;

using Irony.Parsing;

namespace ST_1131
{
    public class DateTerminal : Terminal
    {
        private DateTime curDateValue;

        public DateTerminal()
            : base("DATE")
        {

        }

        public override Token TryMatch(ParsingContext context, ISourceStream source)
        {
            TerminalList terminals = context.CurrentTerminals;
            // A match is attempted only when a terminal named DATE is expected at this point of
            // the parse.
            var terms = terminals.Where(t => t.Name == "DATE");
            Terminal terminal = terms.FirstOrDefault();
            if (terminal == null)
            {
                return null;
            }

            string year = ValidateToken(context, source);
            if (source.PreviewChar != '-')
                return null;

            source.PreviewPosition++;

            string month = ValidateToken(context, source);
            if (source.PreviewChar != '-')
                return null;

            source.PreviewPosition++;

            string day = ValidateToken(context, source);

            if (!ValidateDate(year, month, day)) 
                return null;
            return source.CreateToken(base.OutputTerminal, curDateValue);
        }

        /// <summary>
        /// Consumes digits and underscores, keeping only the digits, so "2_024" yields "2024".
        /// Returns null only if nothing was consumed; "__" yields an empty string, which then fails
        /// parsing.
        /// </summary>
        private string ValidateToken(ParsingContext context, ISourceStream source)
        {
            string token = string.Empty;
            char curChar;
            bool digit = false;
            while (!source.EOF())
            {
                curChar = source.PreviewChar;
                if (Char.IsDigit(curChar))
                {
                    token += curChar;
                    digit = true;
                }
                else if (curChar == '_')
                {
                    digit = true;
                }
                else
                {
                    break;
                }
                source.PreviewPosition++;
            }
            if (!digit) 
                return null;
            return token;
        }

        private bool ValidateDate(string year, string month, string day)
        {
            if (year == null || month == null || day == null) 
                return false;
            int iyear;
            int imonth;
            int iday;
            if (!int.TryParse(year, out iyear))
                return false;
            if (!int.TryParse(month, out imonth))
                return false;
            if (!int.TryParse(day, out iday))
                return false;
            // The 1 to 9999 year range matches DateTime's range, and checking the month first
            // keeps DaysInMonth from throwing.
            if (iyear < 1 || iyear > 9999 || imonth < 1 || imonth > 12)
                return false;
            // Uses real month lengths: "1999-02-29" fails because DaysInMonth(1999, 2) is 28.
            if (iday < 1 || iday > DateTime.DaysInMonth(iyear, imonth))
                return false;

            // Side effect read by TryMatch right after this returns true.
            curDateValue = new DateTime(iyear, imonth, iday);
            return true;
        }
    }
}
