/*
 * Counts how many times one string occurs inside another.
 */
using System;

internal static class SubstringCounter
{
    public static int CountOccurrences(string source, string occurring)
    {
        int result = 0;
        int index = 0;
        while ((index = source.IndexOf(occurring, index)) != -1)
        {
            // Skipping the whole match keeps counts non-overlapping: "aaaa" holds "aa" twice, not
            // three times.
            index += occurring.Length;
            result += 1;
        }

        return result;
    }
}
