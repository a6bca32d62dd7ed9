// Stand-in for AvalonEdit's highlighting: a definition read from an .xshd file (its name only),
// highlighted line sections, and the builder that turns a line with sections into coloured runs.
using System.Collections.Generic;
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml;

namespace ICSharpCode.AvalonEdit.Highlighting
{
    public interface IHighlightingDefinition
    {
        string Name { get; }
    }

    public interface IHighlighter
    {
        HighlightedLine HighlightLine(int lineNumber);
    }

    public class HighlightingColor
    {
        public Brush Foreground { get; set; }
    }

    public class HighlightedSection
    {
        public int Offset { get; set; }
        public int Length { get; set; }
        public HighlightingColor Color { get; set; }
    }

    public class HighlightedLine
    {
        public IList<HighlightedSection> Sections { get; } = new List<HighlightedSection>();
    }

    public class HighlightingManager
    {
        public static HighlightingManager Instance { get; } = new HighlightingManager();
    }

    /// <summary>Builds runs from a line of text; each highlighted range becomes its own run.</summary>
    public class HighlightedInlineBuilder
    {
        private readonly string text;
        private readonly HighlightingColor[] colors;

        public HighlightedInlineBuilder(string text)
        {
            this.text = text;
            colors = new HighlightingColor[text.Length];
        }

        public void SetHighlighting(int offset, int length, HighlightingColor color)
        {
            for (int i = offset; i < offset + length && i < colors.Length; i++) colors[i] = color;
        }

        public Run[] CreateRuns()
        {
            var runs = new List<Run>();
            for (int start = 0, i = 1; start < text.Length; i++)
            {
                if (i == text.Length || colors[i] != colors[start])
                {
                    var run = new Run(text.Substring(start, i - start));
                    if (colors[start]?.Foreground != null) run.Foreground = colors[start].Foreground;
                    runs.Add(run);
                    start = i;
                }
            }
            return runs.ToArray();
        }
    }
}

namespace ICSharpCode.AvalonEdit.Highlighting.Xshd
{
    public static class HighlightingLoader
    {
        private class Definition : IHighlightingDefinition
        {
            public string Name { get; set; }
        }

        /// <summary>Reads the root element of an .xshd file and keeps its name.</summary>
        public static IHighlightingDefinition Load(XmlReader reader, HighlightingManager manager)
        {
            reader.MoveToContent();
            return new Definition { Name = reader.GetAttribute("name") };
        }
    }
}
