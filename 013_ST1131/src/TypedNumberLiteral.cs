/*
 * Number terminal for Structured Text literals that may carry a type prefix, a radix prefix or
 * both, such as "DWORD#16#FF". The constructor registers each prefix with the base class and
 * stores its type codes in a local table. ReadPrefix reads up to two prefixes and uses that table
 * to choose type codes. ConvertValue adds TRUE and FALSE bodies for the BOOL# prefix when the base
 * conversion fails.
 */
using System;

using Irony.Parsing;

internal sealed class TypedNumberLiteral : NumberLiteral
{
    /// <summary>
    /// Maps a type prefix to its type codes; radix prefixes are left out, so they never count as a
    /// second type indicator.
    /// </summary>
    private CompoundTerminalBase.TypeCodeTable m_typeCodes = new CompoundTerminalBase.TypeCodeTable();

    public TypedNumberLiteral(string prefix, NumberOptions options)
        : base(prefix, Irony.Parsing.NumberOptions.None, typeof(Irony.Interpreter.Ast.AstNode))
    {
        // The base receives None and the caller's options are applied afterwards through the
        // Options property.
        this.Options = options;

        base.SetFlag(TermFlags.IsLiteral);
        // Integer types used when no prefix supplies type codes.
        this.DefaultIntTypes = new TypeCode[8] { TypeCode.Int32, TypeCode.SByte, TypeCode.Int16, TypeCode.Int64, TypeCode.Byte, TypeCode.UInt16, TypeCode.UInt32, TypeCode.UInt64 };
        this.DefaultFloatType = TypeCode.Single;

        base.AddPrefix("BYTE#", Irony.Parsing.NumberOptions.IntOnly);
        this.AddTypeCodes("BYTE#", new TypeCode[] { TypeCode.SByte });
        base.AddPrefix("WORD#", Irony.Parsing.NumberOptions.IntOnly);
        this.AddTypeCodes("WORD#", new TypeCode[] { TypeCode.Int16 });
        base.AddPrefix("DWORD#", Irony.Parsing.NumberOptions.IntOnly);
        this.AddTypeCodes("DWORD#", new TypeCode[] { TypeCode.Int32 });
        base.AddPrefix("LWORD#", Irony.Parsing.NumberOptions.IntOnly);
        this.AddTypeCodes("LWORD#", new TypeCode[] { TypeCode.Int64 });
        base.AddPrefix("SINT#", Irony.Parsing.NumberOptions.IntOnly);
        this.AddTypeCodes("SINT#", new TypeCode[] { TypeCode.SByte });
        base.AddPrefix("INT#", Irony.Parsing.NumberOptions.IntOnly);
        this.AddTypeCodes("INT#", new TypeCode[] { TypeCode.Int16 });
        base.AddPrefix("USINT#", Irony.Parsing.NumberOptions.IntOnly);
        this.AddTypeCodes("USINT#", new TypeCode[] { TypeCode.UInt16 });
        base.AddPrefix("UINT#", Irony.Parsing.NumberOptions.IntOnly);
        this.AddTypeCodes("UINT#", new TypeCode[] { TypeCode.UInt16 });
        base.AddPrefix("UDINT#", Irony.Parsing.NumberOptions.IntOnly);
        this.AddTypeCodes("UDINT#", new TypeCode[] { TypeCode.UInt32 });
        base.AddPrefix("DINT#", Irony.Parsing.NumberOptions.IntOnly);
        this.AddTypeCodes("DINT#", new TypeCode[] { TypeCode.Int32 });
        base.AddPrefix("ULINT#", Irony.Parsing.NumberOptions.IntOnly);
        this.AddTypeCodes("ULINT#", new TypeCode[] { TypeCode.UInt64 });
        base.AddPrefix("LINT#", Irony.Parsing.NumberOptions.IntOnly);
        this.AddTypeCodes("LINT#", new TypeCode[] { TypeCode.Int64 });

        // Radix prefixes only change how the digits are read, so they can follow a type prefix.
        base.AddPrefix("2#", Irony.Parsing.NumberOptions.Binary | Irony.Parsing.NumberOptions.IntOnly);
        base.AddPrefix("8#", Irony.Parsing.NumberOptions.Octal | Irony.Parsing.NumberOptions.IntOnly);
        base.AddPrefix("16#", Irony.Parsing.NumberOptions.Hex | Irony.Parsing.NumberOptions.IntOnly);

        base.AddPrefix("REAL#", Irony.Parsing.NumberOptions.None);
        this.AddTypeCodes("REAL#", new TypeCode[] { TypeCode.Single });
        base.AddPrefix("LREAL#", Irony.Parsing.NumberOptions.None);
        this.AddTypeCodes("LREAL#", new TypeCode[] { TypeCode.Double });

        base.AddPrefix("BOOL#", Irony.Parsing.NumberOptions.IntOnly);
        this.AddTypeCodes("BOOL#", new TypeCode[] { TypeCode.Boolean });
    }

    public void AddTypeCodes(string prefix, TypeCode[] typeCodes)
    {
        m_typeCodes.Add(prefix, typeCodes);
    }

    /// <summary>
    /// After the base reads one prefix, its type codes are taken from m_typeCodes if none are set
    /// yet. The prefix is then cleared and the base reads again, so a following prefix can be
    /// found. For "DWORD#16#FF" this gives Int32 codes and the prefix "DWORD#16#".
    /// </summary>
    protected override void ReadPrefix(ISourceStream source, CompoundTerminalBase.CompoundTokenDetails details)
    {
        base.ReadPrefix(source, details);

        if (!String.IsNullOrEmpty(details.Prefix))
        {
            if (details.Prefix != null && details.TypeCodes == null)
            {
                m_typeCodes.TryGetValue(details.Prefix, out details.TypeCodes);
            }

            string savedPrefix = details.Prefix;

            details.Prefix = null;

            base.ReadPrefix(source, details);

            if (details.Prefix != null)
            {
                // A second type prefix after one that already set codes, as in "INT#DINT#5", is
                // flagged as an error. The prefixes are still joined.
                if (details.TypeCodes != null && m_typeCodes.ContainsKey(details.Prefix))
                {
                    details.Error = "Corrupted Literal; two literal type indicators are present.";
                }

                details.Prefix = savedPrefix + details.Prefix;
            }
        }
    }

    /// <summary>
    /// Only a failed base conversion under exactly one Boolean type code reaches this path. The
    /// body must match "TRUE" or "FALSE" exactly, so "BOOL#TRUE" gives true and any other body
    /// still fails.
    /// </summary>
    protected override bool ConvertValue(CompoundTerminalBase.CompoundTokenDetails details)
    {
        if (!base.ConvertValue(details))
        {
            if (details.TypeCodes != null && details.TypeCodes.Length == 1 && details.TypeCodes[0] == TypeCode.Boolean)
            {
                if (details.Body == "TRUE")
                {
                    details.Value = true;
                    return true;
                }
                else if (details.Body == "FALSE")
                {
                    details.Value = false;
                    return true;
                }
            }

            return false;
        }
        else
        {
            return true;
        }
    }
}
