/*
 * Holds compiler diagnostics: each CompileDiagnostic records a source name, numeric code, location
 * and text. DiagnosticList gathers them in the order they were added and renders them as text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Irony.Parsing;

internal sealed class CompileDiagnostic
{
    public readonly string Source;
    public readonly int ErrorCode;
    public readonly SourceLocation Location;
    public readonly string Text;

    public CompileDiagnostic(string identifier, int errorNumber, SourceLocation location, string message)
    {
        Source = identifier;
        ErrorCode = errorNumber;
        Location = location;
        Text = message;
    }
}

internal sealed class DiagnosticList : List<CompileDiagnostic>
{
    public DiagnosticList()
        : base()
    {
    }

    /// <summary>
    /// Writes one line per diagnostic as "source (#:code) ON AST: text AT location", and returns an
    /// empty string for an empty list.
    /// </summary>
    public override string ToString()
    {
        StringBuilder builder = new StringBuilder();
        foreach (CompileDiagnostic gripe in this)
        {
            builder.AppendLine(String.Format("{0} (#:{2}) ON AST: {3} AT {1}", gripe.Source, gripe.Location.ToUiString(), gripe.ErrorCode, gripe.Text));
        }

        return builder.ToString();
    }
}
