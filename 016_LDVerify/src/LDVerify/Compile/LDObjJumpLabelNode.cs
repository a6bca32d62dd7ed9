/*
 * Node that exposes a native CLDObj pointer through the read-only pObj property.
 */
using Telvotec.LDDLL;

namespace LDVerify.Compile
{
    public sealed unsafe class LDObjJumpLabelNode : Node
    {
        private CLDObj* _pObj;

        public CLDObj* pObj
        {
            get
            {
                return this._pObj;
            }
        }
    }
}
