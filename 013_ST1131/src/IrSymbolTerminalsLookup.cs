/*
 * Reads an identifier from the source stream and tests spellings against the elementary type name
 * lists. The enumerated type and enumerated value terminals reuse that same reader. Their nested
 * helpers keep, and search, one value list per enumerated type name.
 */
using System;
using System.Collections.Generic;
using Irony;
using Irony.Parsing;

/// <summary>
/// The name reading and list lookups the symbol-table-driven terminals share.
/// </summary>
internal partial class DataTypeNameTerminal
{
    /// <summary>
    /// Reads up to whitespace or a delimiter and returns the text as written, or null when nothing
    /// was read.
    /// </summary>
    internal static string TryMatch_ReadIdentifier(ParsingContext context, ISourceStream source)
    {
        // Each character is taken through the preview position, so the reader stops before the
        // first whitespace or delimiter and leaves that character unread.
        CharList charList = new CharList();
        while (!source.EOF() && !context.Language.Grammar.IsWhitespaceOrDelimiter(source.PreviewChar))
        {
            charList.Add(source.PreviewChar);
            source.PreviewPosition++;
        }
        // Returns null when the stream is at its end or at whitespace or a delimiter, so nothing
        // was read.
        return charList.Count == 0 ? null : new string(charList.ToArray());
    }

    /// <summary>True for an elementary type name: integer, real, bit string, string, time or date.</summary>
    protected static bool TryMatch_respectName(string spelling)
    {
        // Any one list holding the spelling is enough; a spelling found only in realNames gives
        // true.
        return TryMatch_integerList(spelling) || realNames.Contains(spelling) || bitStringNames.Contains(spelling)
            || stringNames.Contains(spelling) || timeNames.Contains(spelling) || dateNames.Contains(spelling);
    }

    protected static bool TryMatch_integerList(string spelling)
    {
        return signedIntegerNames.Contains(spelling) || unsignedIntegerNames.Contains(spelling);
    }
}

internal sealed partial class EnumeratedTypeNameTerminal
{
    private static string ReadIdentifier(ParsingContext context, ISourceStream source)
    {
        return DataTypeNameTerminal.TryMatch_ReadIdentifier(context, source);
    }

    public sealed partial class EnumValueTable
    {
        /// <summary>
        /// Adding a name that is already present keeps its existing value list, so a second AddType
        /// never clears the values already stored.
        /// </summary>
        public void AddType(string name)
        {
            if (!ContainsKey(name))
                Add(name, new StringList());
        }

        public bool ContainsType(string name)
        {
            return ContainsKey(name);
        }
    }
}

internal sealed partial class EnumeratedValueTerminal
{
    private static string ReadIdentifier(ParsingContext context, ISourceStream source)
    {
        return DataTypeNameTerminal.TryMatch_ReadIdentifier(context, source);
    }

    private sealed partial class EnumValueCandidate
    {
        public bool HasValue(KeyValuePair<string, StringList> entry)
        {
            // True when the type's value list holds the candidate value, compared as
            // StringList.Contains compares.
            return entry.Value.Contains(candidateValue);
        }
    }

    private sealed partial class EnumValueLookup
    {
        public bool IsTypeName(string typeName)
        {
            // The comparison ignores case, so "Color" and "COLOR" match.
            return string.Equals(typeName, candidateText, StringComparison.OrdinalIgnoreCase);
        }
    }
}
