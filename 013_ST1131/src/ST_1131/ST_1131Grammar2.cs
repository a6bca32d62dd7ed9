/*
 * Builds an Irony parser grammar for the Structured Text language named in the Language attribute,
 * with keywords, operators and term names fetched through ResourceStrings2.GetString. Both
 * constructors run InitGrammar, which wires terminals and NonTerminals from literals up through
 * types, variables, declarations, statements and expressions into a library of declarations, then
 * picks the start symbol with SetRoot. Four name tables created there are handed to custom
 * terminals and emptied together by Reset. InitConstantFdTerminal later adds names from the code
 * generator's symbol table to one constant terminal, and BuildAst turns a finished parse tree into
 * AST nodes.
 */
namespace ST_1131
{
        using System;
        using System.Text;
        using Irony.Ast;
        using Irony.Interpreter;
        using Irony.Interpreter.Ast;
        using Irony.Parsing;

        /// <summary>
        /// Registers the grammar with Irony's language metadata; the class is sealed, so the
        /// grammar changes by editing InitGrammar, not through a subclass.
        /// </summary>
        [Language("ST_1131 2", "1.5", "1131 Structured Text")]
        public sealed class ST_1131Grammar2 : Grammar
        {
            /// <summary>
            /// Handed to DerivedTypeNameTerminal and EnumeratedTypeNameTerminal in InitGrammar; it
            /// is created there, so it stays null until a constructor has run, and Reset empties
            /// it.
            /// </summary>
            DataTypeNameTerminal.NameList _derivedTypeNames;

            /// <summary>
            /// Handed to the derived-scope StandardFunctionTerminal, while the standard-scope
            /// terminal gets null instead; Reset empties it.
            /// </summary>
            StandardFunctionTerminal.FunctionNameList _functionNames;

            /// <summary>
            /// Handed to the derived-scope CodeKeywordTerminal behind function block names; Reset
            /// empties it.
            /// </summary>
            CodeKeywordTerminal.KeywordList _functionBlockNames;

            /// <summary>
            /// One table is given to both EnumeratedTypeNameTerminal and EnumeratedValueTerminal,
            /// so the type-name and value terminals consult the same entries; Reset empties it.
            /// </summary>
            EnumeratedTypeNameTerminal.EnumValueTable _enumeratedValues;

            /// <summary>
            /// The five NonTerminals kept as fields are exactly the ones SetRoot can choose as
            /// start symbol; the rest of the grammar lives in locals of InitGrammar.
            /// </summary>
            NonTerminal _functionDeclaration;
            NonTerminal _functionBlockDeclaration;
            NonTerminal _library;
            NonTerminal _globalVarDeclarationsList;
            NonTerminal _dataTypeDeclaration;
            /// <summary>
            /// One alternative of the constant rule; it starts with no entries, and
            /// InitConstantFdTerminal adds entries from the generator symbol table.
            /// </summary>
            ConstantTerminal _fdConstant;
            /// <summary>
            /// Backing field for EnableReset; when it is false, Reset leaves the name tables
            /// untouched.
            /// </summary>
            bool _enableReset;

            /// <summary>
            /// Passing false to the Irony base constructor makes keyword and identifier matching
            /// case-insensitive; the empty root makes SetRoot pick the library rule.
            /// </summary>
            public ST_1131Grammar2()
                : base(false)
            {
                // Set before InitGrammar, so Reset clears the name tables unless a caller turns
                // the flag off afterwards.
                EnableReset = true;
                InitGrammar(string.Empty);
            }

            /// <summary>
            /// root is the name of the NonTerminal to use as start symbol; an unknown name falls
            /// back to the library rule through the check at the end of InitGrammar.
            /// </summary>
            public ST_1131Grammar2(string root)
                : base(false)
            {
                EnableReset = true;
                InitGrammar(root);
            }

            /// <summary>
            /// Decides whether Reset clears the derived type, function, function block and
            /// enumerated value tables; both constructors set it to true.
            /// </summary>
            public bool EnableReset
            {
                get { return _enableReset; }
                set { _enableReset = value; }
            }

