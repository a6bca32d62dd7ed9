// Stand-in for ParseTreeNode.FirstChild/LastChild of later Irony versions, which Irony 1.5.3 lacks.
namespace Irony.Parsing
{
    public static class ParseTreeNodeExtensions
    {
        extension(ParseTreeNode node)
        {
            public ParseTreeNode FirstChild
            {
                get { return node.ChildNodes.Count > 0 ? node.ChildNodes[0] : null; }
            }

            public ParseTreeNode LastChild
            {
                get { return node.ChildNodes.Count > 0 ? node.ChildNodes[node.ChildNodes.Count - 1] : null; }
            }
        }
    }
}
