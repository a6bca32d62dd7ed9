/*
 * An identifier terminal that yields IdentifierNode tokens at low priority and vets each token
 * after the base validation. A token is rejected if its text contains a fixed resource substring.
 * It is also rejected if the constructor flag is set and the global generator exists and reports
 * the text as a standard function. A rejected token gets a parser error and is dropped by clearing
 * CurrentToken.
 */
using System;
using Irony.Interpreter.Ast;
using Irony.Parsing;

internal sealed class IdentifierNameTerminal : IdentifierTerminal
{
    private ST_1131.ST_1131Grammar2 m_grammar;
    private bool m_rejectStandardFunctions;

    public IdentifierNameTerminal(ST_1131.ST_1131Grammar2 grammar, bool rejectStandardFunctions)
      : base(ResourceStrings2.GetString(-340363015))
    {
        m_grammar = grammar;
        m_rejectStandardFunctions = rejectStandardFunctions;
        base.AstConfig.NodeType = typeof(IdentifierNode);
        // Low priority lets other terminals that match the same text win over a plain identifier.
        Priority = TerminalPriority.Low;
    }

    protected override void OnValidateToken(ParsingContext context)
    {
        base.OnValidateToken(context);
        if (context.CurrentToken.Text.Contains(ResourceStrings2.GetString(-340383773)))
        {
            context.AddParserError(string.Format(ResourceStrings2.GetString(-340383768), (object)context.CurrentToken.Text), new object[0]);
            context.CurrentToken = null;
            // Returning here stops a rejected token from being reported a second time by the
            // standard-function check.
            return;
        }
        //A program may not use native standard function names as identifiers
        if (m_rejectStandardFunctions && ST_1131.Generator.Generator.generator != null
            && ST_1131.Generator.Generator.generator.IsStandardFunction(context.CurrentToken.Text))
        {
            context.AddParserError(string.Format(ResourceStrings2.GetString(-340383768), (object)context.CurrentToken.Text), new object[0]);
            context.CurrentToken = null;
        }
    }

    public override Token TryMatch(ParsingContext context, ISourceStream source)
    {
        return base.TryMatch(context, source);
    }

    protected override Token CreateToken(ParsingContext context, ISourceStream source, CompoundTerminalBase.CompoundTokenDetails details)
    {
        return base.CreateToken(context, source, details);
    }

} //IdentifierNameTerminal class
