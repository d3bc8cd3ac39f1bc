using System;

namespace Seagull.Security
{
    /// <summary>
    /// A key the security service hands out for encrypting label format files.
    /// </summary>
    [Serializable]
    public class EncryptionKey
    {
        public EncryptionKey(int algorithm, byte[] key)
        {
            Algorithm = algorithm;
            Key = key;
        }

        public int Algorithm { get; private set; }
        public byte[] Key { get; private set; }
    }
}
