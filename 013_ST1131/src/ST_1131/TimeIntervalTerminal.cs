/*
 * Recognizes time-interval literals such as 1h30m or 1.5s for the Irony scanner and yields a token
 * whose value is an ST_TimeSpan. TryMatch loops over number-unit pairs until whitespace, a
 * delimiter or end of input. GetNumber reads each number, the unit letters set the current part,
 * and CalculateValue adds the number to a shared TimeIntervalParts accumulator. Units out of order
 * give an error token, and other malformed input gives no match.
 */
using System;
using System.Globalization;
using System.Linq;
using Irony.Parsing;

namespace ST_1131
{
  public partial class TimeIntervalTerminal : Terminal
  {
    public TimeIntervalTerminal()
      : base("TimeIntervalLiteral")
    {
    }

    private partial struct TimeIntervalParts
    {
      public int Days;
      public int Hours;
      public int Minutes;
      public int Seconds;
      public double Milliseconds;
    }

    public override Token TryMatch(ParsingContext context, ISourceStream source)
    {
      // numPart records the unit just read.
      TimeIntervalState numPart = TimeIntervalState.None;
      string number = null;
      TimeIntervalParts tv = new TimeIntervalParts();

      TerminalList currentTerminals = context.CurrentTerminals;
      // Returns no match unless a terminal named TimeIntervalLiteral is among those the parser
      // expects at this point.
      var result = currentTerminals.Where(td => td.Name == "TimeIntervalLiteral").FirstOrDefault();
      if (result == null) return null;
      // Read decimal number. Note that number may have a decimal point (.) and _ separators anywhere
      while (!source.EOF() && !Grammar.IsWhitespaceOrDelimiter(source.PreviewChar))
      {
        number = GetNumber(context, source);
        // Every number must be followed by a unit letter, so a bare 5 is not a time interval.
        if (!Char.IsLetter(source.PreviewChar)) return null;
        string str = source.PreviewChar + "";
        source.PreviewPosition++;
        // Taking a second letter lets ms read as one unit; in 1h30m the 3 after h is not a letter,
        // so the unit stays h.
        if (!source.EOF() && Char.IsLetter(source.PreviewChar))
        {
          str += source.PreviewChar;
          source.PreviewPosition++;
        }

        // Each unit is accepted only when numPart is None or holds the member set by the next
        // larger unit, so units must appear largest first, each at most once; "1h30m" passes,
        // "30m1h" gives an error token.
        switch (str.ToLower())
        {
          case "ms":
            if (numPart != TimeIntervalState.None && numPart != TimeIntervalState.Seconds) return context.CreateErrorToken("only one milliseconds variable-type allowed.");
            numPart = TimeIntervalState.Milliseconds;
            break;
          case "s":
            // Units also cannot skip a step: in 1h30s the seconds find Hours in numPart and give
            // an error token.
            if (numPart != TimeIntervalState.None && numPart != TimeIntervalState.Minutes) return context.CreateErrorToken("seconds-variable must be before milliseconds-variable.");
            numPart = TimeIntervalState.Seconds;
            break;
          case "m":
            switch (numPart)
            {
              case TimeIntervalState.None:
              case TimeIntervalState.Hours:
                numPart = TimeIntervalState.Minutes;
                break;
              default:
                return context.CreateErrorToken("minutes-variable must be before seconds-variable.");
            }
            break;
            case "h":
            switch (numPart)
            {
                case TimeIntervalState.None:
                case TimeIntervalState.Days:
                    numPart = TimeIntervalState.Hours;
                    break;
                default:
                    return context.CreateErrorToken("hours-variable must be before minutes-variable.");
            }
            break;
          case "d":
            switch (numPart)
            {
                case TimeIntervalState.None:
                    numPart = TimeIntervalState.Days;
                    break;
                default:
                    return context.CreateErrorToken("days-variable must be before hours-variable.");
            }
            break;
          default:
            // Any other letters, such as x or hm, give no match rather than an error token.
            return null;
        }

        // read in actual value
        if (!CalculateValue(number, numPart, ref tv)) return null;
      }

      if (number == null) return null;
      return source.CreateToken(OutputTerminal, new ST_TimeSpan(tv.Days, tv.Hours, tv.Minutes, tv.Seconds, tv.Milliseconds));

    }

    /// <summary>
    /// Returns the number's text with underscores dropped (1_000 gives 1000), or null when no digit
    /// or underscore was seen or a second decimal point appears.
    /// </summary>
    string GetNumber(ParsingContext context, ISourceStream source)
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
        else if (currentChar == '-' && value.Length==0)
        {
          value += currentChar;
          haveDigits = true;
        }
        else if (currentChar == '.' && haveDigits)
        {
          // A point is only taken once something digit-like has been read, so .5 gives null.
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
    bool CalculateValue(string text, TimeIntervalState part, ref TimeIntervalParts tv)
    {
      if (text == null) return false;

      int intValue;
      if (Int32.TryParse(text, out intValue))
        return tv.AssignValue(part, intValue);

      int[] divide4Part = { 0, 24, 60, 60, 1000 };

      // The product runs over the entries from index (int)part to the end, so a part numbered 2
      // gives 60*60*1000 = 3600000, and 1.5 becomes 5400000.
      int divideCount = 1;
      // scale the value from its part down to milliseconds
      for (int i = (int)part; i < divide4Part.Length; i++)
        divideCount *= divide4Part[i];

      double dblValue;
      if (!Double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out dblValue)) return false;

      return tv.AssignValue(TimeIntervalState.Milliseconds, dblValue * divideCount); // fractional values are stored as milliseconds
    }
  }
}
