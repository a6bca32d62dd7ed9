// Stand-in for AvalonEdit's document model: lines of a text with their offsets, and offset to
// line/column (1-based) conversion.
using System;
using System.Collections.Generic;

namespace ICSharpCode.AvalonEdit.Document
{
    public struct TextLocation
    {
        public TextLocation(int line, int column) { Line = line; Column = column; }
        public int Line { get; }
        public int Column { get; }
    }

    public class DocumentLine
    {
        internal DocumentLine(int number, int offset, int length) { LineNumber = number; Offset = offset; Length = length; }
        public int LineNumber { get; }
        public int Offset { get; }
        public int Length { get; }
    }

    public class TextDocument
    {
        private readonly string text;
        private readonly List<DocumentLine> lines = new List<DocumentLine>();

        public TextDocument(string text)
        {
            this.text = text ?? "";
            int start = 0;
            for (int i = 0; i <= this.text.Length; i++)
            {
                // Only '\n' ends a line here, and a '\r' just before it is dropped from the
                // length; AvalonEdit also ends a line at a lone '\r'.
                if (i == this.text.Length || this.text[i] == '\n')
                {
                    int end = (i > start && this.text[i - 1] == '\r') ? i - 1 : i;
                    lines.Add(new DocumentLine(lines.Count + 1, start, end - start));
                    start = i + 1;
                }
            }
        }

        public IList<DocumentLine> Lines { get { return lines; } }

        public string GetText(DocumentLine line) { return text.Substring(line.Offset, line.Length); }

        public TextLocation GetLocation(int offset)
        {
            // Out-of-range offsets are clamped to the text's ends here; AvalonEdit throws
            // ArgumentOutOfRangeException instead.
            offset = Math.Max(0, Math.Min(offset, text.Length));
            DocumentLine line = lines[0];
            foreach (var l in lines)
            {
                if (l.Offset > offset) break;
                line = l;
            }
            return new TextLocation(line.LineNumber, offset - line.Offset + 1);
        }

        internal int GetOffset(int line, int column)
        {
            var l = lines[Math.Max(1, Math.Min(line, lines.Count)) - 1];
            return l.Offset + Math.Max(0, Math.Min(column - 1, l.Length));
        }
    }
}
