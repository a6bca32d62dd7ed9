/*
 * Tree node that stands for a shared `VerticalLink` and takes that link's branch node as its only
 * child.
 */
namespace Telvotec.EZLadder.LDVerify.Compile
{
    public sealed class VerticalLinkNode : Node
    {
        VerticalLink verticalLink;

        public VerticalLink VerticalLink { get { return verticalLink; } }

        public VerticalLinkNode(VerticalLink verLink) : base("VerticalLinkNode")
        {
            verticalLink = verLink;

            // hook up branch notes to new vertical link.
            AddChildNode(verticalLink.Node);
        }
    }
}
