using System;
using Telvotec.Controls;

namespace Telvotec.Communications.Serial
{
    /// <summary>
    /// Win32 Serial Port Exception
    /// Class defined to contain application specific serial port exceptions.
    /// </summary>
    public class Win32SerialPortException : System.Exception
    {
        /// <summary>
        /// Carries only a message string; there is no inner exception or error code.
        /// </summary>
        public Win32SerialPortException(string str) : base(str) { }
    }
}
