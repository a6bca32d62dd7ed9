using System;
using Telvotec.Util;

namespace Telvotec.EZLadder.Framework.LDObjs
{
    /// <summary>
    /// The data type of a variable. The values are flags: the masks that pick variables (J1939
    /// blocks use 78 for data and 4 for status) combine them.
    /// </summary>
    [Flags]
    public enum enumVariableAttributes : int
    {
        [StringValue("Undefined")]
        Undefined = 0,
        [StringValue("Boolean")]
        Boolean = 0x02,
        [StringValue("Integer")]
        Integer = 0x04,
        [StringValue("Timer")]
        Timer = 0x08,
        [StringValue("Real")]
        Real = 0x40,
        [StringValue("Read Only")]
        ReadOnly = 0x100,
        [StringValue("Local")]
        LOCAL_VAR_ATTRIB = 0x200,
        [StringValue("Allocate")]
        Allocate = 0x400,
        [StringValue("Bidirectional")]
        BIDRECTIONAL = 0x800,
    }

    /// <summary>
    /// Where a variable lives: an input or output pin (analog ones carry Analog as well), an
    /// internal variable with a default value, or a default target variable.
    /// </summary>
    [Flags]
    public enum enumVariableTypes : int
    {
        [StringValue("None")]
        None = 0,
        [StringValue("Input")]
        Input = 0x01,
        [StringValue("Output")]
        Output = 0x02,
        [StringValue("Analog")]
        Analog = 0x04,
        [StringValue("Internal")]
        Internal = 0x08,
        [StringValue("Default")]
        Default = 0x10,
    }

    /// <summary>
    /// A ladder object as the watch list sees it: an ST function block instance names its
    /// function block.
    /// </summary>
    public interface ILDObj
    {
        string ObjInfoFunctionName { get; }
    }
}
