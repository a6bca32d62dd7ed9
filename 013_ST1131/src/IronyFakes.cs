/*
 * Matches an integer written just before '(' and gives it as an int token value; also declares a
 * resource-strings holder that has only fields and a constructor.
 */
using System;
using Irony;
using Irony.Parsing;

internal sealed class NumberBeforeParenTerminal : Terminal
{
    public NumberBeforeParenTerminal()
      : base(ResourceStrings2.GetString(-340368138))
    {
        base.Priority = TerminalPriority.Normal + 10;
    }

    public override Token TryMatch(ParsingContext context, ISourceStream source)
    {
        CharList charList = new CharList();
        char previewChar = '\0';
        // Reads characters until ',', ']' or '('. Only a non-empty run that stops at '(' and
        // parses as an int after trimming spaces gives a token, and the '(' stays unread. Example:
        // " 12 (" yields 12, while "12," or the end of input yields nothing.
        while (!source.EOF())
        {
            previewChar = source.PreviewChar;
            if (previewChar == ',' || previewChar == ']') //Delimiters
                break;
            if (previewChar == '(')
                break;
            source.PreviewPosition++;
            charList.Add(previewChar);
        }
        if (charList.Count == 0 || previewChar != '(')
            return null;
        string s_id = new string(charList.ToArray());
        int result;
        if (int.TryParse(s_id.Trim(' '), out result))
            return source.CreateToken(this.OutputTerminal, result);
        return null;
    }
}

[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal sealed class ResourceStrings {

    private static global::System.Resources.ResourceManager resourceMan;

    private static global::System.Globalization.CultureInfo resourceCulture;

    internal ResourceStrings() {
    }
}