            /// <summary>
            /// Builds the grammar in dependency order. Many NonTerminals are created before their
            /// Rule is assigned because the rules refer to each other recursively, and every Rule
            /// has to be set before Irony builds parser data from the grammar. root goes to SetRoot
            /// at the very end.
            /// </summary>
            void InitGrammar(string root)
            {
                GrammarComments = ResourceStrings2.GetString(-340372767);
                // Plain assignment replaces any flags the base class had set; CreateAst is the
                // flag BuildAst checks before it builds nodes.
                LanguageFlags = LanguageFlags.CreateAst;

                #region Reserved Words

                // Marked reserved words are scanned only as keywords, so none of these texts can
                // serve as an identifier; many of the same keys reappear below as rule texts.
                MarkReservedWords(ResourceStrings2.GetString(-340372784), ResourceStrings2.GetString(-340364753), ResourceStrings2.GetString(-340373779), ResourceStrings2.GetString(-340372771));
                MarkReservedWords(ResourceStrings2.GetString(-340367590), ResourceStrings2.GetString(-340375577), ResourceStrings2.GetString(-340368372));
                MarkReservedWords(ResourceStrings2.GetString(-340372790), ResourceStrings2.GetString(-340372815), ResourceStrings2.GetString(-340375007));
                MarkReservedWords(ResourceStrings2.GetString(-340372127), ResourceStrings2.GetString(-340372152), ResourceStrings2.GetString(-340367949),
                                  ResourceStrings2.GetString(-340372827), ResourceStrings2.GetString(-340372164), ResourceStrings2.GetString(-340367898));
                MarkReservedWords(ResourceStrings2.GetString(-340372846), ResourceStrings2.GetString(-340372839), ResourceStrings2.GetString(-340372859),
                                  ResourceStrings2.GetString(-340372878), ResourceStrings2.GetString(-340372893), ResourceStrings2.GetString(-340372910),
                                  ResourceStrings2.GetString(-340372918), ResourceStrings2.GetString(-340372940), ResourceStrings2.GetString(-340372949),
                                  ResourceStrings2.GetString(-340372992), ResourceStrings2.GetString(-340372979));
                MarkReservedWords(ResourceStrings2.GetString(-340372509), ResourceStrings2.GetString(-340372528), ResourceStrings2.GetString(-340372537),
                                  ResourceStrings2.GetString(-340372554), ResourceStrings2.GetString(-340372569), ResourceStrings2.GetString(-340372584),
                                  ResourceStrings2.GetString(-340372597), ResourceStrings2.GetString(-340372619), ResourceStrings2.GetString(-340372635),
                                  ResourceStrings2.GetString(-340372653));
                MarkReservedWords(ResourceStrings2.GetString(-340372642), ResourceStrings2.GetString(-340361291), ResourceStrings2.GetString(-340372662),
                                  ResourceStrings2.GetString(-340372688), ResourceStrings2.GetString(-340372673), ResourceStrings2.GetString(-340372690));
                MarkReservedWords(ResourceStrings2.GetString(-340372733), ResourceStrings2.GetString(-340367931), ResourceStrings2.GetString(-340372728));
                MarkReservedWords(ResourceStrings2.GetString(-340367938), ResourceStrings2.GetString(-340368087), ResourceStrings2.GetString(-340367918));
                MarkReservedWords(ResourceStrings2.GetString(-340364304));
                MarkReservedWords(ResourceStrings2.GetString(-340370177), ResourceStrings2.GetString(-340373353));
                MarkReservedWords(ResourceStrings2.GetString(-340372208), ResourceStrings2.GetString(-340370196), ResourceStrings2.GetString(-340364779));
                MarkReservedWords(ResourceStrings2.GetString(-340370219));
                MarkReservedWords(ResourceStrings2.GetString(-340361249), ResourceStrings2.GetString(-340368049), ResourceStrings2.GetString(-340370233),
                                  ResourceStrings2.GetString(-340370249), ResourceStrings2.GetString(-340370268), ResourceStrings2.GetString(-340370287),
                                  ResourceStrings2.GetString(-340370304), ResourceStrings2.GetString(-340376574));
                MarkReservedWords(ResourceStrings2.GetString(-340367906), ResourceStrings2.GetString(-340370291), ResourceStrings2.GetString(-340367179),
                                  ResourceStrings2.GetString(-340370312));
                MarkReservedWords(ResourceStrings2.GetString(-340370331), ResourceStrings2.GetString(-340370352), ResourceStrings2.GetString(-340372187),
                                  ResourceStrings2.GetString(-340372116), ResourceStrings2.GetString(-340370337), ResourceStrings2.GetString(-340372158),
                                  ResourceStrings2.GetString(-340370364), ResourceStrings2.GetString(-340370379), ResourceStrings2.GetString(-340370400));
                MarkReservedWords(ResourceStrings2.GetString(-340367972), ResourceStrings2.GetString(-340367983), ResourceStrings2.GetString(-340367992),
                                  ResourceStrings2.GetString(-340370385), ResourceStrings2.GetString(-340367963));
                MarkReservedWords(ResourceStrings2.GetString(-340361474), ResourceStrings2.GetString(-340370405), ResourceStrings2.GetString(-340370424),
                                  ResourceStrings2.GetString(-340361709), ResourceStrings2.GetString(-340373588), ResourceStrings2.GetString(-340361935),
                                  ResourceStrings2.GetString(-340361919), ResourceStrings2.GetString(-340361904), ResourceStrings2.GetString(-340361722));
                MarkReservedWords(ResourceStrings2.GetString(-340369927), ResourceStrings2.GetString(-340369947), ResourceStrings2.GetString(-340367877),
                                  ResourceStrings2.GetString(-340366538));
                MarkReservedWords(ResourceStrings2.GetString(-340364798));

                #endregion

                // A comment terminal with start and end symbols; placing it in NonGrammarTerminals
                // lets the scanner skip it between any two tokens without any rule mentioning it.
                var comment = new CommentTerminal(ResourceStrings2.GetString(-340369968), ResourceStrings2.GetString(-340369982), ResourceStrings2.GetString(-340369973));
                NonGrammarTerminals.Add(comment);

                // Punctuation tokens are dropped from AST child lists, so node classes receive
                // only meaningful children; semi, colon, comma and the bracket pairs below use
                // keys from this list.
                MarkPunctuation(ResourceStrings2.GetString(-340361245), ResourceStrings2.GetString(-340365079), ResourceStrings2.GetString(-340377453),
                                ResourceStrings2.GetString(-340370000), ResourceStrings2.GetString(-340366483), ResourceStrings2.GetString(-340366565),
                                ResourceStrings2.GetString(-340362232), ResourceStrings2.GetString(-340361744), ResourceStrings2.GetString(-340377437),
                                ResourceStrings2.GetString(-340377429), ResourceStrings2.GetString(-340375884));
                // Brace pairs let Irony match opening and closing tokens; the fourth pair reuses
                // the comment terminal's start and end texts.
                RegisterBracePair(ResourceStrings2.GetString(-340366483), ResourceStrings2.GetString(-340366565));
                RegisterBracePair(ResourceStrings2.GetString(-340377437), ResourceStrings2.GetString(-340377429));
                RegisterBracePair(ResourceStrings2.GetString(-340362232), ResourceStrings2.GetString(-340361744));
                RegisterBracePair(ResourceStrings2.GetString(-340369982), ResourceStrings2.GetString(-340369973));

                // ToTerm's second argument is the name by which the term is shown, for instance in
                // the expected-terms list of a syntax error, instead of its raw text.
                var semi = ToTerm(ResourceStrings2.GetString(-340361245), ResourceStrings2.GetString(-340369991));
                var colon = ToTerm(ResourceStrings2.GetString(-340375884), ResourceStrings2.GetString(-340370012));
                var comma = ToTerm(ResourceStrings2.GetString(-340365079), ResourceStrings2.GetString(-340370032));
                var assign = ToTerm(ResourceStrings2.GetString(-340370020), ResourceStrings2.GetString(-340374143));

                // Created early because subscripts, parameters and statements refer to expression
                // long before its Rule is set in the statements section.
                var expression = new NonTerminal(ResourceStrings2.GetString(-340375572), typeof(Nodes.Expression));
                // Its Rule is assigned in the function block section, after fbNameDeclaration and
                // externalDeclaration have already referred to it.
                var functionBlockTypeName = new NonTerminal(ResourceStrings2.GetString(-340374228));

                ToTerm(ResourceStrings2.GetString(-340367590), ResourceStrings2.GetString(-340367590));

                // The two identifier terminals differ only in the boolean argument; the one built
                // with true appears only in var1List, where names are declared, and the other is
                // used everywhere else.
                var identifier = new IdentifierNameTerminal(this, false);
                var declaredIdentifier = new IdentifierNameTerminal(this, true);

                // Wrapping the parenthesis token in a NonTerminal gives it the ParanNode type and
                // a place for PreferShiftHere, which makes the parser builder shift the
                // parenthesis when a shift-reduce conflict arises at this point.
                var lParen = new NonTerminal(ResourceStrings2.GetString(-340364729), typeof(Nodes.ParanNode));
                lParen.Rule = PreferShiftHere() + ResourceStrings2.GetString(-340366483);

                var rParen = new NonTerminal(ResourceStrings2.GetString(-340364749), typeof(Nodes.ParanNode));
                rParen.Rule = ResourceStrings2.GetString(-340366565);

                // The bracket wrappers carry no node type; array specifications, array
                // initializers, subscripts and string length specs all reuse them.
                var lBracket = new NonTerminal(ResourceStrings2.GetString(-340370043));
                lBracket.Rule = ResourceStrings2.GetString(-340377437);

                var rBracket = new NonTerminal(ResourceStrings2.GetString(-340370059));
                rBracket.Rule = ResourceStrings2.GetString(-340377429);

                // Each operator gets its own NonTerminal typed InfixOperatorNode, so the operator
                // becomes a node between the two operand nodes in the expression rules below.
                var orOp = new NonTerminal(ResourceStrings2.GetString(-340364779), typeof(Nodes.InfixOperatorNode));
                orOp.Rule = ResourceStrings2.GetString(-340364779);

                var xorOp = new NonTerminal(ResourceStrings2.GetString(-340364798), typeof(Nodes.InfixOperatorNode));
                xorOp.Rule = ResourceStrings2.GetString(-340364798);

                var andOp = new NonTerminal(ResourceStrings2.GetString(-340364753), typeof(Nodes.InfixOperatorNode));
                // andOp accepts two different spellings, and both produce the same
                // InfixOperatorNode.
                andOp.Rule = ToTerm(ResourceStrings2.GetString(-340364753)) | ResourceStrings2.GetString(-340363736);

                var addOp = new NonTerminal(ResourceStrings2.GetString(-340370075), typeof(Nodes.InfixOperatorNode));
                addOp.Rule = ResourceStrings2.GetString(-340370096);

                var subOp = new NonTerminal(ResourceStrings2.GetString(-340370088), typeof(Nodes.InfixOperatorNode));
                subOp.Rule = ResourceStrings2.GetString(-340370108);

                var mulOp = new NonTerminal(ResourceStrings2.GetString(-340370100), typeof(Nodes.InfixOperatorNode));
                mulOp.Rule = ResourceStrings2.GetString(-340375172);

                var divOp = new NonTerminal(ResourceStrings2.GetString(-340370113), typeof(Nodes.InfixOperatorNode));
                divOp.Rule = ResourceStrings2.GetString(-340370136);

                var modOp = new NonTerminal(ResourceStrings2.GetString(-340370160), typeof(Nodes.InfixOperatorNode));
                modOp.Rule = ResourceStrings2.GetString(-340364304);

                var eqOp = new NonTerminal(ResourceStrings2.GetString(-340370174), typeof(Nodes.InfixOperatorNode));
                eqOp.Rule = ResourceStrings2.GetString(-340364792);

                var neOp = new NonTerminal(ResourceStrings2.GetString(-340369678), typeof(Nodes.InfixOperatorNode));
                neOp.Rule = ResourceStrings2.GetString(-340364310);

                var ltOp = new NonTerminal(ResourceStrings2.GetString(-340369690), typeof(Nodes.InfixOperatorNode));
                ltOp.Rule = ResourceStrings2.GetString(-340369711);

                var gtOp = new NonTerminal(ResourceStrings2.GetString(-340369703), typeof(Nodes.InfixOperatorNode));
                gtOp.Rule = ResourceStrings2.GetString(-340361979);

                var ltEqOp = new NonTerminal(ResourceStrings2.GetString(-340369713), typeof(Nodes.InfixOperatorNode));
                ltEqOp.Rule = ResourceStrings2.GetString(-340369760);

                var gtEqOp = new NonTerminal(ResourceStrings2.GetString(-340369751), typeof(Nodes.InfixOperatorNode));
                gtEqOp.Rule = ResourceStrings2.GetString(-340369791);

                var powOp = new NonTerminal(ResourceStrings2.GetString(-340364290), typeof(Nodes.InfixOperatorNode));
                powOp.Rule = ResourceStrings2.GetString(-340364359);

                // The first alternative reuses subOp's token text under the second alternative's
                // term name, so both forms appear under one name. The resulting NotNode precedes a
                // primaryExpression in unaryExpression and an identifier in paramAssignment.
                var unaryOp = new NonTerminal(ResourceStrings2.GetString(-340373353), typeof(Nodes.NotNode));
                unaryOp.Rule = ToTerm(ResourceStrings2.GetString(-340370108), ResourceStrings2.GetString(-340373353))
                               | ToTerm(ResourceStrings2.GetString(-340373353), ResourceStrings2.GetString(-340373353));

                // Declared here because typeDeclaration and globalVarSpec use them; their rules
                // are assigned with the string variable declarations.
                var stringTypeSpec = new NonTerminal(ResourceStrings2.GetString(-340374474));
                var wstringTypeSpec = new NonTerminal(ResourceStrings2.GetString(-340374666));

                /*** Constants ***/
                var constant = new NonTerminal(ResourceStrings2.GetString(-340368181), typeof(Nodes.ConstantNode));
                // Kept in a field so that InitConstantFdTerminal can add entries after
                // construction; until then it holds no constants.
                _fdConstant = new ConstantTerminal(ResourceStrings2.GetString(-340369778), typeof(Nodes.ConstantNode));

                var numericLiteral = new NonTerminal(ResourceStrings2.GetString(-340369796), typeof(Nodes.LiteralNode));
                // Used only for string length specs; AllowLetterAfter lets a letter follow the
                // digits directly, and AllowUnderscore permits underscores within the digits.
                var unsignedInteger = new NumberLiteral(ResourceStrings2.GetString(-340374121),
                    NumberOptions.IntOnly | NumberOptions.AllowLetterAfter | NumberOptions.AllowUnderscore, typeof(Nodes.LiteralNode));
                // Signed integers only; used for subrange bounds and for case labels.
                var signedInteger = new NumberLiteral(ResourceStrings2.GetString(-340369834),
                    NumberOptions.IntOnly | NumberOptions.AllowSign | NumberOptions.AllowUnderscore, typeof(Nodes.LiteralNode));

                var booleanLiteral = new ConstantTerminal(ResourceStrings2.GetString(-340362010), typeof(Nodes.LiteralNode));

                // The match comes from TypedNumberLiteral, which accepts a sign and underscores,
                // while the LiteralNode type comes from the wrapping NonTerminal.
                numericLiteral.Rule = new TypedNumberLiteral(ResourceStrings2.GetString(-340369796), NumberOptions.AllowSign | NumberOptions.AllowUnderscore);

                // Four spellings map to two values, two of them to true and two to false; the
                // first two keys are also marked reserved above.
                booleanLiteral.Add(ResourceStrings2.GetString(-340370379), true);
                booleanLiteral.Add(ResourceStrings2.GetString(-340372642), false);
                booleanLiteral.Add(ResourceStrings2.GetString(-340369845), true);
                booleanLiteral.Add(ResourceStrings2.GetString(-340369861), false);

                // The two string kinds are told apart by the prefix each registers, and each pairs
                // with its own type spec: singleByteString with stringTypeSpec and
                // doubleByteString with wstringTypeSpec.
                var stringLiteral = new NonTerminal(ResourceStrings2.GetString(-340369880));
                var singleByteString = new DollarEscapedStringLiteral(ResourceStrings2.GetString(-340362042), typeof(Nodes.ConstantNode));
                var doubleByteString = new DollarEscapedStringLiteral(ResourceStrings2.GetString(-340362075), typeof(Nodes.ConstantNode));
                stringLiteral.Rule = singleByteString | doubleByteString;
                // AllowsAllEscapes turns on every kind of escape sequence Irony's string options
                // offer for literals that carry this prefix.
                singleByteString.AddPrefix(ResourceStrings2.GetString(-340369917), StringOptions.AllowsAllEscapes);
                doubleByteString.AddPrefix(ResourceStrings2.GetString(-340369907), StringOptions.AllowsAllEscapes);

                // All four literal forms below follow one pattern: a long or short keyword, a
                // shared separator token, then the value matched by a custom terminal.
                var timeLiteral = new NonTerminal(ResourceStrings2.GetString(-340369412));

                var duration = new NonTerminal(ResourceStrings2.GetString(-340369453));
                var interval = new TimeIntervalTerminal();
                var timeKeyword = ToTerm(ResourceStrings2.GetString(-340369470), ResourceStrings2.GetString(-340369462));
                var shortTimeKeyword = ToTerm(ResourceStrings2.GetString(-340372187), ResourceStrings2.GetString(-340369474));
                // The long and short keywords lead to the same TimeIntervalTerminal, so both
                // spellings yield the same shape of parse.
                duration.Rule = timeKeyword + ResourceStrings2.GetString(-340369491) + interval;
                duration.Rule |= shortTimeKeyword + ResourceStrings2.GetString(-340369491) + interval;

                var timeOfDayKeyword = ToTerm(ResourceStrings2.GetString(-340372158), ResourceStrings2.GetString(-340369515));
                var shortTimeOfDayKeyword = ToTerm(ResourceStrings2.GetString(-340372116), ResourceStrings2.GetString(-340369532));
                // daytime and calendarDate are single terminal instances that timeOfDay, date and
                // dateAndTime all reuse.
                var daytime = new TimeOfDayTerminal();
                var timeOfDay = new NonTerminal(ResourceStrings2.GetString(-340369546));
                timeOfDay.Rule = timeOfDayKeyword + ResourceStrings2.GetString(-340369491) + daytime;
                timeOfDay.Rule |= shortTimeOfDayKeyword + ResourceStrings2.GetString(-340369491) + daytime;

                var date = new NonTerminal(ResourceStrings2.GetString(-340369564));
                var dateKeyword = ToTerm(ResourceStrings2.GetString(-340369581), ResourceStrings2.GetString(-340369573));
                var shortDateKeyword = ToTerm(ResourceStrings2.GetString(-340372127), ResourceStrings2.GetString(-340369589));
                var calendarDate = new DateTerminal();
                date.Rule = dateKeyword + ResourceStrings2.GetString(-340369491) + calendarDate;
                date.Rule |= shortDateKeyword + ResourceStrings2.GetString(-340369491) + calendarDate;

                var dateAndTime = new NonTerminal(ResourceStrings2.GetString(-340369606));
                var dateAndTimeKeyword = ToTerm(ResourceStrings2.GetString(-340372164), ResourceStrings2.GetString(-340369618));
                var shortDateAndTimeKeyword = ToTerm(ResourceStrings2.GetString(-340372152), ResourceStrings2.GetString(-340369640));
                // The date and the time are joined by the same token text that subOp matches, so
                // inside this literal that token separates the two parts rather than being read as
                // an operator.
                dateAndTime.Rule = dateAndTimeKeyword + ResourceStrings2.GetString(-340369491) + calendarDate + ResourceStrings2.GetString(-340370108) + daytime;
                dateAndTime.Rule |= shortDateAndTimeKeyword + ResourceStrings2.GetString(-340369491) + calendarDate + ResourceStrings2.GetString(-340370108) + daytime;

                timeLiteral.Rule = duration | timeOfDay | date | dateAndTime;

                // Since _fdConstant is one of the constant alternatives, names added to it parse
                // wherever a constant may appear; IsConstant marks the term for Irony's constant
                // handling.
                constant.Rule = numericLiteral | stringLiteral | timeLiteral | booleanLiteral | _fdConstant;
                constant.Flags = TermFlags.IsConstant;

                /*** Data types ***/
                var elementaryTypeName = new NonTerminal(ResourceStrings2.GetString(-340362847), typeof(Nodes.ElementaryTypeNameNode));
                // The elementary and generic name terminals get no name list, while derived names
                // are checked against _derivedTypeNames.
                elementaryTypeName.Rule = new DataTypeNameTerminal(DataTypeNameTerminal.DataTypeKind.Elementary, (DataTypeNameTerminal.NameList)null);

                var genericTypeName = new NonTerminal(ResourceStrings2.GetString(-340369659));
                genericTypeName.Rule = new DataTypeNameTerminal(DataTypeNameTerminal.DataTypeKind.Generic, (DataTypeNameTerminal.NameList)null);
                genericTypeName.Flags = TermFlags.IsTransient;

                // IsTransient makes Irony replace this node with its single child, so the tree
                // holds the name terminal directly.
                var derivedTypeName = new NonTerminal(ResourceStrings2.GetString(-340371203));
                _derivedTypeNames = new DataTypeNameTerminal.NameList();
                derivedTypeName.Rule = new DerivedTypeNameTerminal(_derivedTypeNames);
                derivedTypeName.Flags = TermFlags.IsTransient;

                var nonGenericTypeName = new NonTerminal(ResourceStrings2.GetString(-340374224));
                nonGenericTypeName.Rule = elementaryTypeName | derivedTypeName;

                var anyTypeName = new NonTerminal(ResourceStrings2.GetString(-340371243));
                anyTypeName.Rule = nonGenericTypeName | genericTypeName;

                var subrange = new NonTerminal(ResourceStrings2.GetString(-340371250));
                // A subrange is two signed integers around a punctuation token, so the bounds are
                // its only AST children; array bounds and case labels both use it.
                subrange.Rule = signedInteger + ResourceStrings2.GetString(-340370000) + signedInteger;

                var subrangeList = new NonTerminal(ResourceStrings2.GetString(-340373799));
                // MakePlusRule with a delimiter builds a one-or-more list separated by commas; two
                // ranges, for example, describe a two-dimensional array.
                subrangeList.Rule = MakePlusRule(subrangeList, comma, subrange);

                var enumeratedSpecification = new NonTerminal(ResourceStrings2.GetString(-340374191));
                enumeratedSpecification.Precedence = 10;

                var enumeratedValueList = new NonTerminal(ResourceStrings2.GetString(-340371271));
                // An EnumeratedValue is either qualified (type name, separator, value name) or
                // just the bare value name; the separator is the same token used in the time and
                // date literals.
                var enumeratedValue = new NonTerminal(ResourceStrings2.GetString(-340368198), typeof(Nodes.EnumeratedValue));
                _enumeratedValues = new EnumeratedTypeNameTerminal.EnumValueTable();
                // The type-name terminal receives both _enumeratedValues and _derivedTypeNames,
                // while the value terminal receives only the value table.
                var enumeratedTypeName = new EnumeratedTypeNameTerminal(_enumeratedValues, _derivedTypeNames);
                var enumeratedValueName = new EnumeratedValueTerminal(_enumeratedValues);
                enumeratedValue.Rule = enumeratedTypeName + ResourceStrings2.GetString(-340369491) + enumeratedValueName;
                enumeratedValue.Rule |= enumeratedValueName;
                enumeratedValueList.Rule = MakePlusRule(enumeratedValueList, comma, enumeratedValue);
                // An enumerated spec is either a parenthesized comma list of values or the name of
                // an enumerated type.
                enumeratedSpecification.Rule = lParen + enumeratedValueList + rParen;
                enumeratedSpecification.Rule |= enumeratedTypeName;

                var arraySpecification = new NonTerminal(ResourceStrings2.GetString(-340374426));
                // An array spec is a keyword, a bracketed subrangeList, a second keyword and then
                // a non-generic element type, so generic names are not accepted as element types.
                arraySpecification.Rule = ToTerm(ResourceStrings2.GetString(-340373779), ResourceStrings2.GetString(-340373779)) + lBracket + subrangeList + rBracket
                                          + ResourceStrings2.GetString(-340372208) + nonGenericTypeName;

                var arrayInitialization = new NonTerminal(ResourceStrings2.GetString(-340373583), typeof(Nodes.ArrayInitializationNode));
                var arrayInitialElement = new NonTerminal(ResourceStrings2.GetString(-340362196));
                var structureInitialization = new NonTerminal(ResourceStrings2.GetString(-340371299));
                // Elements recurse through structureInitialization and arrayInitialization, so
                // nested brackets and parentheses describe multi-level initial values.
                arrayInitialElement.Rule = constant | enumeratedValue | structureInitialization | arrayInitialization;

                var arrayInitialElements = new NonTerminal(ResourceStrings2.GetString(-340371332));
                arrayInitialElements.Rule = arrayInitialElement;
                // The second form puts a NumberBeforeParenTerminal in front of a single
                // parenthesized element; only one element may sit inside those parentheses.
                arrayInitialElements.Rule |= new NumberBeforeParenTerminal() + lParen + arrayInitialElement + rParen;

                var arrayInitialElementList = new NonTerminal(ResourceStrings2.GetString(-340371367));
                arrayInitialElementList.Rule = MakePlusRule(arrayInitialElementList, comma, arrayInitialElements);
                arrayInitialization.Rule = lBracket + arrayInitialElementList + rBracket;

                var structureDeclaration = new NonTerminal(ResourceStrings2.GetString(-340374630));
                // Each structure element becomes a VariableDeclarationNode.
                var structureElementDeclaration = new NonTerminal(ResourceStrings2.GetString(-340376610), typeof(Nodes.VariableDeclarationNode));

                var structureElementStatement = new NonTerminal(ResourceStrings2.GetString(-340371393));
                // Transient plus NoAstNode keeps the element-plus-semicolon wrapper out of the
                // tree, so the list's children are the element declarations themselves.
                structureElementStatement.Flags = TermFlags.IsTransient | TermFlags.NoAstNode;
                structureElementStatement.Rule = structureElementDeclaration + semi;

                var structureElementList = new NonTerminal(ResourceStrings2.GetString(-340371393));
                structureElementList.Rule = MakePlusRule(structureElementList, structureElementStatement);
                // A structure is an opening keyword, one or more elements each ending in a
                // semicolon, and a closing keyword; MakePlusRule without a delimiter demands at
                // least one element.
                structureDeclaration.Rule = ResourceStrings2.GetString(-340370312) + structureElementList + ResourceStrings2.GetString(-340372554);

                // Only the plain non-generic form may carry a constant initializer; array elements
                // take none here.
                structureElementDeclaration.Rule = identifier + colon + nonGenericTypeName;
                structureElementDeclaration.Rule |= identifier + colon + arraySpecification;
                structureElementDeclaration.Rule |= identifier + colon + nonGenericTypeName + assign + constant;

                var structureElementInitialization = new NonTerminal(ResourceStrings2.GetString(-340371428));
                // Each initializer has a derivedTypeName on the left and, on the right, a
                // constant, an enumerated value, an array initializer or a nested structure
                // initializer.
                structureElementInitialization.Rule = derivedTypeName + assign + constant;
                structureElementInitialization.Rule |= derivedTypeName + assign + enumeratedValue;
                structureElementInitialization.Rule |= derivedTypeName + assign + arrayInitialization;
                structureElementInitialization.Rule |= derivedTypeName + assign + structureInitialization;

                var structureElementInitList = new NonTerminal(ResourceStrings2.GetString(-340370969));
                structureElementInitList.Rule = MakePlusRule(structureElementInitList, comma, structureElementInitialization);
                // A parenthesized comma list; arrayInitialElement, structureSpecInit and
                // fbNameDeclaration all reuse it.
                structureInitialization.Rule = lParen + structureElementInitList + rParen;

                var simpleSpecInit = new NonTerminal(ResourceStrings2.GetString(-340374385));
                var simpleSpecification = new NonTerminal(ResourceStrings2.GetString(-340374150));
                // simpleSpecification accepts elementary type names only and is transient, so the
                // elementary type node appears directly in the tree.
                simpleSpecification.Rule = elementaryTypeName;
                simpleSpecification.Flags = TermFlags.IsTransient;
                simpleSpecInit.Rule = simpleSpecification;
                // Each SpecInit rule pairs a type spec with an optional initializer;
                // simpleSpecInit, for example, is either the type alone or the type, assign and a
                // constant.
                simpleSpecInit.Rule |= simpleSpecification + assign + constant;

                var enumeratedSpecInit = new NonTerminal(ResourceStrings2.GetString(-340374512));
                enumeratedSpecInit.Rule = enumeratedSpecification;
                enumeratedSpecInit.Rule |= enumeratedSpecification + assign + enumeratedValue;

                var arraySpecInit = new NonTerminal(ResourceStrings2.GetString(-340374436));
                arraySpecInit.Rule = arraySpecification;
                arraySpecInit.Rule |= arraySpecification + assign + arrayInitialization;

                var structureSpecInit = new NonTerminal(ResourceStrings2.GetString(-340374513));
                // A structure spec is an inline structure declaration, a derived type name, or
                // that name followed by assign and a parenthesized structure initializer.
                structureSpecInit.Rule = structureDeclaration;
                structureSpecInit.Rule |= derivedTypeName;
                structureSpecInit.Rule |= derivedTypeName + assign + structureInitialization;

                var typeDeclaration = new NonTerminal(ResourceStrings2.GetString(-340375537), typeof(Nodes.TypeDeclaration));
                // Every type declaration is a name, a colon and a spec; enumerated types are named
                // through enumeratedTypeName, while all other forms use derivedTypeName.
                typeDeclaration.Rule = derivedTypeName + colon + simpleSpecInit;
                typeDeclaration.Rule |= enumeratedTypeName + colon + enumeratedSpecInit;
                typeDeclaration.Rule |= derivedTypeName + colon + arraySpecInit;
                typeDeclaration.Rule |= derivedTypeName + colon + structureSpecInit;
                typeDeclaration.Rule |= derivedTypeName + colon + stringTypeSpec;
                typeDeclaration.Rule |= derivedTypeName + colon + wstringTypeSpec;

                var typeDeclarationList = new NonTerminal(ResourceStrings2.GetString(-340374568));
                var typeDeclarationStatement = new NonTerminal(ResourceStrings2.GetString(-340374603));
                // Each type declaration carries its own semicolon, and the block needs at least
                // one.
                typeDeclarationStatement.Rule = typeDeclaration + semi;
                typeDeclarationList.Rule = MakePlusRule(typeDeclarationList, typeDeclarationStatement);

                _dataTypeDeclaration = new NonTerminal(ResourceStrings2.GetString(-340370997), typeof(Nodes.DataTypeDeclaration));
                // Kept as a field so SetRoot can make a type block the whole input; the block is
                // an opening keyword, the declarations and a closing keyword.
                _dataTypeDeclaration.Rule = ResourceStrings2.GetString(-340370400) + typeDeclarationList + ResourceStrings2.GetString(-340372584);

                /*** Variables ***/
                var variable = new NonTerminal(ResourceStrings2.GetString(-340368168), typeof(Nodes.VariableNode));
                var symbolicVariable = new NonTerminal(ResourceStrings2.GetString(-340377352));
                var multiElementVariable = new NonTerminal(ResourceStrings2.GetString(-340377111), typeof(Nodes.MultiElementVariableNode));
                // variable adds the VariableNode layer over symbolicVariable, which is an
                // identifier or a chain of subscripts and field selections.
                variable.Rule = symbolicVariable;
                symbolicVariable.Rule = identifier | multiElementVariable;

                var arrayVariable = new NonTerminal(ResourceStrings2.GetString(-340375801));
                var subscriptList = new NonTerminal(ResourceStrings2.GetString(-340371033));
                var subscripts = new NonTerminal(ResourceStrings2.GetString(-340377394));
                subscriptList.Rule = MakePlusRule(subscriptList, comma, expression);
                // Subscripts are one or more comma-separated expressions in brackets, so indices
                // may be computed, and two expressions address a two-dimensional element.
                subscripts.Rule = lBracket + subscriptList + rBracket;
                // Both multi-element forms start with symbolicVariable, which makes the chain
                // left-recursive: an identifier, a field selection and then subscripts first
                // builds a structuredVariable, which becomes a symbolicVariable again before the
                // subscripts wrap it as an arrayVariable.
                arrayVariable.Rule = symbolicVariable + subscripts;

                var structuredVariable = new NonTerminal(ResourceStrings2.GetString(-340377392));
                // The selection token lies in the punctuation list, so only the variable and the
                // field identifier reach the AST.
                structuredVariable.Rule = symbolicVariable + ResourceStrings2.GetString(-340377453) + identifier;
                multiElementVariable.Rule = arrayVariable | structuredVariable;

                /*** Variable declarations ***/
                var inputDeclarations = new NonTerminal(ResourceStrings2.GetString(-340371047));
                // Created up front because many of these rules refer to one another; only some
                // carry node types, and the others hand their children to their parents.
                var inputDeclarationList = new NonTerminal(ResourceStrings2.GetString(-340371082));
                var inputDeclaration = new NonTerminal(ResourceStrings2.GetString(-340371120));
                var varInitDeclaration = new NonTerminal(ResourceStrings2.GetString(-340377015), typeof(Nodes.VariableDeclarationNode));
                var edgeDeclaration = new NonTerminal(ResourceStrings2.GetString(-340361396), typeof(Nodes.VariableDeclarationNode));
                var var1InitDeclaration = new NonTerminal(ResourceStrings2.GetString(-340376674));
                var arrayVarInitDeclaration = new NonTerminal(ResourceStrings2.GetString(-340376717));
                var structuredVarInitDeclaration = new NonTerminal(ResourceStrings2.GetString(-340376740));
                var fbNameDeclaration = new NonTerminal(ResourceStrings2.GetString(-340376727));
                var stringVarDeclaration = new NonTerminal(ResourceStrings2.GetString(-340376804));
                var var1List = new NonTerminal(ResourceStrings2.GetString(-340376999));
                var outputDeclarationList = new NonTerminal(ResourceStrings2.GetString(-340371128));
                var outputDeclarations = new NonTerminal(ResourceStrings2.GetString(-340371157));
                var inOutDeclarationList = new NonTerminal(ResourceStrings2.GetString(-340371199));
                var inOutDeclarations = new NonTerminal(ResourceStrings2.GetString(-340370710));
                var inOutVarDeclaration = new NonTerminal(ResourceStrings2.GetString(-340376973), typeof(Nodes.VariableDeclarationNode));
                var varDeclaration = new NonTerminal(ResourceStrings2.GetString(-340376987));
                var simpleVarDeclaration = new NonTerminal(ResourceStrings2.GetString(-340377027), typeof(Nodes.VariableDeclarationNode));
                var arrayVarDeclaration = new NonTerminal(ResourceStrings2.GetString(-340376670), typeof(Nodes.VariableDeclarationNode));
                var structuredVarDeclaration = new NonTerminal(ResourceStrings2.GetString(-340376769));
                var varDeclarationList = new NonTerminal(ResourceStrings2.GetString(-340370742));
                var varDeclarations = new NonTerminal(ResourceStrings2.GetString(-340370778));
                var externalDeclarationList = new NonTerminal(ResourceStrings2.GetString(-340370791));
                var externalDeclarations = new NonTerminal(ResourceStrings2.GetString(-340370818), typeof(Nodes.GlobalVariableDeclarations));
                var externalDeclaration = new NonTerminal(ResourceStrings2.GetString(-340377079), typeof(Nodes.VariableDeclarationNode));
                var globalVarDeclaration = new NonTerminal(ResourceStrings2.GetString(-340376604), typeof(Nodes.VariableDeclarationNode));
                var globalVarDeclarationList = new NonTerminal(ResourceStrings2.GetString(-340362317), typeof(Nodes.GlobalVariableDeclarationsList));
                var globalVarDeclarations = new NonTerminal(ResourceStrings2.GetString(-340362287), typeof(Nodes.GlobalVariableDeclarations));
                _globalVarDeclarationsList = new NonTerminal(ResourceStrings2.GetString(-340370850), typeof(Nodes.GlobalVariableDeclarationsList));
                var globalVarList = new NonTerminal(ResourceStrings2.GetString(-340370883));
                var globalVarSpec = new NonTerminal(ResourceStrings2.GetString(-340370921));
                var singleByteStringVarDeclaration = new NonTerminal(ResourceStrings2.GetString(-340374279));
                var doubleByteStringVarDeclaration = new NonTerminal(ResourceStrings2.GetString(-340374330));

                // Q() wraps the term in an optional NonTerminal, and giving it the same key as
                // name lets it show up under that name. The var, external, global and function var
                // blocks use it.
                var optionalQualifier = ToTerm(ResourceStrings2.GetString(-340375007)).Q();
                optionalQualifier.Name = ResourceStrings2.GetString(-340375007);

                // Input, output, in-out, var, external, global and temp blocks share one shape: an
                // opening keyword, declarations separated by semicolons, a final semicolon closing
                // the last declaration, and a shared closing keyword. Two declarations, for
                // instance, parse as decl ; decl through the list and then the trailing semicolon.
                inputDeclarationList.Rule = MakePlusRule(inputDeclarationList, semi, inputDeclaration);
                inputDeclarations.Rule = ResourceStrings2.GetString(-340361919) + inputDeclarationList + semi + ResourceStrings2.GetString(-340372597);
                inputDeclaration.Rule = varInitDeclaration;
                edgeDeclaration.Rule = var1List + colon + new EdgeTypeTerminal();

                // varInitDeclaration gathers the forms that may carry an initial value; every
                // alternative starts with var1List, so several names can share one type.
                varInitDeclaration.Rule = var1InitDeclaration;
                varInitDeclaration.Rule |= arrayVarInitDeclaration;
                varInitDeclaration.Rule |= structuredVarInitDeclaration;
                varInitDeclaration.Rule |= fbNameDeclaration;
                varInitDeclaration.Rule |= stringVarDeclaration;

                var1InitDeclaration.Rule = var1List + colon + simpleSpecInit;
                var1InitDeclaration.Rule |= var1List + colon + enumeratedSpecInit;
                // A comma list of declaredIdentifier, the identifier variant that appears only
                // here.
                var1List.Rule = MakePlusRule(var1List, comma, declaredIdentifier);
                arrayVarInitDeclaration.Rule = var1List + colon + arraySpecInit;
                structuredVarInitDeclaration.Rule = var1List + colon + structureSpecInit;
                fbNameDeclaration.Rule = var1List + colon + functionBlockTypeName;
                // A function block instance may be followed by assign and a parenthesized
                // structure initializer.
                fbNameDeclaration.Rule |= var1List + colon + functionBlockTypeName + assign + structureInitialization;

                outputDeclarationList.Rule = MakePlusRule(outputDeclarationList, semi, varInitDeclaration);
                outputDeclarations.Rule = ResourceStrings2.GetString(-340361904) + outputDeclarationList + semi + ResourceStrings2.GetString(-340372597);

                inOutDeclarationList.Rule = MakePlusRule(inOutDeclarationList, semi, inOutVarDeclaration);
                inOutDeclarations.Rule = ResourceStrings2.GetString(-340361935) + inOutDeclarationList + semi + ResourceStrings2.GetString(-340372597);
                // In-out declarations use varDeclaration, which has no initializer alternatives,
                // plus function block instances.
                inOutVarDeclaration.Rule = varDeclaration | fbNameDeclaration;

                varDeclaration.Rule = simpleVarDeclaration | arrayVarDeclaration | structuredVarDeclaration | stringVarDeclaration;
                // These mirror the init rules without the assign part; structuredVarDeclaration
                // allows only a derived type name.
                simpleVarDeclaration.Rule = var1List + colon + simpleSpecification;
                simpleVarDeclaration.Rule |= var1List + colon + enumeratedSpecification;
                arrayVarDeclaration.Rule = var1List + colon + arraySpecification;
                structuredVarDeclaration.Rule = var1List + colon + derivedTypeName;

                varDeclarationList.Rule = MakePlusRule(varDeclarationList, semi, varInitDeclaration);
                // The optional qualifier sits between the opening keyword and the first
                // declaration.
                varDeclarations.Rule = ResourceStrings2.GetString(-340361474) + optionalQualifier + varDeclarationList + semi + ResourceStrings2.GetString(-340372597);

                externalDeclarationList.Rule = MakePlusRule(externalDeclarationList, semi, externalDeclaration);
                externalDeclarations.Rule = ResourceStrings2.GetString(-340361709) + optionalQualifier + externalDeclarationList + semi + ResourceStrings2.GetString(-340372597);
                // External declarations take one identifier each, not a var1List, and no
                // initializer; function block types are allowed here.
                externalDeclaration.Rule = identifier + colon + simpleSpecification;
                externalDeclaration.Rule |= identifier + colon + enumeratedSpecification;
                externalDeclaration.Rule |= identifier + colon + arraySpecification;
                externalDeclaration.Rule |= identifier + colon + derivedTypeName;
                externalDeclaration.Rule |= identifier + colon + functionBlockTypeName;

                globalVarDeclarationList.Rule = MakePlusRule(globalVarDeclarationList, semi, globalVarDeclaration);
                globalVarDeclarations.Rule = ResourceStrings2.GetString(-340373588) + optionalQualifier + globalVarDeclarationList + semi + ResourceStrings2.GetString(-340372597);
                // One or more global blocks in a row with no separator; kept as a field so SetRoot
                // can make a sequence of global blocks the start symbol.
                _globalVarDeclarationsList.Rule = MakePlusRule(_globalVarDeclarationsList, globalVarDeclarations);
                // Global declarations name variables with the plain identifier terminal rather
                // than declaredIdentifier, and allow every SpecInit form plus both string specs.
                globalVarDeclaration.Rule = globalVarList + colon + globalVarSpec;
                globalVarSpec.Rule = simpleSpecInit | enumeratedSpecInit | arraySpecInit | structureSpecInit | stringTypeSpec | wstringTypeSpec;
                globalVarList.Rule = MakePlusRule(globalVarList, comma, identifier);

                // String variables choose between the two string specs, each of which allows a
                // length, an initial literal or both.
                stringVarDeclaration.Rule = singleByteStringVarDeclaration;
                stringVarDeclaration.Rule |= doubleByteStringVarDeclaration;

                singleByteStringVarDeclaration.Rule = var1List + colon + stringTypeSpec;
                // The length is an unsignedInteger in brackets, and the initial value has to be a
                // singleByteString literal; PreferShiftHere right after the keyword resolves any
                // conflict at that point by shifting the next token.
                stringTypeSpec.Rule = ResourceStrings2.GetString(-340367179) + PreferShiftHere() + lBracket + unsignedInteger + rBracket;
                stringTypeSpec.Rule |= ResourceStrings2.GetString(-340367179) + PreferShiftHere() + assign + singleByteString;
                stringTypeSpec.Rule |= ResourceStrings2.GetString(-340367179) + PreferShiftHere() + lBracket + unsignedInteger + rBracket + assign + singleByteString;

                doubleByteStringVarDeclaration.Rule = var1List + colon + wstringTypeSpec;
                // The same three forms as stringTypeSpec, with a doubleByteString literal as the
                // initial value.
                wstringTypeSpec.Rule = ResourceStrings2.GetString(-340366538) + PreferShiftHere() + lBracket + unsignedInteger + rBracket;
                wstringTypeSpec.Rule |= ResourceStrings2.GetString(-340366538) + PreferShiftHere() + assign + doubleByteString;
                wstringTypeSpec.Rule |= ResourceStrings2.GetString(-340366538) + PreferShiftHere() + lBracket + unsignedInteger + rBracket + assign + doubleByteString;

                /*** Functions ***/
                var statementList = new NonTerminal(ResourceStrings2.GetString(-340361381), typeof(Nodes.StatementListNode));

                // Derived function names are checked against this list, while standard names use a
                // terminal with no list.
                _functionNames = new StandardFunctionTerminal.FunctionNameList();

                var functionName = new NonTerminal(ResourceStrings2.GetString(-340370445));
                // Transient removes the wrapper from the parse tree so the name terminal takes its
                // place, and NoAstNode stops an AST node being made for it.
                functionName.Flags = TermFlags.IsTransient | TermFlags.NoAstNode;

                var standardFunctionName = new NonTerminal(ResourceStrings2.GetString(-340370457));
                standardFunctionName.Rule = new StandardFunctionTerminal(StandardFunctionTerminal.FunctionScope.Standard, null);
                standardFunctionName.Flags = TermFlags.IsTransient | TermFlags.NoAstNode;

                var derivedFunctionName = new NonTerminal(ResourceStrings2.GetString(-340370496));
                derivedFunctionName.Rule = new StandardFunctionTerminal(StandardFunctionTerminal.FunctionScope.Derived, _functionNames);
                derivedFunctionName.Flags = TermFlags.IsTransient | TermFlags.NoAstNode;

                _functionDeclaration = new NonTerminal(ResourceStrings2.GetString(-340362672), typeof(Nodes.FunctionDeclarationNode));
                var functionVarDeclsList = new NonTerminal(ResourceStrings2.GetString(-340362990), typeof(Nodes.IoVarDeclarationsListNode));

                var functionBody = new NonTerminal(ResourceStrings2.GetString(-340370500));
                functionBody.Flags = TermFlags.IsTransient | TermFlags.NoAstNode;

                var ioVarDeclarations = new NonTerminal(ResourceStrings2.GetString(-340373725), typeof(Nodes.IoVarDeclarationsNode));
                var functionVarDeclarations = new NonTerminal(ResourceStrings2.GetString(-340373634), typeof(Nodes.IoVarDeclarationsNode));
                var functionVarDeclList = new NonTerminal(ResourceStrings2.GetString(-340375040));
                var functionVarDecl = new NonTerminal(ResourceStrings2.GetString(-340377068), typeof(Nodes.VariableDeclarationNode));

                var functionVarDeclsElement = new NonTerminal(ResourceStrings2.GetString(-340370544));
                functionVarDeclsElement.Flags = TermFlags.IsTransient | TermFlags.NoAstNode;
                functionVarDeclsElement.Rule = ioVarDeclarations | functionVarDeclarations;

                var functionVarDeclStatement = new NonTerminal(ResourceStrings2.GetString(-340370575));
                functionVarDeclStatement.Flags = TermFlags.IsTransient | TermFlags.NoAstNode;
                functionVarDeclStatement.Rule = functionVarDecl + semi;

                // A call may use a standard or a derived function name, whereas a declaration
                // accepts only derived names.
                functionName.Rule = standardFunctionName | derivedFunctionName;

                // A function is a keyword, a derived name, a colon, a return type that is
                // elementary or derived, its var blocks, a body and a closing keyword; the two
                // alternatives differ only in the return type.
                _functionDeclaration.Rule = ResourceStrings2.GetString(-340372673) + derivedFunctionName + colon + elementaryTypeName
                                            + functionVarDeclsList + functionBody + ResourceStrings2.GetString(-340372940);
                _functionDeclaration.Rule |= ResourceStrings2.GetString(-340372673) + derivedFunctionName + colon + derivedTypeName
                                             + functionVarDeclsList + functionBody + ResourceStrings2.GetString(-340372940);

                // MakeStarRule allows zero var blocks, and the transient element wrapper makes
                // each IoVarDeclarationsNode a direct child of the IoVarDeclarationsListNode.
                functionVarDeclsList.Rule = MakeStarRule(functionVarDeclsList, functionVarDeclsElement);
                // ioVarDeclarations groups the input, output, in-out and external blocks; function
                // blocks and programs reuse it.
                ioVarDeclarations.Rule = inputDeclarations | outputDeclarations | inOutDeclarations | externalDeclarations;
                functionVarDeclList.Rule = MakeStarRule(functionVarDeclList, functionVarDeclStatement);
                // Unlike the semicolon-delimited blocks, each declaration here carries its own
                // semicolon and the block may be empty; the second alternative adds the optional
                // qualifier.
                functionVarDeclarations.Rule = ResourceStrings2.GetString(-340361474) + functionVarDeclList + ResourceStrings2.GetString(-340372597);
                functionVarDeclarations.Rule |= ResourceStrings2.GetString(-340361474) + optionalQualifier + functionVarDeclList + ResourceStrings2.GetString(-340372597);
                // The function, function block and program bodies are transient wrappers around
                // statementList, which every branch of the selection and iteration statements also
                // uses.
                functionBody.Rule = statementList;
                // Function locals may be initialized, but fbNameDeclaration is left out, so they
                // cannot be function block instances.
                functionVarDecl.Rule = var1InitDeclaration | arrayVarInitDeclaration | structuredVarInitDeclaration | stringVarDeclaration;

                /*** Function blocks ***/
                _functionBlockNames = new CodeKeywordTerminal.KeywordList();

                // The standard block-name terminal gets no list and the derived one gets
                // _functionBlockNames; only the derived wrapper keeps its FunctionBlockNameNode,
                // because the standard one is transient with NoAstNode.
                var standardFunctionBlockName = new NonTerminal(ResourceStrings2.GetString(-340370608), typeof(Nodes.FunctionBlockNameNode));
                standardFunctionBlockName.Rule = new CodeKeywordTerminal(CodeKeywordTerminal.KeywordScope.Standard, null);
                standardFunctionBlockName.Flags = TermFlags.IsTransient | TermFlags.NoAstNode;

                var derivedFunctionBlockName = new NonTerminal(ResourceStrings2.GetString(-340370633), typeof(Nodes.FunctionBlockNameNode));
                derivedFunctionBlockName.Rule = new CodeKeywordTerminal(CodeKeywordTerminal.KeywordScope.Derived, _functionBlockNames);

                _functionBlockDeclaration = new NonTerminal(ResourceStrings2.GetString(-340362673), typeof(Nodes.FunctionBlockDeclarationNode));
                var otherVarDeclarations = new NonTerminal(ResourceStrings2.GetString(-340373603), typeof(Nodes.IoVarDeclarationsNode));
                var functionBlockVarDeclsList = new NonTerminal(ResourceStrings2.GetString(-340361359), typeof(Nodes.IoVarDeclarationsListNode));

                var functionBlockBody = new NonTerminal(ResourceStrings2.GetString(-340370667));
                functionBlockBody.Flags = TermFlags.IsTransient | TermFlags.NoAstNode;

                var tempVarDeclarationList = new NonTerminal(ResourceStrings2.GetString(-340384525));
                var tempVarDeclarations = new NonTerminal(ResourceStrings2.GetString(-340374964), typeof(Nodes.IoVarDeclarationsNode));

                var functionBlockVarDeclsElement = new NonTerminal(ResourceStrings2.GetString(-340384535));
                functionBlockVarDeclsElement.Flags = TermFlags.IsTransient | TermFlags.NoAstNode;
                functionBlockVarDeclsElement.Rule = ioVarDeclarations | otherVarDeclarations;

                // Both standard and derived names may type instances and external declarations,
                // while a function block declaration's own name has to be a derived name.
                functionBlockTypeName.Rule = standardFunctionBlockName | derivedFunctionBlockName;

                // A function block has no return type: keyword, derived name, var blocks, body and
                // closing keyword.
                _functionBlockDeclaration.Rule = ResourceStrings2.GetString(-340372690) + derivedFunctionBlockName + functionBlockVarDeclsList
                                                 + functionBlockBody + ResourceStrings2.GetString(-340372949);

                functionBlockVarDeclsList.Rule = MakeStarRule(functionBlockVarDeclsList, functionBlockVarDeclsElement);
                // otherVarDeclarations adds var and temp blocks to what functions allow; external
                // blocks are reachable through both it and ioVarDeclarations.
                otherVarDeclarations.Rule = externalDeclarations | varDeclarations | tempVarDeclarations;
                functionBlockBody.Rule = statementList;
                // Temp blocks use varDeclaration, so their entries take no initial values.
                tempVarDeclarationList.Rule = MakePlusRule(tempVarDeclarationList, semi, varDeclaration);
                tempVarDeclarations.Rule = ResourceStrings2.GetString(-340361722) + tempVarDeclarationList + semi + ResourceStrings2.GetString(-340372597);

                /*** Programs ***/
                var programDeclaration = new NonTerminal(ResourceStrings2.GetString(-340375501), typeof(Nodes.ProgramDeclarationNode));

                var programVarDeclsElement = new NonTerminal(ResourceStrings2.GetString(-340384592));
                programVarDeclsElement.Flags = TermFlags.IsTransient | TermFlags.NoAstNode;
                // Programs accept the same var blocks as function blocks.
                programVarDeclsElement.Rule = ioVarDeclarations | otherVarDeclarations;

                var programVarDeclsList = new NonTerminal(ResourceStrings2.GetString(-340376323), typeof(Nodes.IoVarDeclarationsListNode));
                programVarDeclsList.Rule = MakeStarRule(programVarDeclsList, programVarDeclsElement);

                // A program reuses functionBlockBody and is named by a plain identifier, not by a
                // derived name terminal.
                programDeclaration.Rule = ResourceStrings2.GetString(-340370219) + identifier + programVarDeclsList + functionBlockBody + ResourceStrings2.GetString(-340372979);

                /*** Statements and expressions ***/
                var assignmentStatement = new NonTerminal(ResourceStrings2.GetString(-340384624), typeof(Nodes.AssignmentStatementNode));
                var subprogramControlStatement = new NonTerminal(ResourceStrings2.GetString(-340384625), typeof(Nodes.SubprogramControlStatementNode));
                var paramAssignmentList = new NonTerminal(ResourceStrings2.GetString(-340364509), typeof(Nodes.ParamAssignmentListNode));
                var selectionStatement = new NonTerminal(ResourceStrings2.GetString(-340384686), typeof(Nodes.SelectionStatementNode));
                var iterationStatement = new NonTerminal(ResourceStrings2.GetString(-340384696), typeof(Nodes.IterationStatementNode));

                // Each level below is one step of operator precedence, from expression, the
                // loosest, down to primaryExpression; each left-recursive rule groups operators of
                // equal precedence from the left.
                var xorExpression = new NonTerminal(ResourceStrings2.GetString(-340384730), typeof(Nodes.Expression));
                var andExpression = new NonTerminal(ResourceStrings2.GetString(-340384741), typeof(Nodes.Expression));
                var equalityExpression = new NonTerminal(ResourceStrings2.GetString(-340384756), typeof(Nodes.Expression));
                var compareExpression = new NonTerminal(ResourceStrings2.GetString(-340384259), typeof(Nodes.Expression));
                var addExpression = new NonTerminal(ResourceStrings2.GetString(-340384298), typeof(Nodes.Expression));
                var multiplyExpression = new NonTerminal(ResourceStrings2.GetString(-340384309), typeof(Nodes.Expression));
                var powerExpression = new NonTerminal(ResourceStrings2.GetString(-340384330), typeof(Nodes.PowerExpression));
                var unaryExpression = new NonTerminal(ResourceStrings2.GetString(-340384343), typeof(Nodes.UnaryExpression));
                var primaryExpression = new NonTerminal(ResourceStrings2.GetString(-340384384), typeof(Nodes.PrimaryExpressionNode));

                // a orOp b andOp c parses as a orOp (b andOp c), because the andOp alternative
                // lives in andExpression, two levels below the orOp rule.
                expression.Rule = xorExpression;
                expression.Rule |= expression + orOp + xorExpression;

                xorExpression.Rule = andExpression;
                xorExpression.Rule |= xorExpression + xorOp + andExpression;

                andExpression.Rule = equalityExpression;
                andExpression.Rule |= andExpression + andOp + equalityExpression;

                equalityExpression.Rule = compareExpression;
                // Comparison sits one level below equality, so x ltOp y eqOp z groups as (x ltOp
                // y) eqOp z.
                equalityExpression.Rule |= equalityExpression + eqOp + compareExpression;
                equalityExpression.Rule |= equalityExpression + neOp + compareExpression;

                compareExpression.Rule = addExpression;
                compareExpression.Rule |= compareExpression + ltOp + addExpression;
                compareExpression.Rule |= compareExpression + gtOp + addExpression;
                compareExpression.Rule |= compareExpression + ltEqOp + addExpression;
                compareExpression.Rule |= compareExpression + gtEqOp + addExpression;

                addExpression.Rule = multiplyExpression;
                // Left recursion makes x subOp y subOp z parse as (x subOp y) subOp z, which keeps
                // subtraction left-associative.
                addExpression.Rule |= addExpression + addOp + multiplyExpression;
                addExpression.Rule |= addExpression + subOp + multiplyExpression;

                multiplyExpression.Rule = powerExpression;
                multiplyExpression.Rule |= multiplyExpression + mulOp + powerExpression;
                multiplyExpression.Rule |= multiplyExpression + divOp + powerExpression;
                multiplyExpression.Rule |= multiplyExpression + modOp + powerExpression;

                powerExpression.Rule = unaryExpression;
                // powerExpression is left-recursive too, so a powOp b powOp c groups as (a powOp
                // b) powOp c.
                powerExpression.Rule |= powerExpression + powOp + unaryExpression;

                // A primaryExpression may take at most one unaryOp in front of it; applying it
                // twice needs parentheses, because primaryExpression has no unary alternative
                // outside them.
                unaryExpression.Rule = unaryOp + primaryExpression;
                unaryExpression.Rule |= primaryExpression;

                primaryExpression.Rule = constant;
                primaryExpression.Rule |= variable;
                primaryExpression.Rule |= enumeratedValue;
                primaryExpression.Rule |= lParen + expression + rParen;
                // A function call is a function name with a parenthesized parameter list, and that
                // list may be empty because paramAssignmentList is a star rule.
                primaryExpression.Rule |= functionName + lParen + paramAssignmentList + rParen;

                var statement = new NonTerminal(ResourceStrings2.GetString(-340384391));
                // A statement list needs at least one statement, but Empty + semi makes a lone
                // semicolon count as one, so a body with nothing to do is written as a single
                // semicolon.
                statementList.Rule = MakePlusRule(statementList, statement);
                statement.Rule = Empty + semi;
                // Every statement kind, selection and iteration included, has to be followed by a
                // semicolon.
                statement.Rule |= assignmentStatement + semi;
                statement.Rule |= subprogramControlStatement + semi;
                statement.Rule |= selectionStatement + semi;
                statement.Rule |= iterationStatement + semi;

                assignmentStatement.Rule = variable + assign + expression;

                var functionBlockInvocation = new NonTerminal(ResourceStrings2.GetString(-340376543), typeof(Nodes.FunctionBlockInvocationNode));
                var paramAssignment = new NonTerminal(ResourceStrings2.GetString(-340384407), typeof(Nodes.ParamAssignmentNode));

                // A subprogram control statement is either a function block call or a single
                // keyword term.
                subprogramControlStatement.Rule = functionBlockInvocation | ToTerm(ResourceStrings2.GetString(-340376574), ResourceStrings2.GetString(-340376081));

                // PreferShiftHere makes the parser take an opening parenthesis after an identifier
                // as the start of an invocation when a shift-reduce conflict arises there.
                functionBlockInvocation.Rule = identifier + PreferShiftHere() + lParen + paramAssignmentList + rParen;

                paramAssignmentList.Rule = MakeStarRule(paramAssignmentList, comma, paramAssignment);

                // A parameter is a positional expression, a named input with assign, or an
                // identifier and a separate token followed by a variable, optionally preceded by
                // unaryOp.
                paramAssignment.Rule = expression;
                paramAssignment.Rule |= identifier + assign + expression;
                paramAssignment.Rule |= identifier + ResourceStrings2.GetString(-340384448) + variable;
                paramAssignment.Rule |= unaryOp + identifier + ResourceStrings2.GetString(-340384448) + variable;

                var ifStatement = new NonTerminal(ResourceStrings2.GetString(-340384439), typeof(Nodes.IfStatementNode));
                var caseStatement = new NonTerminal(ResourceStrings2.GetString(-340384452), typeof(Nodes.CaseStatementNode));
                var elsifList = new NonTerminal(ResourceStrings2.GetString(-340384495));
                var elsifClause = new NonTerminal(ResourceStrings2.GetString(-340384016));
                var elseClause = new NonTerminal(ResourceStrings2.GetString(-340384018));
                var caseElement = new NonTerminal(ResourceStrings2.GetString(-340384060), typeof(Nodes.CaseElement));
                var caseList = new NonTerminal(ResourceStrings2.GetString(-340384069));
                var caseListElement = new NonTerminal(ResourceStrings2.GetString(-340384085), typeof(Nodes.CaseListElement));

                selectionStatement.Rule = ifStatement | caseStatement;

                // An if statement is a keyword, a condition, a second keyword, statements, zero or
                // more elsif clauses, an optional else clause and a closing keyword.
                ifStatement.Rule = ResourceStrings2.GetString(-340372733) + expression + ResourceStrings2.GetString(-340370352)
                                   + statementList + elsifList + elseClause + ResourceStrings2.GetString(-340372992);

                elsifList.Rule = MakeStarRule(elsifList, elsifClause);
                elsifClause.Rule = ResourceStrings2.GetString(-340372839) + expression + ResourceStrings2.GetString(-340370352) + statementList;

                // elseClause may be empty; the if and case statements share it.
                elseClause.Rule = Empty;
                elseClause.Rule |= ResourceStrings2.GetString(-340372846) + statementList;

                var caseElementList = new NonTerminal(ResourceStrings2.GetString(-340384125));
                // The keyword after the case selector uses the same key as the one between an
                // array's bounds and its element type.
                caseStatement.Rule = ResourceStrings2.GetString(-340372790) + expression + ResourceStrings2.GetString(-340372208)
                                     + caseElementList + elseClause + ResourceStrings2.GetString(-340372893);
                caseElementList.Rule = MakePlusRule(caseElementList, caseElement);
                // PreferShiftHere and ReduceHere steer conflicts: at the start a conflict shifts
                // into a case label, and after statementList the parser reduces, closing the
                // element so that the next label begins a new caseElement instead of being read as
                // part of the statements.
                caseElement.Rule = PreferShiftHere() + caseList + colon + statementList + ReduceHere();
                caseList.Rule = MakePlusRule(caseList, comma, caseListElement);
                // Labels are subranges, single signed integers or enumerated values, separated by
                // commas, so a subrange and an integer can share one label list.
                caseListElement.Rule = subrange;
                caseListElement.Rule |= signedInteger;
                caseListElement.Rule |= enumeratedValue;

                var forStatement = new NonTerminal(ResourceStrings2.GetString(-340384133), typeof(Nodes.ForStatementNode));
                var whileStatement = new NonTerminal(ResourceStrings2.GetString(-340384145), typeof(Nodes.WhileStatementNode));
                var repeatStatement = new NonTerminal(ResourceStrings2.GetString(-340384191), typeof(Nodes.RepeatStatementNode));
                var exitStatement = new NonTerminal(ResourceStrings2.GetString(-340384200), typeof(Nodes.ExitStatementNode));
                var forList = new NonTerminal(ResourceStrings2.GetString(-340384211));

                iterationStatement.Rule = forStatement | whileStatement | repeatStatement | exitStatement;

                // A for statement is a keyword, the control identifier, assign, forList, a keyword
                // shared with while, the statements and a closing keyword.
                forStatement.Rule = ResourceStrings2.GetString(-340372662) + identifier + assign + forList + ResourceStrings2.GetString(-340372827)
                                    + statementList + ResourceStrings2.GetString(-340372918);

                forList.Rule = expression + ResourceStrings2.GetString(-340370337) + expression;
                // The step part is optional: forList has two expressions without it and three with
                // it.
                forList.Rule |= expression + ResourceStrings2.GetString(-340370337) + expression + ResourceStrings2.GetString(-340375577) + expression;

                whileStatement.Rule = ResourceStrings2.GetString(-340369927) + expression + ResourceStrings2.GetString(-340372827)
                                      + statementList + ResourceStrings2.GetString(-340372619);

                // The statements come between the opening keyword and the condition keyword, so
                // the condition follows the statements.
                repeatStatement.Rule = ResourceStrings2.GetString(-340370268) + statementList + ResourceStrings2.GetString(-340370385)
                                       + expression + ResourceStrings2.GetString(-340372509);

                // The exit statement is a single keyword with no expression.
                exitStatement.Rule = ResourceStrings2.GetString(-340372653);

                /*** Library ***/
                _library = new NonTerminal(ResourceStrings2.GetString(-340375511), typeof(Nodes.LibraryNode));

                // Transient plus NoAstNode drops the element wrapper, so each declaration becomes
                // a direct child of LibraryNode.
                var libraryElement = new NonTerminal(ResourceStrings2.GetString(-340384228));
                libraryElement.Flags = TermFlags.IsTransient | TermFlags.NoAstNode;
                libraryElement.Rule = _dataTypeDeclaration | _functionDeclaration | _functionBlockDeclaration | programDeclaration | globalVarDeclarations;

                // A star rule, so an empty input parses as an empty library.
                _library.Rule = MakeStarRule(_library, libraryElement);

                // An unknown root leaves Root null, so SetRoot returns false and the fallback call
                // with null makes the library the start symbol.
                if (!SetRoot(root))
                    SetRoot(null);
            }

