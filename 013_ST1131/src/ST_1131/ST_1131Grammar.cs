/*
 * Defines a case-insensitive Irony grammar for 1131 Structured Text and turns its parse trees into
 * typed AST nodes. Both constructors run init. It reserves keywords and registers comments,
 * punctuation and brace pairs. It then builds terminals and nonterminals from literals up through
 * types, variables, declarations, expressions and statements, and ends by calling SetRoot. SetRoot
 * picks the start symbol from five nonterminals that init stores in fields, so it works only after
 * those fields are assigned. BuildAst creates AST nodes when CreateAst is set, and
 * InitConstantFdTerminal copies prefixed names from the generator's symbol table into a constant
 * terminal that numeric literals accept.
 */
using System;
using Irony;
using Irony.Parsing;
using ST_1131.Nodes;
using Irony.Ast;
using ST_1131.Generator;


namespace ST_1131
{
    /// <summary>
    /// Registers the grammar with Irony under a language name, version and description. The class
    /// keeps no parse state of its own beyond the nonterminals SetRoot may choose and the
    /// build-time constant terminal.
    /// </summary>
    [Language("ST_1131", "1.0", "1131 Structured Text")]
    public sealed class ST_1131Grammar : Grammar
    {
        //Moegliche Wurzeln der Grammatik
        private NonTerminal functionDeclaration, functionBlockDeclaration, library;
        /// <summary>
        /// These are fields rather than locals because SetRoot needs them to pick a start symbol,
        /// and SetRoot can also be called after construction; each one is assigned inside init.
        /// </summary>
        private NonTerminal globalVarDeclarationsList, dataTypeDeclaration;
        /// <summary>
        ///Konstanten, die erst zur Build time bekannt sind
        /// </summary>
        private ConstantTerminal constantFunctionsDefinedAtBuildTime;

