namespace Telvotec.Communications.NxpLpc2xxxIsp
{
    /// <summary>
    /// Processor core families of the supported parts.
    /// </summary>
    internal enum ProcessorCore
    {
        /// <summary>
        /// Undetermined
        /// </summary>
        Undefined = 0,
        /// <summary>
        /// ARM7TDMI-S
        /// </summary>
        Arm7TMDI_S = 1,
        /// <summary>
        /// Cortex-M0
        /// </summary>
        CortexM0 = 2,
        /// <summary>
        /// Cortex-M3
        /// </summary>
        CortexM3 = 3,
        /// <summary>
        /// Cortex-M4
        /// </summary>
        CortexM4 = 4
    }
}
