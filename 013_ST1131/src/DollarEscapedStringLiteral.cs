/*
 * Turns the body of a string token into its value, with '$' as the escape character. The
 * constructor picks one of two start symbols and leaves only a doubled '$' in the escape table.
 * ConvertValue splits the body on '$' and rewrites each piece that follows an escape, calling
 * HandleSpecialEscape for letter escapes. It then joins the pieces, collapses doubled end symbols
 * and stores either a char or a string in the token details.
 */
using System;
using System.Text;
using System.Globalization;
using System.Diagnostics;
using Irony;
using Irony.Parsing;

internal sealed class DollarEscapedStringLiteral : StringLiteral
{
  /// <summary>
  /// OR-ed into details.Flags whenever the body holds at least one escape character.
  /// </summary>
  private const short HasEscapesFlag = 0x100;

  /// <summary>
  /// The start symbol depends only on whether name begins with a fixed resource prefix.
  /// </summary>
  public DollarEscapedStringLiteral(string name, Type astNodeType)
      : base(name,
             name.StartsWith(ResourceStrings2.GetString(-340385613)) ? ResourceStrings2.GetString(-340385604) : ResourceStrings2.GetString(-340362204),
             StringOptions.None, astNodeType)
  {
    base.EscapeChar = '$';
    base.Escapes.Clear();
    base.Escapes.Add('$', '$');
  }
  protected override bool ConvertValue(Irony.Parsing.CompoundTerminalBase.CompoundTokenDetails details)
  {
    string strToConvert = details.Body;
    bool escapesEnabled = !details.IsSet((short) StringOptions.NoEscapes);
    //Process escapes unless they are disabled
    if (escapesEnabled && strToConvert.IndexOf(this.EscapeChar) >= 0)
    {
      details.Flags |= HasEscapesFlag;
      // Example: a$$b$Nc splits into a, empty, b and Nc. The empty piece becomes '$' and leaves b
      // as written, and Nc goes to HandleSpecialEscape, which supplies the text for N in front of
      // the trailing c.
      string[] fragments = strToConvert.Split(this.EscapeChar);
      bool haveEscapedFragment = false;
      for (int index = 1; index < fragments.Length; ++index)
      {
        // The fragment after a doubled '$' is kept as written rather than read as a new escape.
        if (haveEscapedFragment)
        {
          haveEscapedFragment = false;
        }
        else
        {
          string fragment = fragments[index];
          // An empty piece comes from two adjacent '$' or from a '$' that ends the body, and it
          // stands for one literal '$'.
          if (string.IsNullOrEmpty(fragment))
          {
            if (this.EscapeChar == '\\')
            {
              //Line continuation
              fragments[index] = ResourceStrings2.GetString(-340385628);
            }
            else
              //duplicated escape char
              fragments[index] = this.EscapeChar.ToString();
            haveEscapedFragment = true;
          }
          else
          {
            //If it is a simple escape, replace it with char.
            char ch = fragment[0];
            char replacement;
            if (this.Escapes.TryGetValue(ch, out replacement))
            {
              fragments[index] = replacement + fragment.Substring(1);
            }
            else if (fragments[index].Length <= 2
                    && byte.TryParse(fragments[index], NumberStyles.HexNumber, null, out byte hexValue))
            {
              // Only a whole piece of at most two characters that parses as a hex byte, such as
              // 1F, lands here; it is kept behind a fixed prefix, while 1Fx goes to
              // HandleSpecialEscape instead.
              fragments[index] = ResourceStrings2.GetString(-340385620) + fragments[index];
              haveEscapedFragment = false;
            }
            else
            {
              //Handle special escape types
              fragments[index] = this.HandleSpecialEscape(fragments[index], details) + fragment.Substring(1);
            }
          }
        }
      }
      //merge fragments
      strToConvert = string.Join(string.Empty, fragments);
    }
    //finally handle doubled end symbol as escaped end symbol
    string escapedEndSymbol = details.EndSymbol;
    if (details.IsSet((short) StringOptions.AllowsDoubledQuote) && strToConvert.IndexOf(escapedEndSymbol) >= 0)
      strToConvert = strToConvert.Replace(escapedEndSymbol + escapedEndSymbol, escapedEndSymbol);
    //if it is char then check that it is single char and return it
    if (details.IsSet((short) StringOptions.IsChar))
    {
      // A char literal must end up as exactly one character after escapes; an empty or longer
      // result sets ErrBadChar and fails the conversion.
      if (strToConvert.Length != 1)
      {
        details.Error = Irony.Resources.ErrBadChar;
        return false;
      }
      details.Value = strToConvert[0];
    }
    else
    {
      details.TypeCodes = new TypeCode[1] { TypeCode.String };
      details.Value = strToConvert;
    }
    return true;
  }
  /// <summary>
  /// The letters L, N, P, R and T, in either case, map to fixed resource strings. Any other first
  /// character sets ErrInvEscape on details and returns the segment unchanged, and an empty segment
  /// gives an empty string.
  /// </summary>
  protected override string HandleSpecialEscape(string segment, CompoundTerminalBase.CompoundTokenDetails details)
  {
    if (string.IsNullOrEmpty(segment))
      return string.Empty;
    char ch = segment[0];
    switch (ch)
    {
      case 'L':
      case 'l':
        return ResourceStrings2.GetString(-340374131);
      case 'N':
      case 'n':
        return ResourceStrings2.GetString(-340385643);
      case 'P':
      case 'p':
        return ResourceStrings2.GetString(-340385664);
      case 'R':
      case 'r':
        return ResourceStrings2.GetString(-340385655);
      case 'T':
      case 't':
        return ResourceStrings2.GetString(-340385674);
      default:
        details.Error = string.Format(Irony.Resources.ErrInvEscape, segment);
        return segment;
    }
  }
  protected override void ReadPrefix(ISourceStream source, CompoundTerminalBase.CompoundTokenDetails details)
  {
    base.ReadPrefix(source, details);
  }
}
