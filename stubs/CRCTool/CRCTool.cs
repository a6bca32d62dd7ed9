// Stand-in for the CRCTool class of Communication.IO.Tools (not served as a package): only the
// members the toolkit calls; the CRC-32 (IEEE 802.3, reflected, init and final XOR 0xFFFFFFFF)
// is handed on to System.IO.Hashing.
using System;
using System.IO.Hashing;

namespace Communication.IO.Tools
{
    public class CRCTool
    {
        public enum CRCCode { CRC32 }

        private CRCCode code;

        public void Init(CRCCode code)
        {
            this.code = code;
        }

        public ulong crctablefast(byte[] p)
        {
            return Crc32.HashToUInt32(p);
        }
    }
}
