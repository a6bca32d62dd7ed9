using System;

internal static class SubstringCounter
{
    public static int CountOccurrences(string source, string occurring)
    {
        int result = 0;
        int temp = 0;
        while ((temp = source.IndexOf(occurring, temp)) != -1)
        {
            temp += occurring.Length;
            result += 1;
        }

        return result;
    }
}
