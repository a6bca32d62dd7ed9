using System;
using System.IO;

namespace Telvotec.EZLadder
{
    internal partial class ActivateEZLadder
    {
        /// <summary>The licence file: EZLadder.lic beside the program.</summary>
        static string EZLadderGetLicenseFileName()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EZLadder.lic");
        }
    }
}
