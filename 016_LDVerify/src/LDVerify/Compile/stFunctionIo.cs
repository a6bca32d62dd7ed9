namespace LDVerify.Compile
{
    /// <summary>
    /// One input or output of a ladder function as the code writers see it. varType flags: 0x1
    /// plain name, 0x2 usable here, 0x4 pass its address, 0x8 (indexed) struct member.
    /// </summary>
    public class stFunctionIo
    {
        public int varType;
    }
}
