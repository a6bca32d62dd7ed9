using System.Xml.Serialization;

namespace OptiCAN
{
    /// <summary>
    /// The device database (OptiCANDevices.xml beside the program), read and written with
    /// XmlSerializer.
    /// </summary>
    [XmlRoot("OptiCANDevices")]
    public class OptiCANDevices
    {
        [XmlElement("Device")]
        public OptiCANDevice[] Devices = new OptiCANDevice[0];
    }

    /// <summary>One node type: the ID a node reports, its name, registers and error codes.</summary>
    public class OptiCANDevice
    {
        [XmlAttribute]
        public uint ID;
        [XmlAttribute]
        public string Name;
        [XmlArrayItem("Register")]
        public OptiCANRegister[] Registers = new OptiCANRegister[0];
        [XmlArrayItem("ErrorCode")]
        public OptiCANErrorCode[] ErrorCodes = new OptiCANErrorCode[0];
    }

    public class OptiCANRegister
    {
        [XmlAttribute]
        public byte Number;
        [XmlAttribute]
        public string Name;
        [XmlAttribute]
        public bool ReadOnly;
    }

    public class OptiCANErrorCode
    {
        [XmlAttribute]
        public ushort Code;
        [XmlAttribute]
        public string Description;
    }
}