        /// <summary>
        /// Passing false to the base constructor makes the grammar case-insensitive, so keywords
        /// match in any letter case. Without a root argument, the library (zero or more library
        /// elements) becomes the start symbol.
        /// </summary>
        public ST_1131Grammar():base(false)
        {
            init(Tokens.PROGRAM_LIBARY);
        }
        /// <summary>
        /// Expects one of the Tokens names tested in SetRoot. init ignores SetRoot's result, so an
        /// unknown name leaves Root null here without raising an exception.
        /// </summary>
        public ST_1131Grammar(string sRoot):base(false)
        {
            init(sRoot);
        }
        private void init(string sRoot)
        {
            GrammarComments = Tokens.NAMESPACE;
            // Turns on AST creation for the language; BuildAst returns early unless this flag is
            // set.
            LanguageFlags = LanguageFlags.CreateAst;
            // Reserved words are not scanned as identifiers, so every keyword listed in these
            // calls is kept out of variable, type and function names.
            MarkReservedWords(Tokens.ACTION, Tokens.AND, Tokens.ARRAY, Tokens.AT);
            MarkReservedWords(Tokens.BOOL_, Tokens.BY, Tokens.BYTE_);
            MarkReservedWords(Tokens.CASE, Tokens.CONFIGURATION, Tokens.CONSTANT);
            MarkReservedWords(Tokens.DATE_, Tokens.DATE_AND_TIME_, Tokens.DINT_, Tokens.DO, Tokens.DT, Tokens.DWORD_);
            MarkReservedWords(Tokens.ELSE, Tokens.ELSIF, Tokens.EN, Tokens.END_ACTION, Tokens.END_CASE,
                Tokens.END_CONFIGURATION, Tokens.END_FOR, Tokens.END_FUNCTION, Tokens.END_FUNCTION_BLOCK,
                Tokens.END_IF, Tokens.END_PROGRAM);
            MarkReservedWords(Tokens.END_REPEAT, Tokens.END_RESOURCE, Tokens.END_STEP, Tokens.END_STRUCT,
                Tokens.END_TRANSITION, Tokens.END_TYPE, Tokens.END_VAR, Tokens.END_WHILE, Tokens.ENO, Tokens.EXIT);
            MarkReservedWords(Tokens.FALSE, Tokens.F_EDGE, Tokens.FOR, Tokens.FROM, Tokens.FUNCTION, Tokens.FUNCTION_BLOCK);
            MarkReservedWords(Tokens.IF, Tokens.INT_, Tokens.INTERVAL);
            MarkReservedWords(Tokens.LINT_, Tokens.LREAL_, Tokens.LWORD_);
            MarkReservedWords(Tokens.MOD);
            MarkReservedWords(Tokens.NON_RETAIN, Tokens.NOT);
            MarkReservedWords(Tokens.OF, Tokens.ON, Tokens.OR);
            MarkReservedWords(Tokens.PROGRAM);
            MarkReservedWords(Tokens.R_EDGE, Tokens.REAL_, Tokens.READ_ONLY, Tokens.READ_WRITE, Tokens.REPEAT,
                Tokens.RESOURCE, Tokens.RETAIN, Tokens.RETURN);
            MarkReservedWords(Tokens.SINT_, Tokens.STEP, Tokens.STRING_, Tokens.STRUCT);
            MarkReservedWords(Tokens.TASK, Tokens.THEN, Tokens.TIME_, Tokens.TIME_OF_DAY_, Tokens.TO, Tokens.TOD,
                Tokens.TRANSITION, Tokens.TRUE, Tokens.TYPE);
            MarkReservedWords(Tokens.UDINT_, Tokens.UINT_, Tokens.ULINT_, Tokens.UNTIL, Tokens.USINT_);
            // The DCT_VAR tokens open the variable sections used by the declaration rules below;
            // reserving them stops a section keyword from being read as the first name in a
            // variable list.
            MarkReservedWords(Tokens.DCT_VAR, Tokens.DCT_VAR_ACCESS, Tokens.DCT_VAR_CONFIG, Tokens.DCT_VAR_EXTERNAL,
                Tokens.DCT_VAR_GLOBAL, Tokens.DCT_VAR_IN_OUT, Tokens.DCT_VAR_INPUT, Tokens.DCT_VAR_OUTPUT,
                Tokens.DCT_VAR_TEMP);
            MarkReservedWords(Tokens.WHILE, Tokens.WITH, Tokens.WORD_, Tokens.WSTRING_);
            MarkReservedWords(Tokens.XOR);

            // The comment terminal runs from S_STAR to STAR_S. Because it is a non-grammar
            // terminal the scanner drops it, so comments may appear between tokens without any
            // grammar rule mentioning them.
            CommentTerminal blockComment = new CommentTerminal(Tokens.COMMENT, Tokens.S_STAR, Tokens.STAR_S);
            NonGrammarTerminals.Add(blockComment);

            // Punctuation terms are left out of the parse tree's child lists, so AST node classes
            // see only meaningful children. For example, a typeDeclaration keeps the identifier
            // and the type specification, and its COL term is removed.
            MarkPunctuation(Tokens.KP_SEC, Tokens.COMMA, Tokens.DOT, Tokens.DOTDOT, Tokens.O_BREAK, Tokens.C_BREAK,
                Tokens.O_BRACE, Tokens.C_BRACE, Tokens.O_BAKET, "]", Tokens.COL);

            // Brace pairs tell Irony which opening and closing symbols belong together:
            // parentheses, brackets, braces and the comment delimiters.
            RegisterBracePair(Tokens.O_BREAK, Tokens.C_BREAK);
            RegisterBracePair(Tokens.O_BAKET, "]");
            RegisterBracePair(Tokens.O_BRACE, Tokens.C_BRACE);
            RegisterBracePair(Tokens.S_STAR, Tokens.STAR_S);
            
            // Created before its rule is set because array subscripts, parameters and statements
            // refer to expression long before the Expressions region assigns expression.Rule.
            var expression = new NonTerminal(Tokens.EXPRESSION, typeof(Expression));
            // The second argument of ToTerm gives the term its display name, which is the name
            // seen in parse tree nodes and in expected-token messages.
            var semicolon = ToTerm(Tokens.KP_SEC, Tokens.SEMICOLON);
            var colon = ToTerm(Tokens.COL, Tokens.COLON);
            var comma = ToTerm(Tokens.COMMA, Tokens.COMMA_NAME);
            var assignment = ToTerm(Tokens.ASSIGN, Tokens.ASSIGNOPERATION);

            //Operatoren
            var orOperation = new NonTerminal(Tokens.OR, typeof(InfixOperatorNode));
            // Each operator is wrapped in its own NonTerminal with InfixOperatorNode, so the AST
            // gets a node per operator rather than a bare token. In the binary rules of the
            // Expressions region this node is the middle child.
            orOperation.Rule = Tokens.OR;
            var xorOperation = new NonTerminal(Tokens.XOR, typeof(InfixOperatorNode));
            xorOperation.Rule = Tokens.XOR;
            var andOperation = new NonTerminal(Tokens.AND, typeof(InfixOperatorNode));
            // AND accepts two spellings, the AND keyword and the AND2 token, and both reduce to
            // the same andOperation node.
            andOperation.Rule = ToTerm(Tokens.AND) | Tokens.AND2;
            var integerTypeName = new NonTerminal(Tokens.INTEGER_TYPE_NAME);
            // statementList is created here because function, function block and program bodies
            // refer to it before the Statements region defines its rule.
            var statementList = new NonTerminal(Tokens.STATEMENT_LIST, typeof(StatementListNode));
            var paramAssignment = new NonTerminal(Tokens.PARAMASSIGNMENT, typeof(ParamAssignmentNode));
            var boolKeyword = ToTerm(Tokens.BOOL_, Tokens.BOOL_);
            // Parentheses are nonterminals with ParanNode so that they get AST nodes. The
            // PreferShiftHere hint resolves a shift-reduce conflict at the opening parenthesis in
            // favour of shifting it.
            var openParen = new NonTerminal(Tokens.OPEN_PARAN, typeof(ParanNode));
            openParen.Rule = PreferShiftHere() + Tokens.O_BREAK;
            var closeParen = new NonTerminal(Tokens.CLOSE_PARAN, typeof(ParanNode));
            closeParen.Rule = Tokens.C_BREAK;
            var plusOperation = new NonTerminal(Tokens.PLUSOPERATION, typeof(InfixOperatorNode));
            plusOperation.Rule = Tokens.PLUS;
            var minusOperation = new NonTerminal(Tokens.MINUSOPERATION, typeof(InfixOperatorNode));
            minusOperation.Rule = Tokens.MINUS;
            var timesOperation = new NonTerminal(Tokens.TIMESOPERATION, typeof(InfixOperatorNode));
            timesOperation.Rule = Tokens.STAR;
            var divideOperation = new NonTerminal(Tokens.DIVIDEOPERATION, typeof(InfixOperatorNode));
            divideOperation.Rule = Tokens.SLASH;
            var modOperation = new NonTerminal(Tokens.MODOPERATION, typeof(InfixOperatorNode));
            modOperation.Rule = Tokens.MOD;
            var equalOperation = new NonTerminal(Tokens.EQUALOPERATION, typeof(InfixOperatorNode));
            equalOperation.Rule = Tokens.EQUAL;
            var notEqualOperation = new NonTerminal(Tokens.NOTEQUALOPERATION, typeof(InfixOperatorNode));
            notEqualOperation.Rule = Tokens.NE;
            var lessOperation = new NonTerminal(Tokens.LESSOPERATION, typeof(InfixOperatorNode));
            lessOperation.Rule = Tokens.LT;
            var greaterOperation = new NonTerminal(Tokens.GREATEROPERATION, typeof(InfixOperatorNode));
            greaterOperation.Rule = Tokens.GT;
            var lessEqualOperation = new NonTerminal(Tokens.LESSEQUALOPERATION, typeof(InfixOperatorNode));
            lessEqualOperation.Rule = Tokens.LE;
            var greaterEqualOperation = new NonTerminal(Tokens.GREATEREQUALOPERATION, typeof(InfixOperatorNode));
            greaterEqualOperation.Rule = Tokens.GE;
            var powerOperation = new NonTerminal(Tokens.POWEROPERATION, typeof(InfixOperatorNode));
            powerOperation.Rule = Tokens.POWER;
            var unaryOperation = new NonTerminal(Tokens.NOT, typeof(NotNode));
            // One NotNode nonterminal covers both prefix operators, the MINUS symbol and the NOT
            // keyword, and each ToTerm call names its term NOT.
            unaryOperation.Rule = ToTerm(Tokens.MINUS, Tokens.NOT) | ToTerm(Tokens.NOT, Tokens.NOT);

            // A single identifier terminal serves variables, type names, function names and
            // function block names; the reserved words above are kept out of what it matches.
            var identifier = new IdentifierNameTerminal(null, false);

            var digit = new NonTerminal(Tokens.DIGIT);
            var hexDigit = new NonTerminal(Tokens.HEXDIGIT);
            // digit is built from ten single-digit tokens, and hexDigit adds six letter tokens to
            // it.
            digit.Rule = ToTerm(Tokens.DIGIT_0) | Tokens.DIGIT_1 | Tokens.DIGIT_2 | Tokens.DIGIT_3 | Tokens.DIGIT_4
                | Tokens.DIGIT_5 | Tokens.DIGIT_6 | Tokens.DIGIT_7 | Tokens.DIGIT_8 | Tokens.DIGIT_9;
            hexDigit.Rule = digit | Tokens.A | Tokens.B | Tokens.C | Tokens.D | Tokens.E | Tokens.F;

            //Literale
            var numericLiteral = new NonTerminal(Tokens.NUMERIC_LITERAL, typeof(ConstantNode));
            // This terminal starts empty. InitConstantFdTerminal later adds symbol names to it,
            // and because it is one alternative of numericLiteral, those names are accepted
            // wherever a numeric literal is.
            constantFunctionsDefinedAtBuildTime = new ConstantTerminal(Tokens.CONSTANTFUNCTIONSDEFINEDATBUILDTIME, typeof(ConstantNode));
            var literal = new NonTerminal(Tokens.LITERAL, typeof(LiteralNode));
            // Unsigned integers take digits with optional underscores and may be followed directly
            // by a letter. Signed integers also accept a leading sign. Together they back
            // subranges, case labels, string sizes and date and time fields.
            var unsignedInteger = new NumberLiteral(Tokens.UNSIGNEDINTEGER,
                NumberOptions.IntOnly | NumberOptions.AllowLetterAfter | NumberOptions.AllowUnderscore, typeof(LiteralNode));
            var signedInteger = new NumberLiteral(Tokens.SIGNEDINTEGER,
                NumberOptions.IntOnly | NumberOptions.AllowSign | NumberOptions.AllowUnderscore, typeof(LiteralNode));
            var booleanContant = new NonTerminal(Tokens.BOOLEANCONSTANT, typeof(LiteralNode));
            var characterString = new NonTerminal(Tokens.CHARACTERSTRING);
            // Both string kinds use DollarEscapedStringLiteral and produce ConstantNode; they
            // differ only by term name, INITVALUE for single-byte and WSINITVALUE for double-byte
            // strings.
            var singleByteString = new DollarEscapedStringLiteral(Tokens.INITVALUE, typeof(ConstantNode));
            var doubleByteString = new DollarEscapedStringLiteral(Tokens.WSINITVALUE, typeof(ConstantNode));
            var timeLiteral = new NonTerminal(Tokens.TIMELITERAL);
            var durationConstant = new NonTerminal(Tokens.DURATIONCONSTANT);
            var durationInterval = new TimeIntervalTerminal();
            var fixedPoint = new NonTerminal(Tokens.FIXEDPOINT);
            var timeOfDay = new NonTerminal(Tokens.TIMEOFDAY);
            var daytime = new NonTerminal(Tokens.DAYTIME);
            var dayHour = new NonTerminal(Tokens.DAYHOUR);
            var dayMinute = new NonTerminal(Tokens.DAYMINUTE);
            var daySecond = new NonTerminal(Tokens.DAYSECOND);
            var dateConstant = new NonTerminal(Tokens.DATE_CONSTANT);
            var dateLiteral = new NonTerminal(Tokens.DATELITERAL);
            var year = new NonTerminal(Tokens.YEAR);
            var month = new NonTerminal(Tokens.MONTH);
            var day = new NonTerminal(Tokens.DAY);
            var date_And_TimeConstant = new NonTerminal(Tokens.DATE_AND_TIMECONSTANT);

            // numericLiteral is the literal used by initial values, array elements and primary
            // expressions. It mixes typed numbers, strings, the TRUE and FALSE keywords and
            // build-time constants, and it carries the IsConstant flag.
            numericLiteral.Rule = literal | characterString | booleanContant | constantFunctionsDefinedAtBuildTime;
            numericLiteral.Flags = TermFlags.IsConstant;
            literal.Rule = new TypedNumberLiteral(Tokens.LITERAL, NumberOptions.AllowSign | NumberOptions.AllowUnderscore);
            // booleanContant is built in two steps: the next line ORs FALSE onto the TRUE rule, so
            // both keywords reduce to one LiteralNode.
            booleanContant.Rule = ToTerm(Tokens.TRUE);
            booleanContant.Rule = booleanContant.Rule | ToTerm(Tokens.FALSE);
            characterString.Rule = singleByteString | doubleByteString;

            // A time literal is a duration, a time of day, a date or a date-and-time constant,
            // each introduced by a keyword or its short form followed by HASH.
            timeLiteral.Rule = durationConstant | timeOfDay | dateConstant | date_And_TimeConstant;
            // There are four duration forms: T or TIME_, then HASH, then an optional MINUS before
            // the interval terminal. The negative forms are separate alternatives rather than a
            // sign inside the interval.
            durationConstant.Rule = ToTerm(Tokens.T) + Tokens.HASH + durationInterval;
            durationConstant.Rule = durationConstant.Rule | ToTerm(Tokens.TIME_) + Tokens.HASH + durationInterval;
            durationConstant.Rule = durationConstant.Rule | ToTerm(Tokens.T) + Tokens.HASH + Tokens.MINUS + durationInterval;
            durationConstant.Rule = durationConstant.Rule | ToTerm(Tokens.TIME_) + Tokens.HASH + Tokens.MINUS + durationInterval;
            fixedPoint.Rule = unsignedInteger;
            // fixedPoint is an unsigned integer, optionally followed by DOT and a second unsigned
            // integer, so a seconds field can carry a fractional part as two integer tokens.
            fixedPoint.Rule = fixedPoint.Rule | unsignedInteger + Tokens.DOT + unsignedInteger;
            timeOfDay.Rule = ToTerm(Tokens.TIME_OF_DAY_) + Tokens.HASH + daytime;
            timeOfDay.Rule = timeOfDay.Rule | ToTerm(Tokens.TOD) + Tokens.HASH + daytime;
            // daytime is hour, colon, minute, colon, second. Hour and minute are plain unsigned
            // integers, and second is fixedPoint, so only the last field may have a fraction. The
            // grammar checks no ranges, so a minute value of 99 still parses.
            daytime.Rule = dayHour + colon + dayMinute + colon + daySecond;
            dayHour.Rule = unsignedInteger;
            dayMinute.Rule = unsignedInteger;
            daySecond.Rule = fixedPoint;
            dateConstant.Rule = ToTerm(Tokens.DATE_) + Tokens.HASH + dateLiteral;
            dateConstant.Rule = dateConstant.Rule | ToTerm(Tokens.D) + Tokens.HASH + dateLiteral;
            // dateLiteral is year MINUS month MINUS day, three unsigned integers with no range
            // limits in the grammar.
            dateLiteral.Rule = year + Tokens.MINUS + month + Tokens.MINUS + day;
            year.Rule = unsignedInteger;
            month.Rule = unsignedInteger;
            day.Rule = unsignedInteger;
            // A date-and-time constant is DATE_AND_TIME_ or DT and HASH, then a dateLiteral and a
            // daytime joined by MINUS.
            date_And_TimeConstant.Rule = ToTerm(Tokens.DATE_AND_TIME_) + Tokens.HASH + dateLiteral + Tokens.MINUS + daytime;
            date_And_TimeConstant.Rule = date_And_TimeConstant.Rule | ToTerm(Tokens.DT) + Tokens.HASH + dateLiteral + Tokens.MINUS + daytime;

            //Datentypen
            var nonGenericTypeName = new NonTerminal(Tokens.NON_GENERIC_TYPE_NAME);
            var elementaryTypeName = new NonTerminal(Tokens.ELEMENTARY_TYPE_NAME, typeof(ElementaryTypeNameNode));
            var numericTypeName = new NonTerminal(Tokens.NUMERIC_TYPE_NAME);
            var signedIntegerTypeName = new NonTerminal(Tokens.SIGNED_INTEGER_TYPE_NAME);
            var unsignedIntegerTypeName = new NonTerminal(Tokens.UNSIGNED_INTEGER_TYPE_NAME);
            var realTypeName = new NonTerminal(Tokens.REAL_TYPE_NAME);
            var bitStringTypeName = new NonTerminal(Tokens.BIT_STRING_TYPE_NAME);
            var derivedTypeName = new NonTerminal(Tokens.DERIVED_TYPE_NAME, typeof(TypeNameNode));
            var dataTypeName = new NonTerminal(Tokens.DATA_TYPE_NAME, typeof(TypeNameNode));
            dataTypeDeclaration = new NonTerminal(Tokens.DATATYPEDECLARATION, typeof(DataTypeDeclaration));
            var typeDeclaration = new NonTerminal(Tokens.TYPEDECLARATION, typeof(TypeDeclaration));
            var simpleSpecInit = new NonTerminal(Tokens.SIMPLESPECINIT);
            var simpleSpecification = new NonTerminal(Tokens.SIMPLESPECIFICATION);
            var subrangeSpecification = new NonTerminal(Tokens.SUBRANGESPECIFICATION);
            var subrange = new NonTerminal(Tokens.SUBRANGE);
            var enumeratedTypeDeclaration = new NonTerminal(Tokens.ENUMERATEDTYPEDECLARATION, 
                typeof(EnumeratedTypeDeclaration));
            var enumeratedSpecInit = new NonTerminal(Tokens.ENUMERATEDSPECINIT);
            var enumeratedSpecification = new NonTerminal(Tokens.ENUMERATEDSPECIFICATION);
            var enumeratedList = new NonTerminal(Tokens.ENUMERATEDLIST);
            var enumeratedValue = new NonTerminal(Tokens.ENUMERATEDVALUE, typeof(EnumeratedValue));
            var arrayTyeDeclaration = new NonTerminal(Tokens.ARRAYTYPEDECLARATION);
            var arraySpecInit = new NonTerminal(Tokens.ARRAYSPECINIT);
            var arraySpecification = new NonTerminal(Tokens.ARRAYSPECIFICATION);
            var arrayInitialization = new NonTerminal(Tokens.ARRAYINITIALIZATION, typeof(ArrayInitializationNode));
            var arrayInitialElements = new NonTerminal(Tokens.ARRAYINITIALELEMENTS);
            var arrayInitialElement = new NonTerminal(Tokens.ARRAYINITIALELEMENT);
            var structureTypeDeclaration = new NonTerminal(Tokens.STRUCTURETYPEDEKLARATION, typeof(StructureTypeDeclaration));
            var structureSpecification = new NonTerminal(Tokens.STRUCTURESPECIFICATION);
            structureSpecification.Flags = TermFlags.IsTransient | TermFlags.NoAstNode;
            var initializedStructure = new NonTerminal(Tokens.INITIALIZEDSTRUCTURE);
            var structureDeclaration = new NonTerminal(Tokens.STRUCTUREDECLARATION);
            var structureElementList = new NonTerminal(Tokens.STRUCTUREELEMENTLIST);
            var structureElementDeclaration = new NonTerminal(Tokens.STRUCTUREELEMENTDECLARATION, typeof(VariableDeclarationNode));
            var stringTypeDeclaration = new NonTerminal(Tokens.STRINGTYPEDECLARATION);

            // Type names form a chain: nonGenericTypeName is an elementary or a named type.
            // Elementary types split into numeric, bit-string, STRING_ and WSTRING_, and numeric
            // types split into integer and real names.
            nonGenericTypeName.Rule = elementaryTypeName | dataTypeName;
            elementaryTypeName.Rule = numericTypeName | bitStringTypeName | Tokens.STRING_ | Tokens.WSTRING_;
            numericTypeName.Rule = integerTypeName | realTypeName;
            integerTypeName.Rule = signedIntegerTypeName | unsignedIntegerTypeName;
            // Each type keyword term is named after its own token, so the term name equals the
            // keyword token in the parse tree.
            signedIntegerTypeName.Rule = ToTerm(Tokens.SINT_, Tokens.SINT_) | ToTerm(Tokens.INT_, Tokens.INT_)
                | ToTerm(Tokens.DINT_, Tokens.DINT_) | ToTerm(Tokens.LINT_, Tokens.LINT_);
            unsignedIntegerTypeName.Rule = ToTerm(Tokens.USINT_, Tokens.USINT_) | ToTerm(Tokens.UINT_, Tokens.UINT_)
                | ToTerm(Tokens.UDINT_, Tokens.UDINT_) | ToTerm(Tokens.ULINT_, Tokens.ULINT_);
            realTypeName.Rule = ToTerm(Tokens.REAL_, Tokens.REAL_) | ToTerm(Tokens.LREAL_, Tokens.LREAL_);
            bitStringTypeName.Rule = boolKeyword | ToTerm(Tokens.BYTE_, Tokens.BYTE_) | ToTerm(Tokens.WORD_, Tokens.WORD_)
                | ToTerm(Tokens.DWORD_, Tokens.DWORD_) | ToTerm(Tokens.LWORD_, Tokens.LWORD_);
            // derivedTypeName and dataTypeName both reduce a bare identifier to TypeNameNode, so a
            // user type is told apart from a variable only by its position in a rule.
            derivedTypeName.Rule = identifier;
            dataTypeName.Rule = identifier;

            var typeDeclarations = new NonTerminal(Tokens.TYPEDECLARATIONS);
            var typeDeclarationItem = new NonTerminal(Tokens.TYPEDECLARATIONITEM);
            // A TYPE block needs at least one declaration, and each declaration ends with its own
            // semicolon before END_TYPE. For example, TYPE, declaration, semicolon, declaration,
            // semicolon, END_TYPE yields two items.
            typeDeclarationItem.Rule = typeDeclaration + semicolon;
            typeDeclarations.Rule = MakePlusRule(typeDeclarations, typeDeclarationItem);
            dataTypeDeclaration.Rule = Tokens.TYPE + typeDeclarations + Tokens.END_TYPE;

            var typeSpecification = new NonTerminal(Tokens.TYPESPECIFICATION);
            // typeSpecification offers seven alternatives: simple, enumerated and array
            // specifications, each with or without an assignment of an initial value, plus a
            // structure specification with no initializer.
            typeDeclaration.Rule = identifier + colon + typeSpecification;
            typeSpecification.Rule = simpleSpecification;
            typeSpecification.Rule = typeSpecification.Rule | simpleSpecification + assignment + numericLiteral;
            typeSpecification.Rule = typeSpecification.Rule | enumeratedSpecification;
            typeSpecification.Rule = typeSpecification.Rule | enumeratedSpecification + assignment + enumeratedValue;
            typeSpecification.Rule = typeSpecification.Rule | arraySpecification;
            typeSpecification.Rule = typeSpecification.Rule | arraySpecification + assignment + arrayInitialization;
            typeSpecification.Rule = typeSpecification.Rule | structureSpecification;

            // simpleSpecInit is a simple type with an optional assignment of a numericLiteral;
            // variable and structure element declarations use it for scalar initial values.
            simpleSpecInit.Rule = simpleSpecification;
            simpleSpecInit.Rule = simpleSpecInit.Rule | simpleSpecification + assignment + numericLiteral;
            simpleSpecification.Rule = elementaryTypeName | derivedTypeName;

            // A subrange specification either narrows an integer type with a parenthesised pair of
            // signed integers separated by DOTDOT or names a derived type.
            subrangeSpecification.Rule = integerTypeName + openParen + subrange + closeParen;
            subrangeSpecification.Rule = subrangeSpecification.Rule | derivedTypeName;
            subrange.Rule = signedInteger + Tokens.DOTDOT + signedInteger;

            // An enumerated value is either a type-qualified identifier (type name, HASH, value)
            // or a bare identifier. The list form is one or more values separated by commas inside
            // parentheses.
            enumeratedTypeDeclaration.Rule = identifier + colon + enumeratedSpecInit;
            enumeratedSpecInit.Rule = enumeratedSpecification;
            enumeratedSpecInit.Rule = enumeratedSpecInit.Rule | enumeratedSpecification + assignment + enumeratedValue;
            enumeratedList.Rule = MakePlusRule(enumeratedList, comma, enumeratedValue);
            enumeratedSpecification.Rule = openParen + enumeratedList + closeParen;
            enumeratedSpecification.Rule = enumeratedSpecification.Rule | identifier;
            enumeratedValue.Rule = identifier + Tokens.HASH + identifier;
            enumeratedValue.Rule = enumeratedValue.Rule | identifier;

            // arraySpecification takes one or more comma-separated subranges in brackets, followed
            // by OF and the element type, for example two subranges separated by a comma.
            arrayTyeDeclaration.Rule = derivedTypeName + colon + arraySpecInit;
            arraySpecInit.Rule = arraySpecification;
            arraySpecInit.Rule = arraySpecInit.Rule | arraySpecification + assignment + arrayInitialization;
            var subrangeList = new NonTerminal(Tokens.SUBRANGELIST);
            subrangeList.Rule = MakePlusRule(subrangeList, comma, subrange);
            arraySpecification.Rule = ToTerm(Tokens.ARRAY, Tokens.ARRAY) + Tokens.O_BAKET + subrangeList + "]"
                + Tokens.OF + nonGenericTypeName;
            var arrayInitialElementList = new NonTerminal(Tokens.ARRAYINITIALELEMENTLIST);
            // An array initializer is a bracketed, comma-separated list of at least one element.
            // Each element is a numericLiteral or an enumerated value, and arrayInitialElements
            // passes a single element through.
            arrayInitialElementList.Rule = MakePlusRule(arrayInitialElementList, comma, arrayInitialElements);
            arrayInitialization.Rule = Tokens.O_BAKET + arrayInitialElementList + "]";
            arrayInitialElements.Rule = arrayInitialElement;
            arrayInitialElement.Rule = numericLiteral | enumeratedValue;

            // structureSpecification is transient and has no AST node of its own, so the parse
            // tree shows the STRUCT declaration or the named type directly in its place.
            structureTypeDeclaration.Rule = identifier + colon + structureSpecification;
            structureSpecification.Rule = structureDeclaration | initializedStructure;
            initializedStructure.Rule = identifier;
            // Each structure element ends with its own semicolon. The item wrapper is transient,
            // so StructureTypeDeclaration sees the element declarations without that extra level.
            var structureElementItem = new NonTerminal(Tokens.STRUCTUREELEMENTLIST);
            structureElementItem.Flags = TermFlags.IsTransient | TermFlags.NoAstNode;
            structureElementItem.Rule = structureElementDeclaration + semicolon;
            structureElementList.Rule = MakePlusRule(structureElementList, structureElementItem);
            structureDeclaration.Rule = Tokens.STRUCT + structureElementList + Tokens.END_STRUCT;
            // A structure element is an identifier, a colon and one of four specifications: a
            // scalar with an optional initial value, an enumerated type, an array, or another
            // named structure type.
            structureElementDeclaration.Rule = identifier + colon + simpleSpecInit;
            structureElementDeclaration.Rule = structureElementDeclaration.Rule | identifier + colon + enumeratedSpecInit;
            structureElementDeclaration.Rule = structureElementDeclaration.Rule | identifier + colon + arraySpecInit;
            structureElementDeclaration.Rule = structureElementDeclaration.Rule | identifier + colon + initializedStructure;
            // A string type declaration is a name, a colon, STRING_ or WSTRING_, a bracketed
            // unsigned size and then an assignment of a character string, which Q() makes
            // optional.
            stringTypeDeclaration.Rule = identifier + colon + (ToTerm(Tokens.STRING_) | Tokens.WSTRING_) + Tokens.O_BAKET
                + unsignedInteger + "]" + (assignment + characterString).Q();

            //Variablen
            var variable = new NonTerminal(Tokens.VARIABLE, typeof(VariableNode));
            var symbolicVariable = new NonTerminal(Tokens.SYMBOLICVARIABLE);
            var multiElementVariable = new NonTerminal(Tokens.MULTIELEMENTVARIABLE, typeof(MultiElementVariableNode));
            var arrayVariable = new NonTerminal(Tokens.ARRAYVARIABLE);
            var subscriptList = new NonTerminal(Tokens.SUBSCRIPTLIST);
            var structuredVariable = new NonTerminal(Tokens.STRUCTUREDVARIABLE);
            var inputDeclarations = new NonTerminal(Tokens.INPUTDECLARATIONS);
            var inputDeclarationList = new NonTerminal(Tokens.INPUTDECLARATIONLIST);
            var inputDeclaration = new NonTerminal(Tokens.INPUTDECLARATION);
            var varInitDeclaration = new NonTerminal(Tokens.VARINITDECLARATION, typeof(VariableDeclarationNode));
            var var1InitDeclaration = new NonTerminal(Tokens.VAR1INITDECLARATION);
            var var1List = new NonTerminal(Tokens.VAR1LIST);
            var arrayVarInitDeclaration = new NonTerminal(Tokens.ARRAYVARINITDECLARATION);
            var structuredVarInitDeclaration = new NonTerminal(Tokens.STRUCTUREDVARINITDECLARATION);
            var outputDeclarations = new NonTerminal(Tokens.OUTPUTDECLARATIONS);
            var outputDeclarationList = new NonTerminal(Tokens.OUTPUTDECLARATIONLIST);
            var inOutDeclarations = new NonTerminal(Tokens.INOUTDECLARATIONS);
            var inOutDeclarationList = new NonTerminal(Tokens.INOUTDECLARATIONLIST);
            var inOutDeclaration = new NonTerminal(Tokens.INOUTDECLARATION, typeof(VariableDeclarationNode));
            var varDeclaration = new NonTerminal(Tokens.VARDECLARATION);
            var var1Declaration = new NonTerminal(Tokens.VAR1DECLARATION, typeof(VariableDeclarationNode));
            var arrayVarDeclaration = new NonTerminal(Tokens.ARRAYVARDECLARATION, typeof(VariableDeclarationNode));
            var varDeclarations = new NonTerminal(Tokens.VARDECLARATIONS);
            var varDeclarationList = new NonTerminal(Tokens.VARDECLARATIONLIST);
            var externalVarDeclarations = new NonTerminal(Tokens.EXTERNALVARDECLARATIONS);
            var externalDeclarationList = new NonTerminal(Tokens.EXTERNALDECLARATIONLIST);
            var externalDeclaration = new NonTerminal(Tokens.EXTERNALDECLARATION, typeof(VariableDeclarationNode));
            var globalVarDeclarations = new NonTerminal(Tokens.GLOBALVARDECLARATIONS, typeof(GlobalVariableDeclarations));
            globalVarDeclarationsList = new NonTerminal(Tokens.VARIABLEDECLARATIONLIST, typeof(GlobalVariableDeclarationsList));
            var globalVarDeclaration = new NonTerminal(Tokens.GLOBALVARDECLARATION, typeof(VariableDeclarationNode));
            var globalVarDeclarationList = new NonTerminal(Tokens.GLOBALVARDECLARATIONLIST);
            var globalVarSpec = new NonTerminal(Tokens.GLOBALVARSPEC);
            var globalSpecInit = new NonTerminal(Tokens.GLOBALSPECINIT);
            var globalVarList = new NonTerminal(Tokens.GLOBALVARLIST);
            var stringVarDeclaration = new NonTerminal(Tokens.STRINGVARDECLARATION);
            var singleByteStringVarDeclaration = new NonTerminal(Tokens.SINGLEBYTESTRINGVARDECLARATION);
            var singleByteStringSpec = new NonTerminal(Tokens.SINGLEBYTESTRINGSPEC);
            var doubleByteStringVarDeclaration = new NonTerminal(Tokens.DOUBLEBYTESTRINGVARDECLARATION);
            var doubleByteStringSpec = new NonTerminal(Tokens.DOUBLEBYTESTRINGSPEC);

            // Variables nest to the left: symbolicVariable is an identifier or a multi-element
            // access whose base is again a symbolicVariable. So a.b[i] parses as an array access
            // whose base is the structured access a.b.
            variable.Rule = symbolicVariable;
            symbolicVariable.Rule = identifier | multiElementVariable;
            multiElementVariable.Rule = arrayVariable | structuredVariable;
            arrayVariable.Rule = symbolicVariable + subscriptList;
            var subscriptExpressionList = new NonTerminal(Tokens.SUBSCRIPTEXPRESSIONLIST);
            // Subscripts are one or more comma-separated expressions, so indexes can be computed,
            // as in x[i + 1, j].
            subscriptExpressionList.Rule = MakePlusRule(subscriptExpressionList, comma, expression);
            subscriptList.Rule = Tokens.O_BAKET + subscriptExpressionList + "]";
            structuredVariable.Rule = symbolicVariable + Tokens.DOT + identifier;

            // The input, output, in-out, VAR, external, global and temp sections share one shape.
            // Declarations are separated by semicolons, and one more semicolon is required before
            // END_VAR. For example, DCT_VAR_INPUT, declaration A, semicolon, declaration B,
            // semicolon, END_VAR yields two declarations.
            inputDeclarationList.Rule = MakePlusRule(inputDeclarationList, semicolon, inputDeclaration);
            inputDeclarations.Rule = Tokens.DCT_VAR_INPUT + inputDeclarationList + semicolon + Tokens.END_VAR;
            inputDeclaration.Rule = varInitDeclaration;
            // varInitDeclaration covers scalar, array, structure-typed and string declarations.
            // Each starts with a comma-separated name list, so one declaration can introduce
            // several variables of the same type.
            varInitDeclaration.Rule = var1InitDeclaration | arrayVarInitDeclaration | structuredVarInitDeclaration
                | stringVarDeclaration;
            var1InitDeclaration.Rule = var1List + colon + simpleSpecInit;
            var1List.Rule = MakePlusRule(var1List, comma, identifier);
            arrayVarInitDeclaration.Rule = var1List + colon + arraySpecInit;
            structuredVarInitDeclaration.Rule = var1List + colon + initializedStructure;

            outputDeclarationList.Rule = MakePlusRule(outputDeclarationList, semicolon, varInitDeclaration);
            outputDeclarations.Rule = Tokens.DCT_VAR_OUTPUT + outputDeclarationList + semicolon + Tokens.END_VAR;

            inOutDeclarationList.Rule = MakePlusRule(inOutDeclarationList, semicolon, inOutDeclaration);
            inOutDeclarations.Rule = Tokens.DCT_VAR_IN_OUT + inOutDeclarationList + semicolon + Tokens.END_VAR;
            // In-out and temp declarations use varDeclaration, which has no initial-value forms
            // except the string assignments that stringVarDeclaration allows.
            inOutDeclaration.Rule = varDeclaration;
            varDeclaration.Rule = var1Declaration | arrayVarDeclaration | stringVarDeclaration;
            var1Declaration.Rule = var1List + colon + simpleSpecification;
            arrayVarDeclaration.Rule = var1List + colon + arraySpecification;

            varDeclarationList.Rule = MakePlusRule(varDeclarationList, semicolon, varInitDeclaration);
            varDeclarations.Rule = Tokens.DCT_VAR + varDeclarationList + semicolon + Tokens.END_VAR;
            // The CONSTANT variant repeats the section with CONSTANT after DCT_VAR; external and
            // global sections have the same pair of forms.
            varDeclarations.Rule = varDeclarations.Rule | ToTerm(Tokens.DCT_VAR) + Tokens.CONSTANT + varDeclarationList
                + semicolon + Tokens.END_VAR;

            externalDeclarationList.Rule = MakePlusRule(externalDeclarationList, semicolon, externalDeclaration);
            externalVarDeclarations.Rule = Tokens.DCT_VAR_EXTERNAL + externalDeclarationList + semicolon + Tokens.END_VAR;
            externalVarDeclarations.Rule = externalVarDeclarations.Rule | ToTerm(Tokens.DCT_VAR_EXTERNAL) + Tokens.CONSTANT
                + externalDeclarationList + semicolon + Tokens.END_VAR;
            // An external declaration names a single identifier, not a list, with a simple or
            // array type and no initial value. externalTypeSpec is transient, so the type node
            // sits directly under the declaration.
            var externalTypeSpec = new NonTerminal(Tokens.EXTERNALTYPESPEC);
            externalTypeSpec.Flags = TermFlags.IsTransient | TermFlags.NoAstNode;
            externalTypeSpec.Rule = simpleSpecification | arraySpecification;
            externalDeclaration.Rule = identifier + colon + externalTypeSpec;

            // Global sections follow the same semicolon pattern. globalVarDeclarationsList chains
            // one or more whole sections together with no separator between them.
            globalVarDeclarationList.Rule = MakePlusRule(globalVarDeclarationList, semicolon, globalVarDeclaration);
            globalVarDeclarations.Rule = Tokens.DCT_VAR_GLOBAL + globalVarDeclarationList + semicolon + Tokens.END_VAR;
            globalVarDeclarations.Rule = globalVarDeclarations.Rule | ToTerm(Tokens.DCT_VAR_GLOBAL) + Tokens.CONSTANT
                + globalVarDeclarationList + semicolon + Tokens.END_VAR;
            globalVarDeclarationsList.Rule = MakePlusRule(globalVarDeclarationsList, globalVarDeclarations);
            globalVarDeclaration.Rule = globalVarSpec + colon + globalSpecInit;
            globalVarSpec.Rule = globalVarList;
            // A global may be scalar, enumerated, array, structure-typed, or a sized or
            // initialised string. globalVarList separates its names with a COMMA term created
            // without the COMMA_NAME display name.
            globalSpecInit.Rule = simpleSpecInit | enumeratedSpecInit | arraySpecInit | initializedStructure
                | singleByteStringSpec | doubleByteStringSpec;
            globalVarList.Rule = MakePlusRule(globalVarList, ToTerm(Tokens.COMMA), identifier);

            stringVarDeclaration.Rule = singleByteStringVarDeclaration | doubleByteStringVarDeclaration;
            // Each string spec accepts three forms after STRING_ or WSTRING_: a bracketed size, an
            // assignment of a matching string literal, or both with the size first. The shift hint
            // after the keyword favours reading on into the bracket or assignment when the parser
            // could also stop after the keyword.
            singleByteStringVarDeclaration.Rule = var1List + colon + singleByteStringSpec;
            singleByteStringSpec.Rule = Tokens.STRING_ + PreferShiftHere() + Tokens.O_BAKET + unsignedInteger + "]";
            singleByteStringSpec.Rule = singleByteStringSpec.Rule | Tokens.STRING_ + PreferShiftHere() + assignment
                + singleByteString;
            singleByteStringSpec.Rule = singleByteStringSpec.Rule | Tokens.STRING_ + PreferShiftHere() + Tokens.O_BAKET
                + unsignedInteger + "]" + assignment + singleByteString;
            doubleByteStringVarDeclaration.Rule = var1List + colon + doubleByteStringSpec;
            doubleByteStringSpec.Rule = Tokens.WSTRING_ + PreferShiftHere() + Tokens.O_BAKET + unsignedInteger + "]";
            doubleByteStringSpec.Rule = doubleByteStringSpec.Rule | Tokens.WSTRING_ + PreferShiftHere() + assignment
                + doubleByteString;
            doubleByteStringSpec.Rule = doubleByteStringSpec.Rule | Tokens.WSTRING_ + PreferShiftHere() + Tokens.O_BAKET
                + unsignedInteger + "]" + assignment + doubleByteString;

            #region Function Deklaration
            // derivedFunctionName is the identifier terminal itself. A declaration's name is
            // therefore a plain identifier, while calls wrap the same identifier in functionName
            // to get a FunctionNameNode.
            var functionName = new NonTerminal(Tokens.FUNCTIONNAME, typeof(FunctionNameNode));
            var derivedFunctionName = identifier;
            functionDeclaration = new NonTerminal(Tokens.FUNCTIONDECLARATIONS, typeof(FunctionDeclarationNode));
            var ioVarDeclarationsList = new NonTerminal(Tokens.IOVARDECLARATIONSLIST, typeof(IoVarDeclarationsListNode));
            var ioVarDeclarations = new NonTerminal(Tokens.IOVARDECLARATIONS, typeof(IoVarDeclarationsNode));
            var functionVarDeclarations = new NonTerminal(Tokens.FUNCTIONVARDECLARATIONS, typeof(IoVarDeclarationsNode));
            var functionVarDeclarationList = new NonTerminal(Tokens.FUNCTIONVARDECLARATIONLIST);
            var functionBody = new NonTerminal(Tokens.FUNCTIONBODY);
            functionBody.Flags = TermFlags.IsTransient | TermFlags.NoAstNode;
            var functionVarDeclaration = new NonTerminal(Tokens.FUNCTIONVARDECLARATION, typeof(VariableDeclarationNode));
            functionName.Rule = derivedFunctionName;
            var functionVarBlock = new NonTerminal(Tokens.FUNCTIONVARBLOCK);
            functionVarBlock.Flags = TermFlags.IsTransient | TermFlags.NoAstNode;
            functionVarBlock.Rule = ioVarDeclarations | functionVarDeclarations;
            ioVarDeclarationsList.Rule = MakeStarRule(ioVarDeclarationsList, functionVarBlock);
            // A function is FUNCTION, a name, a colon, an elementary return type, zero or more
            // variable sections, a body of at least one statement, and END_FUNCTION. In this rule
            // the return type cannot be a named data type.
            functionDeclaration.Rule = Tokens.FUNCTION + derivedFunctionName + colon + elementaryTypeName
                + ioVarDeclarationsList + functionBody + Tokens.END_FUNCTION;
            // ioVarDeclarations is shared by functions, function blocks and programs; its
            // IoVarDeclarationsNode wraps whichever input, output or in-out section matched.
            ioVarDeclarations.Rule = inputDeclarations | outputDeclarations | inOutDeclarations;
            var functionVarItem = new NonTerminal(Tokens.FUNCTIONVARITEM);
            functionVarItem.Flags = TermFlags.IsTransient | TermFlags.NoAstNode;
            functionVarItem.Rule = functionVarDeclaration + semicolon;
            // Function-local VAR sections differ from the other sections: every item carries its
            // own semicolon and the list may be empty. So DCT_VAR followed directly by END_VAR is
            // accepted, and no extra semicolon comes before END_VAR.
            functionVarDeclarationList.Rule = MakeStarRule(functionVarDeclarationList, functionVarItem);
            functionVarDeclarations.Rule = Tokens.DCT_VAR + functionVarDeclarationList + Tokens.END_VAR;
            functionVarDeclarations.Rule = functionVarDeclarations.Rule | ToTerm(Tokens.DCT_VAR) + Tokens.CONSTANT
                + functionVarDeclarationList + Tokens.END_VAR;
            functionBody.Rule = statementList;
            // Local function variables are scalar, array or string declarations.
            functionVarDeclaration.Rule = var1InitDeclaration | arrayVarInitDeclaration | stringVarDeclaration;
            #endregion

            #region FunctionBlock
            var functionblockNameIdentifier = new NonTerminal(Tokens.FUNCTIONBLOCKIDENTIFIER, typeof(FunctionBlockNameNode));
            functionBlockDeclaration = new NonTerminal(Tokens.FUNCTIONBLOCKDECLARATION, typeof(FunctionBlockDeclarationNode));
            var fbIoVarDeclarationsList = new NonTerminal(Tokens.FBIOVARDECLARATIONSLIST, typeof(IoVarDeclarationsListNode));
            var otherVarDeclarations = new NonTerminal(Tokens.OTHERVARDECLARATIONS, typeof(IoVarDeclarationsNode));
            var functionBlockBody = new NonTerminal(Tokens.FUNCTIONBLOCKBODY);
            functionBlockBody.Flags = TermFlags.IsTransient | TermFlags.NoAstNode;
            var tempVarDeclarationList = new NonTerminal(Tokens.TEMPVARDECLARATIONLIST);
            var tempVarDeclarations = new NonTerminal(Tokens.TEMPVARDECLARATIONS, typeof(IoVarDeclarationsNode));
            functionblockNameIdentifier.Rule = identifier;
            var fbVarBlock = new NonTerminal(Tokens.FBVARBLOCK);
            fbVarBlock.Flags = TermFlags.IsTransient | TermFlags.NoAstNode;
            // Function blocks accept the shared io sections plus external, VAR and temp sections,
            // in any order and any number, because fbIoVarDeclarationsList is a star rule over the
            // transient fbVarBlock.
            fbVarBlock.Rule = ioVarDeclarations | otherVarDeclarations;
            fbIoVarDeclarationsList.Rule = MakeStarRule(fbIoVarDeclarationsList, fbVarBlock);
            functionBlockDeclaration.Rule = Tokens.FUNCTION_BLOCK + functionblockNameIdentifier + fbIoVarDeclarationsList
                + functionBlockBody + Tokens.END_FUNCTION_BLOCK;
            otherVarDeclarations.Rule = externalVarDeclarations | varDeclarations | tempVarDeclarations;
            functionBlockBody.Rule = statementList;
            tempVarDeclarationList.Rule = MakePlusRule(tempVarDeclarationList, semicolon, varDeclaration);
            tempVarDeclarations.Rule = Tokens.DCT_VAR_TEMP + tempVarDeclarationList + semicolon + Tokens.END_VAR;
            #endregion

            #region ProgramDeclaration
            var programDeclaration = new NonTerminal(Tokens.PROGRAM_DECLARATION, typeof(ProgramDeclarationNode));
            var programVarDeclarationsList = new NonTerminal(Tokens.PROGRAMVARDECLARATIONSLIST, typeof(IoVarDeclarationsListNode));
            var programVarBlock = new NonTerminal(Tokens.PROGRAMVARBLOCK);
            programVarBlock.Flags = TermFlags.IsTransient | TermFlags.NoAstNode;
            programVarBlock.Rule = ioVarDeclarations | otherVarDeclarations;
            programVarDeclarationsList.Rule = MakeStarRule(programVarDeclarationsList, programVarBlock);
            // A program reuses the function block's variable blocks and body rule between PROGRAM
            // and END_PROGRAM; it differs only in its own list nonterminal and its
            // ProgramDeclarationNode.
            programDeclaration.Rule = Tokens.PROGRAM + identifier + programVarDeclarationsList + functionBlockBody
                + Tokens.END_PROGRAM;
            #endregion

            #region Statements
            // The statement nonterminals are created here so that later rules can refer to them;
            // their rules are assigned in the second Statements region.
            var primaryExpression = new NonTerminal(Tokens.PRIMARY_EXPRESSION, typeof(PrimaryExpressionNode));
            var statement = new NonTerminal(Tokens.STATEMENTNODE);
            statement.Flags = TermFlags.IsTransient | TermFlags.NoAstNode;
            var assignmentStatement = new NonTerminal(Tokens.ASSIGNMENTSTATEMENT, typeof(AssignmentStatementNode));
            var subprogramControlStatement = new NonTerminal(Tokens.SUBPROGRAMCONTROLSTATEMENT, typeof(SubprogramControlStatementNode));
            var functionBlockInvocation = new NonTerminal(Tokens.FUNCTIONBLOCKINVOCATION, typeof(FunctionBlockInvocationNode));
            var selectionStatement = new NonTerminal(Tokens.SELECTIONSTATEMET, typeof(SelectionStatementNode));
            var ifStatement = new NonTerminal(Tokens.IFSTATEMENT, typeof(IfStatementNode));
            var caseStatement = new NonTerminal(Tokens.CASESTATEMENT, typeof(CaseStatementNode));
            var caseClause = new NonTerminal(Tokens.CASECLAUSE, typeof(CaseElement));
            var caseList = new NonTerminal(Tokens.CASELIST);
            var caseListElement = new NonTerminal(Tokens.CASELISTELEMENT, typeof(CaseListElement));
            var iterationStatement = new NonTerminal(Tokens.ITERATIONSTATEMENT, typeof(IterationStatementNode));
            var forStatement = new NonTerminal(Tokens.FORSTATEMENT, typeof(ForStatementNode));
            var controlVariable = new NonTerminal(Tokens.CONTROLVARIABLE);
            controlVariable.Flags = TermFlags.IsTransient | TermFlags.NoAstNode;
            var forList = new NonTerminal(Tokens.FORLIST);
            var whileStatement = new NonTerminal(Tokens.WHILESTATEMENT, typeof(WhileStatementNode));
            var repeatStatement = new NonTerminal(Tokens.REPEATSTATEMENT, typeof(RepeatStatementNode));
            var exitStatement = new NonTerminal(Tokens.EXITSTATEMENT, typeof(ExitStatementNode));
            #endregion

            #region Expressions
            var xorExpression = new NonTerminal(Tokens.XOREXPRESSION, typeof(Expression));
            var andExpression = new NonTerminal(Tokens.ANDEXPRESSION, typeof(Expression));
            var equExpression = new NonTerminal(Tokens.EQUEXPRESSION, typeof(Expression));
            var compExpression = new NonTerminal(Tokens.COMPEXPRESSION, typeof(Expression));
            var plusMinExpression = new NonTerminal(Tokens.PLUSMINEXPRESSION, typeof(Expression));
            var devTimeExpression = new NonTerminal(Tokens.DIVTIMEEXPRESSION, typeof(Expression));
            var powerExpression = new NonTerminal(Tokens.POWEREXPRESSION, typeof(PowerExpression));
            var unaryExpression = new NonTerminal(Tokens.UNARYEXPRESSION, typeof(UnaryExpression));
            var paramAssignmentList = new NonTerminal(Tokens.PARAMASSIGNMENTLIST, typeof(ParamAssignmentListNode));

            // Precedence climbs from OR, the loosest, through XOR, AND, equality, comparison,
            // plus/minus and times/divide/mod, up to power and unary. Each level is
            // left-recursive, so operators of the same level group from the left: a - b - c parses
            // as (a - b) - c.
            expression.Rule = xorExpression;
            expression.Rule = expression.Rule | expression + orOperation + xorExpression;
            xorExpression.Rule = andExpression;
            xorExpression.Rule = xorExpression.Rule | xorExpression + xorOperation + andExpression;
            andExpression.Rule = equExpression;
            andExpression.Rule = andExpression.Rule | andExpression + andOperation + equExpression;
            equExpression.Rule = compExpression;
            equExpression.Rule = equExpression.Rule | equExpression + equalOperation + compExpression;
            equExpression.Rule = equExpression.Rule | equExpression + notEqualOperation + compExpression;
            compExpression.Rule = plusMinExpression;
            compExpression.Rule = compExpression.Rule | compExpression + lessOperation + plusMinExpression;
            compExpression.Rule = compExpression.Rule | compExpression + greaterOperation + plusMinExpression;
            compExpression.Rule = compExpression.Rule | compExpression + lessEqualOperation + plusMinExpression;
            compExpression.Rule = compExpression.Rule | compExpression + greaterEqualOperation + plusMinExpression;
            plusMinExpression.Rule = devTimeExpression;
            plusMinExpression.Rule = plusMinExpression.Rule | plusMinExpression + plusOperation + devTimeExpression;
            plusMinExpression.Rule = plusMinExpression.Rule | plusMinExpression + minusOperation + devTimeExpression;
            devTimeExpression.Rule = powerExpression;
            devTimeExpression.Rule = devTimeExpression.Rule | devTimeExpression + timesOperation + powerExpression;
            devTimeExpression.Rule = devTimeExpression.Rule | devTimeExpression + divideOperation + powerExpression;
            devTimeExpression.Rule = devTimeExpression.Rule | devTimeExpression + modOperation + powerExpression;
            powerExpression.Rule = unaryExpression;
            // Power is left-recursive too, so two POWER operators in a row group as (a POWER b)
            // POWER c.
            powerExpression.Rule = powerExpression.Rule | powerExpression + powerOperation + unaryExpression;
            // A prefix operator applies only to a primary expression, so its operand is a literal,
            // variable, enumerated value, parenthesised expression or call. A second prefix
            // operator therefore has to sit inside parentheses.
            unaryExpression.Rule = unaryOperation + primaryExpression;
            unaryExpression.Rule = unaryExpression.Rule | primaryExpression;
            primaryExpression.Rule = numericLiteral;
            primaryExpression.Rule = primaryExpression.Rule | variable;
            primaryExpression.Rule = primaryExpression.Rule | enumeratedValue;
            primaryExpression.Rule = primaryExpression.Rule | openParen + expression + closeParen;
            // A call is functionName, an opening parenthesis, a comma-separated argument list that
            // may be empty, and a closing parenthesis. The shift hint favours shifting the
            // parenthesis, so a name followed by an opening parenthesis continues as a call.
            primaryExpression.Rule = primaryExpression.Rule | functionName + PreferShiftHere() 
                + openParen + paramAssignmentList + closeParen;

            // Arguments are positional because paramAssignment is just an expression; MakeStarRule
            // with comma allows f() as well as f(a, b).
            paramAssignmentList.Rule = MakeStarRule(paramAssignmentList, comma, paramAssignment);
            #endregion
           
            #region Statements
            var statements = new NonTerminal(Tokens.STATEMENTS);
            // A statement list holds at least one statement. Because Empty plus semicolon counts
            // as a statement, a lone semicolon is the shortest valid body.
            statements.Rule = MakePlusRule(statements, statement);
            statementList.Rule = statements;
            statement.Rule = Empty + semicolon;
            // Every kind of statement, including IF, CASE and the loops, needs a trailing
            // semicolon, so END_IF must be followed by a semicolon inside a list.
            statement.Rule = statement.Rule | assignmentStatement + semicolon;
            statement.Rule = statement.Rule | subprogramControlStatement + semicolon;
            statement.Rule = statement.Rule | selectionStatement + semicolon;
            statement.Rule = statement.Rule | iterationStatement + semicolon;
            assignmentStatement.Rule = variable + assignment + expression;
            
            // Subprogram control is either a function block call or RETURN, which is a single term
            // named RETURNSTATEMENT with no child nodes.
            subprogramControlStatement.Rule = functionBlockInvocation | ToTerm(Tokens.RETURN, Tokens.RETURNSTATEMENT);

            // A function block call has the same shape as a function call in an expression but
            // stands as a statement. The shift hints here and in openParen favour reading an
            // identifier followed by an opening parenthesis as this call.
            functionBlockInvocation.Rule = identifier + PreferShiftHere() + openParen + 
                paramAssignmentList + closeParen;
            paramAssignment.Rule = expression;

            var elsifList = new NonTerminal(Tokens.ELSIFLIST);
            var elsifClause = new NonTerminal(Tokens.ELSIFCLAUSE);
            var elseStatement = new NonTerminal(Tokens.ELSECLAUSE);
            selectionStatement.Rule = ifStatement | caseStatement;
            // IF takes zero or more ELSIF clauses and an optional ELSE; the Empty alternative of
            // elseStatement lets the ELSE part vanish, and CASE reuses the same rule for its own
            // ELSE.
            ifStatement.Rule = Tokens.IF + expression + Tokens.THEN + statementList + elsifList + elseStatement + Tokens.END_IF;
            elsifList.Rule = MakeStarRule(elsifList, elsifClause);
            elsifClause.Rule = Tokens.ELSIF + expression + Tokens.THEN + statementList;
            elseStatement.Rule = Empty;
            elseStatement.Rule = elseStatement.Rule | Tokens.ELSE + statementList;

            var caseElementList = new NonTerminal(Tokens.CASEELEMENTLIST);
            caseStatement.Rule = Tokens.CASE + expression + Tokens.OF + caseElementList
                + elseStatement + Tokens.END_CASE;
            caseElementList.Rule = MakePlusRule(caseElementList, caseClause);
            // A case clause is one or more comma-separated labels, a colon and a statement list;
            // labels are signed integers, enumerated values or subranges. The ReduceHere hint
            // after the statement list favours closing the clause at that point.
            caseClause.Rule = PreferShiftHere() + caseList + colon + statementList + ReduceHere();
            caseList.Rule = MakePlusRule(caseList, comma, caseListElement);
            caseListElement.Rule = signedInteger;
            caseListElement.Rule = caseListElement.Rule | enumeratedValue;
            caseListElement.Rule = caseListElement.Rule | subrange;

            iterationStatement.Rule = forStatement | whileStatement | repeatStatement | exitStatement;
            // FOR assigns a start value to a control variable that is a plain identifier. It then
            // takes an end expression after TO and an optional step expression after BY.
            forStatement.Rule = Tokens.FOR + controlVariable + assignment + forList
                + Tokens.DO + statementList + Tokens.END_FOR;
            controlVariable.Rule = identifier;
            forList.Rule = expression + Tokens.TO + expression;
            forList.Rule = forList.Rule | expression + Tokens.TO + expression + Tokens.BY + expression;
            // WHILE puts its condition before the body and REPEAT puts it after UNTIL; both bodies
            // need at least one statement.
            whileStatement.Rule = Tokens.WHILE + expression + Tokens.DO + statementList + Tokens.END_WHILE;
            repeatStatement.Rule = Tokens.REPEAT + statementList + Tokens.UNTIL + expression 
                + Tokens.END_REPEAT;
            // EXIT is a bare keyword; as an iteration statement it still needs the trailing
            // semicolon.
            exitStatement.Rule = Tokens.EXIT;
            #endregion
            

            #region Library
            // A library is zero or more type declarations, functions, function blocks, programs
            // and global sections in any order. MakeStarRule makes an empty input a valid library,
            // and the transient libraryElement keeps each element directly under LibraryNode.
            library = new NonTerminal(Tokens.PROGRAM_LIBARY, typeof(LibraryNode));
            var libraryElement = new NonTerminal(Tokens.LIBRARY_ELEMENT);
            libraryElement.Flags = TermFlags.IsTransient | TermFlags.NoAstNode;
            libraryElement.Rule = dataTypeDeclaration | functionDeclaration | functionBlockDeclaration
                | programDeclaration | globalVarDeclarations;
            library.Rule = MakeStarRule(library, libraryElement);
            #endregion

            // SetRoot runs last because the root fields are assigned only while the rules above
            // are built; its boolean result is not used here.
            this.SetRoot(sRoot);
        }
        /// <summary>
        /// Maps a root name to one of the five stored nonterminals. When the name matches none of
        /// them, Root keeps its previous value, which is null on the first call from init. The
        /// result reports whether any root is set, so a failed match after an earlier successful
        /// one still returns true.
        /// </summary>
        public bool SetRoot(string sRoot)
        {
            // These comparisons are ordinal string equality, so the name must match the Tokens
            // constant exactly, including case. VARIABLEDECLARATIONLIST selects the list of global
            // variable sections.
            if (sRoot == Tokens.FUNCTIONDECLARATIONS)
                Root = functionDeclaration;
            else if (sRoot == Tokens.FUNCTIONBLOCKDECLARATION)
                Root = functionBlockDeclaration;
            else if (sRoot == Tokens.PROGRAM_LIBARY)
                Root = library;
            else if (sRoot == Tokens.VARIABLEDECLARATIONLIST)
                Root = globalVarDeclarationsList;
            else if (sRoot == Tokens.DATATYPEDECLARATION)
                Root = dataTypeDeclaration;
            return Root != null;
        }

