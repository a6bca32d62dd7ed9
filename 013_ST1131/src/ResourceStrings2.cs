// Stand-in for ResourceStrings2, the table of hidden strings that ST_1131Grammar2, GeneratorC and
// GeneratorCs read by number. The table is not in the tree and is not rebuilt: every lookup
// returns no text.
internal static class ResourceStrings2
{
    internal static string GetString(int id)
    {
        return string.Empty;
    }
}
