/*
 * Enumerates one Modbus property, labelled with a readable text string.
 */
namespace GalmeFen
{
    public enum ModbusLdObjProperty
    {
        /// <summary>
        /// Numbered from 1, so the default value 0 matches no member.
        /// </summary>
        [Telvotec.Util.StringValue("Slave ID")]
        SlaveId = 1
    }
}