            /// <summary>
            /// Empties all four name tables in one step, removing any entries gathered so far; when
            /// EnableReset is false it does nothing. It needs a finished constructor, since
            /// InitGrammar creates the tables.
            /// </summary>
            public void Reset()
            {
                if (EnableReset)
                {
                    _derivedTypeNames.Clear();
                    _functionNames.Clear();
                    _functionBlockNames.Clear();
                    _enumeratedValues.Clear();
                }
            }

            /// <summary>
            /// Builds AST nodes from a parse tree unless CreateAst has been cleared from
            /// LanguageFlags after construction; NonTerminals without a node type get AstNode as
            /// their default.
            /// </summary>
            public override void BuildAst(LanguageData language, ParseTree parseTree)
            {
                if (!LanguageFlags.IsSet(LanguageFlags.CreateAst))
                {
                    return;
                }

                var context = new AstContext(language){DefaultNodeType = typeof(AstNode)};

                var builder = new AstBuilder(context);
                
                builder.BuildAst(parseTree);
            }

            /// <summary>
            /// Chooses the start symbol by comparing sRoot with the keys that named the five field
            /// NonTerminals, so callers pass a term name; null or empty selects the library. An
            /// unmatched name leaves Root as it was, so once a root exists the call still returns
            /// true and keeps, for example, the library.
            /// </summary>
            public bool SetRoot(string sRoot)
            {
                if (String.IsNullOrEmpty(sRoot))
                {
                    Root = _library;
                }
                else if (sRoot == ResourceStrings2.GetString(-340362672))
                {
                    Root = _functionDeclaration;
                }
                else if (sRoot == ResourceStrings2.GetString(-340362673))
                {
                    Root = _functionBlockDeclaration;
                }
                else if (sRoot == ResourceStrings2.GetString(-340375511))
                {
                    Root = _library;
                }
                else if (sRoot == ResourceStrings2.GetString(-340370850))
                {
                    Root = _globalVarDeclarationsList;
                }
                else if (sRoot == ResourceStrings2.GetString(-340370997))
                {
                    Root = _dataTypeDeclaration;
                }
                return (Root != null);
            }


            /// <summary>
            /// Adds to _fdConstant each symbol from the generator's symbol table whose name starts
            /// with a fixed prefix and whose node is null, using the name as both text and value.
            /// Does nothing while the static generator or its table is null.
            /// </summary>
            public void InitConstantFdTerminal()
            {

                if (Generator.Generator.generator != null && Generator.Generator.generator.symbolTable != null)
                {
                    foreach (SymbolTable.Symbol symbol in Generator.Generator.generator.symbolTable.SymbolHashTable)
                    {
                        if (symbol.Name.StartsWith(ResourceStrings2.GetString(-340377244)) && symbol.node == null)
                        {
                            _fdConstant.Add(symbol.Name, symbol.Name);
                        }
                    }
                }
            }
        }


    }
