/*
 * Numbered output connection of a function node, found by ldOutputNum.
 */
namespace LDVerify.Compile
{
    public sealed class LDOutputNode : Node
    {
        public int ldOutputNum;
    }
}
