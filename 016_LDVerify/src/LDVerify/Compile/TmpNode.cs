/*
 * Temporary node that wraps one child node and reports its own stored text in place of the
 * inherited Text.
 */
namespace LDVerify.Compile
{
    public sealed class TmpNode : Node
    {
        private int tmpNum;
        private Node childNode;
        private string text;

        public override string Text
        {
            get
            {
                return this.text;
            }
        }

        public Node ChildNode
        {
            get
            {
                return this.childNode;
            }
        }
    }
}
