namespace ST_1131.Errors
{
    /// <summary>
    /// Format texts of the checker's messages about variables, structures and arrays; each text
    /// is the one its name spells.
    /// </summary>
    internal static class Message
    {
        internal const string Member_not_founpd_int_list_structure_1 = "Member {1} not found in structure {0}";
        internal const string Variable__0__is_not_in_appopriate_scope = "Variable {0} is not in appropriate scope";
        internal const string Type_mismatch_variable__0__must_be_an_array_for_this_sub_element_construct = "Type mismatch: variable {0} must be an array for this sub element construct";
        internal const string Type_mismatch_variable_0_may_not_be_an_array_for_this_sub_element_construct_ = "Type mismatch: variable {0} may not be an array for this sub element construct";
    }
}
