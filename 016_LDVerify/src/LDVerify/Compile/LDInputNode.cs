/*
 * Numbered input connection of a function node, looked up by ldInputNum.
 */
namespace LDVerify.Compile
{
    public sealed class LDInputNode : Node
    {
        public int ldInputNum;
    }
}
