/*
 * Node carrying a native CLDObj pointer, which can be read but not set through pObj.
 */
using Telvotec.LDDLL;

namespace LDVerify.Compile
{
    public sealed unsafe class LDObjNode : Node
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