        /// <summary>
        /// Constructs the AST tree.
        /// </summary>
        /// <param name="language">The language associated with this ast tree.</param>
        /// <param name="parseTree">The parse tree.</param>
        public override void BuildAst(LanguageData language, ParseTree parseTree)
        {
            // Returns without building when CreateAst has been cleared from LanguageFlags, which
            // leaves the parse tree without AST nodes.
            if (!this.LanguageFlags.IsSet(LanguageFlags.CreateAst))
                return;
            // Nonterminals created without a node type fall back to DefaultNodeType; AstBuilder
            // then walks the parse tree and attaches the nodes it creates to it.
            AstContext context = new AstContext(language);
            context.DefaultNodeType = typeof(Irony.Interpreter.Ast.AstNode);
            AstBuilder builder = new AstBuilder(context);
            builder.BuildAst(parseTree);
        }
        /// <summary>
        /// Depth-first search below tN for the first node whose term name equals Text. tN itself is
        /// not tested, and null is returned when nothing matches.
        /// </summary>
        private Irony.Interpreter.Ast.AstNode FindNode(Irony.Interpreter.Ast.AstNode tN, string Text)
        {
            Irony.Interpreter.Ast.AstNode result = null;
            // A child is tested before its own subtree, and earlier children are searched
            // completely before later ones. With children A and B, where A has a matching child C
            // and B also matches, the result is C, because the search descends into A before it
            // looks at B.
            foreach(var node in tN.ChildNodes)
            {
                if (node.Term.Name == Text)
                {
                    return result = node;
                }
                result = FindNode(node, Text);
                if (result != null)
                    break;
            }
            return result;
        }
        /// <summary>
        /// Initialisiert das letzte ist sehr wichtig.
        /// Damit kann man zu comile time und runtime die Unterschiedlichen inpute 
        /// behandeln
        /// </summary>
        public void InitConstantFdTerminal()
        {
            // Does nothing when the generator instance or its symbol table is absent, which leaves
            // the build-time constant terminal as it was.
            if (Generator.Generator.generator != null && Generator.Generator.generator.symbolTable !=
                null)
            {
                // A symbol whose name starts with BASECONSTANT and has no node is added with its
                // name as both lexeme and value, so the parser reads that name as a constant whose
                // value is the name text.
                foreach (SymbolTable.Symbol symbol in Generator.Generator.generator.symbolTable.SymbolHashTable)
                {
                    // Symbols that have a syntax tree node are excluded, so only prefix-named symbols with
                    // no declaration become constants.
                    if (symbol.Name.StartsWith(Tokens.BASECONSTANT) && symbol.node == null)

                    { constantFunctionsDefinedAtBuildTime.Add(symbol.Name, symbol.Name); }
                }
            }
        }
    }
}
