internal sealed partial class DependencyChecker
{
    /// <summary>
    /// What a checker message reports; its number is the diagnostic's code.
    /// </summary>
    internal enum MessageKind
    {
        /// <summary>
        /// Only this first member has an explicit value, so the codes run 1 to 18 in declaration
        /// order; inserting, removing or reordering a member shifts the code of every member after
        /// it.
        /// </summary>
        SymbolNotFound = 1,
        UndeclaredVariable,
        UNKNOWN_VARIABLE,
        UNKNOWN_GLOBAL_EXTERN_VARIABLE,
        NotDeclared,
        TYPE_MISMATCH,
        ASSIGNMENT_1,
        IS_A_CONSTANT,
        MUST_ASSIGN_CONSTANT,
        WrongSymbolType,
        InvalidEnumValue,
        ENUMERATED_VALUE_UNDEFINED_VALUE,
        NotAnArray,
        MissingArrayIndex,
        INVALID_FUNCTION_BLOCK_KEYWORD,
        OPERATOR_EXPECTED,
        UndefinedStatementInFunction,
        /// <summary>
        /// As the eighteenth member this one has code 18.
        /// </summary>
        CODE_GEN_ARRAY_SIZE_TOO_SMALL,
    }
}
