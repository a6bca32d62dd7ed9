// Stand-in for the Blowfish_NET library's Blowfish class (not served as a package): only the
// members the toolkit calls, handing the cipher work on to BouncyCastle.Cryptography's
// BlowfishEngine in ECB mode (8-byte blocks, big-endian words, as the Blowfish standard has it).
using System;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;

namespace Blowfish_NET
{
    public class Blowfish
    {
        private BlowfishEngine engine;

        public Blowfish(byte[] key)
        {
            engine = new BlowfishEngine();
            engine.Init(false, new KeyParameter(key));
        }

        /// <summary>Decrypts count bytes of whole 8-byte blocks; a last partial block is copied as it is.</summary>
        public int Decrypt(byte[] dataIn, byte[] dataOut, int posIn, int posOut, int count)
        {
            if (engine == null)
                throw new ObjectDisposedException("Blowfish");
            int blocks = count / 8 * 8;
            for (int i = 0; i < blocks; i += 8)
                engine.ProcessBlock(dataIn, posIn + i, dataOut, posOut + i);
            Buffer.BlockCopy(dataIn, posIn + blocks, dataOut, posOut + blocks, count - blocks);
            return count;
        }

        /// <summary>Drops the key schedule.</summary>
        public void Burn()
        {
            engine = null;
        }
    }
}
