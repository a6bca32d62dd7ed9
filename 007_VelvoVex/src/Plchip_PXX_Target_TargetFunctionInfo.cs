namespace VelvoVex
{
    /// <summary>
    /// Adds no behaviour; it only forwards the pointer to the base constructor.
    /// </summary>
    public unsafe class Plchip_PXX_Target_TargetFunctionInfo : Plchip_PXX_TargetFunctionInfo
    {
        public Plchip_PXX_Target_TargetFunctionInfo(CTargetFunctionInfo* pTargetFunctionInfo) : base(pTargetFunctionInfo)
        {
        }
    }
}
