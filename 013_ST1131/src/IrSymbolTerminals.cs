/*
 * Scanner terminals that recognise type names, edge types, enumerated types and values, keywords
 * and function names by reading a word and checking it against name lists. Static lists, built
 * once in each static constructor, hold the fixed vocabulary. Instance lists and the enum table
 * come from the caller by reference and grow during scanning when a word appears in a declaring
 * position, so a declaration must be scanned before later uses can match. Terminals built with a
 * None kind or scope narrow it to the category of their first match and keep it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Irony;
using Irony.Parsing;
using ST_1131.Nodes;

/// <summary>
/// A more elaborate terminal definition with a populated vocabulary.
/// </summary>
internal partial class DataTypeNameTerminal : Terminal
{
    /// <summary>
    /// Starts as the constructor's kind; TryMatch narrows None to Generic, Elementary or Derived on
    /// the first hit, and after that only that category matches.
    /// </summary>
    private DataTypeKind m_type;
    /// <summary>
    /// These static lists are filled once by the static constructor and shared by every instance,
    /// including the subclasses below.
    /// </summary>
    protected static NameList genericTypeNames;
    protected static NameList signedIntegerNames;
    protected static NameList unsignedIntegerNames;
    protected static NameList realNames;
    protected static NameList bitStringNames;
    protected static NameList stringNames;
    protected static NameList timeNames;
    protected static NameList dateNames;
    /// <summary>
    /// Held by reference, so names that DerivedTypeNameTerminal adds are visible to every terminal
    /// given the same list.
    /// </summary>
    protected NameList derivedNames;

    /// <summary>
    /// The terminal name is formatted from a resource pattern and the kind, so each kind gets its
    /// own name.
    /// </summary>
    public DataTypeNameTerminal(DataTypeKind kind, NameList derivedTypeNames)
      : base(string.Format(ResourceStrings2.GetString(-340371991), (object)kind))
    {
        this.m_type = kind;
        this.derivedNames = derivedTypeNames;
        base.AstConfig.NodeType = typeof(TypeNameNode);
    }

    public DataTypeNameTerminal(DataTypeKind kind, NameList derivedTypeNames, string name)
      : base(name)
    {
        this.m_type = kind;
        this.derivedNames = derivedTypeNames;
        base.AstConfig.NodeType = typeof(TypeNameNode);
    }

    /// <summary>
    /// Counts: 10 generic, 4 signed, 4 unsigned, 2 real, 5 bit-string, 5 string, 2 time and 1 date
    /// name.
    /// </summary>
    static DataTypeNameTerminal()
    {
        genericTypeNames = new NameList(new string[10]
        {
            ResourceStrings2.GetString(-340367572),
            ResourceStrings2.GetString(-340372052),
            ResourceStrings2.GetString(-340369155),
            ResourceStrings2.GetString(-340372094),
            ResourceStrings2.GetString(-340367753),
            ResourceStrings2.GetString(-340367692),
            ResourceStrings2.GetString(-340367705),
            ResourceStrings2.GetString(-340367515),
            ResourceStrings2.GetString(-340369254),
            ResourceStrings2.GetString(-340372106)
        });
        signedIntegerNames = new NameList(new string[4]
        {
            ResourceStrings2.GetString(-340367906),
            ResourceStrings2.GetString(-340367931),
            ResourceStrings2.GetString(-340367949),
            ResourceStrings2.GetString(-340367938)
        });
        unsignedIntegerNames = new NameList(new string[4]
        {
            ResourceStrings2.GetString(-340367963),
            ResourceStrings2.GetString(-340367983),
            ResourceStrings2.GetString(-340367972),
            ResourceStrings2.GetString(-340367992)
        });
        realNames = new NameList(new string[2]
        {
            ResourceStrings2.GetString(-340368049),
            ResourceStrings2.GetString(-340368087)
        });
        bitStringNames = new NameList(new string[5]
        {
            ResourceStrings2.GetString(-340372127),
            ResourceStrings2.GetString(-340372116),
            ResourceStrings2.GetString(-340372158),
            ResourceStrings2.GetString(-340372152),
            ResourceStrings2.GetString(-340372164)
        });
        // Its first entry is the same resource string that EdgeTypeTerminal requires as the word
        // before an edge name.
        stringNames = new NameList(new string[5]
        {
            ResourceStrings2.GetString(-340367590),
            ResourceStrings2.GetString(-340368372),
            ResourceStrings2.GetString(-340367877),
            ResourceStrings2.GetString(-340367898),
            ResourceStrings2.GetString(-340367918)
        });
        timeNames = new NameList(new string[2]
        {
            ResourceStrings2.GetString(-340367179),
            ResourceStrings2.GetString(-340366538)
        });
        dateNames = new NameList(new string[1]
        {
            ResourceStrings2.GetString(-340372187)
        });
    }

    public override Token TryMatch(ParsingContext context, ISourceStream source)
    {
        // A null spelling means no identifier could be read. The spelling is upper-cased
        // afterwards, so every list lookup below sees only the upper-case form.
        string spelling = TryMatch_ReadIdentifier(context, source);
        if (spelling == null)
            return null;
        spelling = spelling.ToUpper();
        bool matched = false;
        // Generic is tried first, so with kind None a generic name locks the terminal to Generic
        // even if TryMatch_respectName would also accept it.
        if (this.m_type == DataTypeKind.None || this.m_type == DataTypeKind.Generic)
        {
            if (genericTypeNames.Contains(spelling))
            {
                this.m_type = DataTypeKind.Generic;
                matched = true;
            }
        }
        if (!matched && (this.m_type == DataTypeKind.None || this.m_type == DataTypeKind.Elementary))
        {
            if (TryMatch_respectName(spelling))
            {
                this.m_type = DataTypeKind.Elementary;
                matched = true;
            }
        }
        // Example: a None terminal whose first match was elementary now skips the generic and
        // derived checks, so a later derived name returns null here.
        if (!matched)
        {
            // Integer kind matches only through TryMatch_integerList; kinds such as Real, String
            // or Edge reach the final null in this method.
            if (this.m_type == DataTypeKind.Integer && TryMatch_integerList(spelling))
            {
                this.m_type = DataTypeKind.Integer;
            }
            else if ((this.m_type == DataTypeKind.None || this.m_type == DataTypeKind.Derived)
                     && this.derivedNames != null && this.derivedNames.Contains(spelling))
            {
                this.m_type = DataTypeKind.Derived;
            }
            else
            {
                return null;
            }
        }

        // For the terminal whose name equals this resource string, the word counts only when the
        // next non-whitespace character is '('. The parenthesis stays unread, and the end of input
        // or any other character returns null.
        if (Name == ResourceStrings2.GetString(-340372021))
        {
            while (!source.EOF())
            {
                char previewChar = source.PreviewChar;
                switch (previewChar)
                {
                case '\t':
                case '\n':
                case '\v':
                case '\r':
                case ' ':
                    source.PreviewPosition++;
                    continue;

                case '(':
                    return source.CreateToken(this.OutputTerminal, spelling);

                default:
                    return null;
                }
            }
            return null;
        }
        else
        {
            // Every other terminal yields the upper-cased spelling as the token value.
            return source.CreateToken(this.OutputTerminal, spelling);
        }
    }

    public sealed class NameList : StringList
    {
        public NameList() { }
        public NameList(params string[] values) : base(values) { }
    }

    public enum DataTypeKind
    {
        /// <summary>
        /// None means the category is not yet fixed; TryMatch replaces it with the category it
        /// first matches.
        /// </summary>
        None = 0,
        Generic = 1,
        Elementary = 2,
        SignedInteger = 3,
        UnsignedInteger = 4,
        Integer = 5,
        Real = 6,
        Date = 7,
        BitString = 8,
        String = 9,
        Time = 10,
        Derived = 11,
        Subrange = 12,
        Edge = 13
    }

} //DataTypeNameTerminal class

/// <summary>
/// Matches a two-word edge type. The fixed leading word is compared exactly as read, and the second
/// word is upper-cased and checked against two resource strings.
/// </summary>
internal sealed class EdgeTypeTerminal : DataTypeNameTerminal
{
    public EdgeTypeTerminal()
      : base(DataTypeKind.Edge, (NameList)null)
    {
        base.AstConfig.NodeType = typeof(TypeNameNode);
    }

    public override Token TryMatch(ParsingContext context, ISourceStream source)
    {
        string typeName = TryMatch_ReadIdentifier(context, source);
        if (typeName != ResourceStrings2.GetString(-340367590))
            return null;
        // Grammar whitespace between the two words is skipped; the second word runs up to the next
        // whitespace or delimiter.
        base.Grammar.SkipWhitespace(source);
        CharList charList = new CharList();
        while (!source.EOF())
        {
            char previewChar = source.PreviewChar;
            if (base.Grammar.IsWhitespaceOrDelimiter(previewChar))
                break;
            charList.Add(previewChar);
            source.PreviewPosition++;
        }
        // No second word, for example at the end of input, gives no token.
        if (charList.Count == 0)
            return null;
        string edge = new string(charList.ToArray());
        edge = edge.ToUpper();
        if (edge != ResourceStrings2.GetString(-340361249) && edge != ResourceStrings2.GetString(-340361291))
            return null;
        // The value joins the first word, a fixed separator and the upper-cased second word into
        // one string.
        return source.CreateToken(this.OutputTerminal, (object)(typeName + ResourceStrings2.GetString(-340364884) + edge));
    }
}

/// <summary>
/// Registers user-defined type names in the shared derivedNames list and recognises them.
/// </summary>
internal sealed class DerivedTypeNameTerminal : DataTypeNameTerminal
{
    public DerivedTypeNameTerminal(NameList derivedTypeNames)
      : base(DataTypeKind.Derived, derivedTypeNames)
    {
        base.AstConfig.NodeType = typeof(TypeNameNode);
    }

    public override Token TryMatch(ParsingContext context, ISourceStream source)
    {
        string spelling = TryMatch_ReadIdentifier(context, source);
        if (spelling == null)
            return null;
        string upperSpelling = spelling.ToUpper();
        Token previous = context.PreviousToken;
        // Without a previous token, or when it is neither of two marker texts (the second compared
        // after upper-casing), the word is treated as a new name. It is rejected if it is generic,
        // elementary, already registered or a grammar key term. Because of the registered check,
        // the same name met again in such a position returns null.
        if (previous == null
            || (previous.Text != ResourceStrings2.GetString(-340375884)
                && previous.Text.ToUpper() != ResourceStrings2.GetString(-340372208)))
        {
            if (genericTypeNames.Contains(upperSpelling))
                return null;
            if (TryMatch_respectName(upperSpelling))
                return null;
            if (this.derivedNames.Contains(spelling))
                return null;
            if (base.Grammar.KeyTerms.ContainsKey(spelling))
                return null;
            // The list is shared by reference, so every terminal holding it sees the new name at
            // once.
            this.derivedNames.Add(spelling);
        }
        else if (!this.derivedNames.Contains(spelling))
        {
            // Right after a marker, only names already in the list match; unknown names give no
            // token.
            return null;
        }
        return source.CreateToken(this.OutputTerminal, spelling);
    }
}

internal sealed partial class EnumeratedTypeNameTerminal : Terminal
{
    /// <summary>
    /// Maps each enum type name to its value list; TryMatch adds keys through AddType.
    /// </summary>
    private EnumValueTable enumTable;
    /// <summary>
    /// The caller's list; every newly declared enum type name is appended to it.
    /// </summary>
    private DataTypeNameTerminal.NameList typeNames;

    public EnumeratedTypeNameTerminal(EnumValueTable enumValues, DataTypeNameTerminal.NameList enumTypeNames)
      : base(ResourceStrings2.GetString(-340372199))
    {
        this.enumTable = enumValues;
        this.typeNames = enumTypeNames;
        base.AstConfig.NodeType = typeof(TypeNameNode);
        // A priority above Normal lets this terminal win over normal-priority terminals that read
        // the same identifier.
        base.Priority = TerminalPriority.Normal + 10;
    }

    public override Token TryMatch(ParsingContext context, ISourceStream source)
    {
        string name = ReadIdentifier(context, source);
        if (name == null)
            return null;
        bool colonFound = false;
        bool parenFound = false;
        bool done = false;
        // The look-ahead only peeks: PreviewPosition is restored afterwards, so the token covers
        // just the identifier.
        int startPosition = source.PreviewPosition;
        // Whitespace and delimiters are skipped while any ':' is noted, and scanning stops at '('
        // (also noted), at '#' or at the first other character. Example: Color : (Red, Green) sets
        // both flags and declares Color, while Color#Red stops at '#' and matches only if Color is
        // already known.
        while (!done && !source.EOF())
        {
            char previewChar = source.PreviewChar;
            switch (previewChar)
            {
            case '(':
                parenFound = true;
                done = true;
                break;
            case '#':
                done = true;
                break;
            default:
                if (previewChar == ':')
                    colonFound = true;
                else if (!base.Grammar.IsWhitespaceOrDelimiter(previewChar))
                    done = true;
                break;
            }
            source.PreviewPosition++;
        }
        source.PreviewPosition = startPosition;
        // A colon followed by a parenthesis marks a declaration, which registers the name in the
        // table and in typeNames before the token is made.
        if (colonFound && parenFound)
        {
            this.enumTable.AddType(name);
            this.typeNames.Add(name);
            return source.CreateToken(this.OutputTerminal, name);
        }
        // Otherwise only names already in the table match, as decided by ContainsType.
        if (this.enumTable.ContainsType(name))
            return source.CreateToken(this.OutputTerminal, name);
        return null;
    }

    public sealed partial class EnumValueTable : SortedList<string, StringList>
    {
        public EnumValueTable() { }
    }
}

internal sealed partial class EnumeratedValueTerminal : Terminal
{
    /// <summary>
    /// A type-name-to-values table; TryMatch appends new values to the list of the enum type found
    /// before the word.
    /// </summary>
    private EnumeratedTypeNameTerminal.EnumValueTable enumTable;

    public EnumeratedValueTerminal(EnumeratedTypeNameTerminal.EnumValueTable enumValues)
      : base(ResourceStrings2.GetString(-340371719))
    {
        this.enumTable = enumValues;
        base.AstConfig.NodeType = typeof(EnumeratedValue);
        base.Priority = TerminalPriority.Normal + 10;
    }

    public override Token TryMatch(ParsingContext context, ISourceStream source)
    {
        // The candidate carries the word into its HasValue predicate, which picks the table
        // entries that own it.
        EnumValueCandidate candidate = new EnumValueCandidate();
        candidate.candidateValue = ReadIdentifier(context, source);
        if (candidate.candidateValue == null)
            return null;
        IEnumerable<KeyValuePair<string, StringList>> owners =
            this.enumTable.Where(new Func<KeyValuePair<string, StringList>, bool>(candidate.HasValue));
        // Exactly one owning type makes the word an enum value at once; no owner or several owners
        // go on to the checks below.
        if (owners.Count() == 1)
            return source.CreateToken(this.OutputTerminal, candidate.candidateValue);
        // If the previous token came from the terminal with this resource name, the word is not
        // taken as a value.
        if (context.PreviousToken != null && context.PreviousToken.Terminal.Name == ResourceStrings2.GetString(-340374143))
            return null;
        TokenList tokens = context.CurrentParseTree.Tokens;
        // Walks the already parsed tokens from last to first to find the enum type the value
        // belongs to; the name compared is the one EnumeratedTypeNameTerminal gives its base.
        for (int index = tokens.Count - 1; index >= 0; index--)
        {
            if (tokens[index].Terminal.Name == ResourceStrings2.GetString(-340372199))
            {
                EnumValueLookup lookup = new EnumValueLookup();
                lookup.candidateState = candidate;
                lookup.candidateText = tokens[index].Text;
                // The first table key for which IsTypeName holds against that token text becomes
                // the owner; if none holds, the backward scan continues.
                string typeName = this.enumTable.Keys.Where(new Func<string, bool>(lookup.IsTypeName)).FirstOrDefault();
                if (typeName != null)
                {
                    StringList values = this.enumTable[typeName];
                    // The value is added to that type's list only once, so repeated values create
                    // no duplicate entries.
                    if (!values.Contains(candidate.candidateValue))
                        values.Add(candidate.candidateValue);
                    return source.CreateToken(this.OutputTerminal, candidate.candidateValue);
                }
            }
            else if (tokens[index].Text == ResourceStrings2.GetString(-340361245)
                     || tokens[index].Terminal.Name == ResourceStrings2.GetString(-340363015))
            {
                // A token with a fixed text, or one from the terminal named like
                // IdentifierNameTerminal, ends the search before any enum type is found, so the
                // word gets no token.
                return null;
            }
        }
        return null;
    }

    private sealed partial class EnumValueCandidate
    {
        /// <summary>
        /// The word under test, set before the HasValue predicate runs.
        /// </summary>
        public string candidateValue;
        public EnumValueCandidate() { }
    }

    private sealed partial class EnumValueLookup
    {
        /// <summary>
        /// Lets IsTypeName see both the candidate word and the text of the type token being
        /// checked.
        /// </summary>
        public EnumValueCandidate candidateState;
        public string candidateText;
        public EnumValueLookup() { }
    }
}

internal sealed class CodeKeywordTerminal : Terminal
{
    /// <summary>
    /// Narrowed from None to Standard or Derived by the first word matched outside a declaring
    /// position.
    /// </summary>
    private KeywordScope m_scope;
    /// <summary>
    /// The 22 fixed keywords, built once in the static constructor.
    /// </summary>
    protected static KeywordList standardKeywords;
    /// <summary>
    /// The caller's list, grown when a word follows the declaring marker; when it is null, the
    /// declaring branch returns no token.
    /// </summary>
    protected KeywordList derivedKeywords;

    public CodeKeywordTerminal(KeywordScope scope, KeywordList derivedKeywordNames)
      : base(string.Format(ResourceStrings2.GetString(-340371746), (object)scope))
    {
        this.m_scope = scope;
        this.derivedKeywords = derivedKeywordNames;
        base.AstConfig.NodeType = typeof(TypeNameNode);
    }

    static CodeKeywordTerminal()
    {
        standardKeywords = new KeywordList(new string[22]
        {
            ResourceStrings2.GetString(-340371818),
            ResourceStrings2.GetString(-340371809),
            ResourceStrings2.GetString(-340361272),
            ResourceStrings2.GetString(-340361306),
            ResourceStrings2.GetString(-340371836),
            ResourceStrings2.GetString(-340371854),
            ResourceStrings2.GetString(-340371843),
            ResourceStrings2.GetString(-340371860),
            ResourceStrings2.GetString(-340371876),
            ResourceStrings2.GetString(-340371892),
            ResourceStrings2.GetString(-340371910),
            ResourceStrings2.GetString(-340371931),
            ResourceStrings2.GetString(-340371948),
            ResourceStrings2.GetString(-340371964),
            ResourceStrings2.GetString(-340371468),
            ResourceStrings2.GetString(-340371485),
            ResourceStrings2.GetString(-340371501),
            ResourceStrings2.GetString(-340371517),
            ResourceStrings2.GetString(-340371536),
            ResourceStrings2.GetString(-340371551),
            ResourceStrings2.GetString(-340371538),
            ResourceStrings2.GetString(-340371564)
        });
    }

    /// <summary>
    /// An exact, case-sensitive list lookup; TryMatch passes it upper-cased words.
    /// </summary>
    public static bool IsStandardKeyword(string name)
    {
        return standardKeywords.Contains(name);
    }

    public override Token TryMatch(ParsingContext context, ISourceStream source)
    {
        // Any grammar key term is left to the grammar's own terminals.
        string spelling = ReadUpperToken(context, source);
        if (spelling == null || base.Grammar.KeyTerms.ContainsKey(spelling))
            return null;
        // After the marker, compared in lower case, the word declares a new keyword. It must not
        // be standard, already derived or a key term, and the derived list must exist; it is then
        // appended and matched.
        if (context.PreviousToken != null && context.PreviousToken.Text.ToLower() == ResourceStrings2.GetString(-340371779))
        {
            if (standardKeywords.Contains(spelling))
                return null;
            if (this.derivedKeywords == null || this.derivedKeywords.Contains(spelling))
                return null;
            KeyTerm keyTerm;
            if (base.Grammar.KeyTerms.TryGetValue(spelling, out keyTerm))
                return null;
            this.derivedKeywords.Add(spelling);
        }
        else if ((this.m_scope == KeywordScope.None || this.m_scope == KeywordScope.Standard)
                 && standardKeywords.Contains(spelling))
        {
            // A None terminal is locked to Standard by its first standard keyword, so it stops
            // matching derived ones.
            this.m_scope = KeywordScope.Standard;
        }
        else if (this.m_scope == KeywordScope.None || this.m_scope == KeywordScope.Derived)
        {
            // Only registered derived keywords match here; for a None scope this locks the
            // terminal to Derived.
            if (this.derivedKeywords.Contains(spelling))
                this.m_scope = KeywordScope.Derived;
            else
                return null;
        }
        else
        {
            return null;
        }
        return source.CreateToken(this.OutputTerminal, spelling);
    }

    /// <summary>
    /// Reads up to the next whitespace or grammar delimiter and returns the text upper-cased.
    /// Returns null when the first character already stops it; PreviewPosition is left after the
    /// word.
    /// </summary>
    protected string ReadUpperToken(ParsingContext context, ISourceStream source)
    {
        CharList charList = new CharList();
        while (!source.EOF())
        {
            char previewChar = source.PreviewChar;
            if (base.Grammar.IsWhitespaceOrDelimiter(previewChar))
                break;
            charList.Add(previewChar);
            source.PreviewPosition++;
        }
        if (charList.Count == 0)
            return null;
        string text = new string(charList.ToArray());
        return text.ToUpper();
    }

    public sealed class KeywordList : StringList
    {
        public KeywordList() { }
        public KeywordList(params string[] values) : base(values) { }
    }

    public enum KeywordScope
    {
        None = 0,
        Standard = 1,
        Derived = 2
    }
}

/// <summary>
/// A more elaborate terminal definition with a populated vocabulary.
/// </summary>
internal sealed class StandardFunctionTerminal : Terminal
{
    /// <summary>
    /// Narrowed from None to Standard or Derived by the first word matched outside a declaring
    /// position.
    /// </summary>
    private FunctionScope m_scope;
    /// <summary>
    /// Fixed function names, shared by every instance and extended with generated conversion names
    /// in the static constructor.
    /// </summary>
    protected static FunctionNameList functionNames;
    /// <summary>
    /// The caller's list, appended to when a word follows the declaring marker.
    /// </summary>
    protected FunctionNameList derivedFunctionNames;

    static StandardFunctionTerminal()
    {
        functionNames = new FunctionNameList(new string[69]
        {
            ResourceStrings2.GetString(-340367656),
            ResourceStrings2.GetString(-340371582),
            ResourceStrings2.GetString(-340371590),
            ResourceStrings2.GetString(-340371603),
            ResourceStrings2.GetString(-340371638),
            ResourceStrings2.GetString(-340371677),
            ResourceStrings2.GetString(-340371685),
            ResourceStrings2.GetString(-340373262),
            ResourceStrings2.GetString(-340373269),
            ResourceStrings2.GetString(-340367727),
            ResourceStrings2.GetString(-340367775),
            ResourceStrings2.GetString(-340367781),
            ResourceStrings2.GetString(-340367794),
            ResourceStrings2.GetString(-340367840),
            ResourceStrings2.GetString(-340367852),
            ResourceStrings2.GetString(-340367864),
            ResourceStrings2.GetString(-340367364),
            ResourceStrings2.GetString(-340367408),
            ResourceStrings2.GetString(-340367414),
            ResourceStrings2.GetString(-340367428),
            ResourceStrings2.GetString(-340373312),
            ResourceStrings2.GetString(-340373298),
            ResourceStrings2.GetString(-340373324),
            ResourceStrings2.GetString(-340373342),
            ResourceStrings2.GetString(-340364304),
            ResourceStrings2.GetString(-340367466),
            ResourceStrings2.GetString(-340373336),
            ResourceStrings2.GetString(-340367489),
            ResourceStrings2.GetString(-340367548),
            ResourceStrings2.GetString(-340367566),
            ResourceStrings2.GetString(-340367560),
            ResourceStrings2.GetString(-340364753),
            ResourceStrings2.GetString(-340364779),
            ResourceStrings2.GetString(-340364798),
            ResourceStrings2.GetString(-340373353),
            ResourceStrings2.GetString(-340367578),
            ResourceStrings2.GetString(-340369161),
            ResourceStrings2.GetString(-340369194),
            ResourceStrings2.GetString(-340369188),
            ResourceStrings2.GetString(-340369218),
            ResourceStrings2.GetString(-340373347),
            ResourceStrings2.GetString(-340373366),
            ResourceStrings2.GetString(-340373389),
            ResourceStrings2.GetString(-340373384),
            ResourceStrings2.GetString(-340373407),
            ResourceStrings2.GetString(-340373394),
            ResourceStrings2.GetString(-340369236),
            ResourceStrings2.GetString(-340369269),
            ResourceStrings2.GetString(-340369282),
            ResourceStrings2.GetString(-340369302),
            ResourceStrings2.GetString(-340369320),
            ResourceStrings2.GetString(-340369339),
            ResourceStrings2.GetString(-340369354),
            ResourceStrings2.GetString(-340369373),
            ResourceStrings2.GetString(-340369363),
            ResourceStrings2.GetString(-340373417),
            ResourceStrings2.GetString(-340373434),
            ResourceStrings2.GetString(-340373451),
            ResourceStrings2.GetString(-340373461),
            ResourceStrings2.GetString(-340373478),
            ResourceStrings2.GetString(-340373490),
            ResourceStrings2.GetString(-340372995),
            ResourceStrings2.GetString(-340373037),
            ResourceStrings2.GetString(-340373055),
            ResourceStrings2.GetString(-340373071),
            ResourceStrings2.GetString(-340373085),
            ResourceStrings2.GetString(-340373075),
            ResourceStrings2.GetString(-340373113),
            ResourceStrings2.GetString(-340373129)
        });
        // These type names reuse resource entries that also appear in DataTypeNameTerminal's
        // string, signed, unsigned and real lists: 9, 3 and 2 names.
        string[] mainTypes = new string[9]
        {
            ResourceStrings2.GetString(-340367877),
            ResourceStrings2.GetString(-340367898),
            ResourceStrings2.GetString(-340367918),
            ResourceStrings2.GetString(-340367931),
            ResourceStrings2.GetString(-340367949),
            ResourceStrings2.GetString(-340367938),
            ResourceStrings2.GetString(-340367983),
            ResourceStrings2.GetString(-340367972),
            ResourceStrings2.GetString(-340367992)
        };
        string[] extraTypes = new string[3]
        {
            ResourceStrings2.GetString(-340368372),
            ResourceStrings2.GetString(-340367906),
            ResourceStrings2.GetString(-340367963)
        };
        string[] realTypes = new string[2]
        {
            ResourceStrings2.GetString(-340368049),
            ResourceStrings2.GetString(-340368087)
        };
        IEnumerable<string> allTypes = mainTypes.Concat(extraTypes).Concat(realTypes);
        // Every ordered pair of distinct types among the 14 adds one formatted name with the inner
        // type first. That gives 14 × 13 = 182 names, with both directions of each pair included.
        foreach (string outerType in allTypes)
        {
            foreach (string innerType in allTypes)
            {
                if (innerType != outerType)
                    functionNames.Add(string.Format(ResourceStrings2.GetString(-340368012), (object)innerType, (object)outerType));
            }
        }
        // Each of the 11 types in mainTypes and realTypes adds four more formatted names, 44 in
        // all, so the list ends with 69 + 182 + 44 = 295 entries.
        foreach (string typeName in mainTypes.Concat(realTypes))
        {
            functionNames.Add(string.Format(ResourceStrings2.GetString(-340373148), (object)typeName));
            functionNames.Add(string.Format(ResourceStrings2.GetString(-340373163), (object)typeName));
            functionNames.Add(string.Format(ResourceStrings2.GetString(-340373174), (object)typeName));
            functionNames.Add(string.Format(ResourceStrings2.GetString(-340373187), (object)typeName));
        }
    }

    public StandardFunctionTerminal(FunctionScope scope, FunctionNameList derivedNames)
      : base(string.Format(ResourceStrings2.GetString(-340373228), (object)scope))
    {
        this.m_scope = scope;
        this.derivedFunctionNames = derivedNames;
        base.AstConfig.NodeType = typeof(TypeNameNode);
    }

    /// <summary>
    /// Checks only the static list, not the generator's function lists that TryMatch also consults.
    /// </summary>
    public static bool IsFunctionName(string name)
    {
        return functionNames.Contains(name);
    }

    public override Token TryMatch(ParsingContext context, ISourceStream source)
    {
        string spelling = ReadFunctionToken(context, source);
        if (spelling == null)
            return null;
        // A word after the declaring marker is a new function name. It is rejected if it is in the
        // static list while this terminal is Standard, if it is already derived or if it is a key
        // term; otherwise it is appended.
        if (context.PreviousToken != null && context.PreviousToken.Text.ToLower() == ResourceStrings2.GetString(-340372746))
        {
            if (functionNames.Contains(spelling) && this.m_scope == FunctionScope.Standard)
                return null;
            if (this.derivedFunctionNames.Contains(spelling))
                return null;
            KeyTerm keyTerm;
            if (base.Grammar.KeyTerms.TryGetValue(spelling, out keyTerm))
                return null;
            this.derivedFunctionNames.Add(spelling);
        }
        else if ((this.m_scope == FunctionScope.None || this.m_scope == FunctionScope.Standard)
                 && (functionNames.Contains(spelling)
                     || ST_1131.Generator.Generator.generator != null
                        && (ST_1131.Generator.Generator.generator.symbolTargetFunctions.IsFunctionName(spelling)
                            || ST_1131.Generator.Generator.generator.symbolStandardFunctions.IsFunctionName(spelling))))
        {
            // Standard names come from the static list or, when the global generator exists, from
            // its target and standard function lists. The first such match locks a None terminal
            // to Standard.
            this.m_scope = FunctionScope.Standard;
        }
        else if ((this.m_scope == FunctionScope.None || this.m_scope == FunctionScope.Derived)
                 && this.derivedFunctionNames.Contains(spelling))
        {
            // Derived names count only as calls: the peek skips spaces and tabs, needs '(' next,
            // then restores PreviewPosition. Example: Foo (x) matches, but Foo followed by a
            // newline and then (x) does not.
            int startPosition = source.PreviewPosition;
            bool parenFound = false;
            while (!source.EOF())
            {
                char previewChar = source.PreviewChar;
                if (previewChar == '(')
                {
                    parenFound = true;
                    break;
                }
                if (previewChar != ' ' && previewChar != '\t')
                    break;
                source.PreviewPosition++;
            }
            source.PreviewPosition = startPosition;
            if (!parenFound)
                return null;
            // A None terminal is now locked to Derived.
            this.m_scope = FunctionScope.Derived;
        }
        else
        {
            return null;
        }
        return source.CreateToken(this.OutputTerminal, spelling);
    }

    /// <summary>
    /// Reads the same way as CodeKeywordTerminal.ReadUpperToken: up to whitespace or a delimiter,
    /// upper-cased, and null when empty.
    /// </summary>
    protected string ReadFunctionToken(ParsingContext context, ISourceStream source)
    {
        CharList charList = new CharList();
        while (!source.EOF())
        {
            char previewChar = source.PreviewChar;
            if (base.Grammar.IsWhitespaceOrDelimiter(previewChar))
                break;
            charList.Add(previewChar);
            source.PreviewPosition++;
        }
        if (charList.Count == 0)
            return null;
        string text = new string(charList.ToArray());
        return text.ToUpper();
    }

    public sealed class FunctionNameList : StringList
    {
        public FunctionNameList() { }
        public FunctionNameList(params string[] values) : base(values) { }
    }

    public enum FunctionScope
    {
        None = 0,
        Standard = 1,
        Derived = 2
    }

} //StandardFunctionTerminal class
