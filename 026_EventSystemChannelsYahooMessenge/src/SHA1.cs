/*
 * Computes a SHA-1 digest incrementally. Append packs each input byte big-endian into the 16-word
 * buffer W, counts message bits in sizeHi:sizeLo, and runs hash_block on every full 64-byte block.
 * hash_block expands W to 80 words and folds 80 rounds into the chaining state H. Digest pads the
 * message with 0x80, zeros and the 64-bit bit count, then reads H out big-endian, shifting H away
 * as it goes, so it ends the hash.
 */
namespace EventSystem.Channels.YahooMessenger
{
    class SHA1
    {
        private uint[] H = new uint[5];
        private uint[] W = new uint[80];
        /// <summary>
        /// Bytes packed into W for the current block, 0 to 63; Append resets it to 0 after each
        /// full block.
        /// </summary>
        private int LenW;
        /// <summary>
        /// Upper 32 bits of the message length in bits; sizeLo holds the lower 32.
        /// </summary>
        private uint sizeHi;
        private uint sizeLo;
        public SHA1()
        {
            this.LenW = 0;
            this.sizeHi = 0;
            this.sizeLo = 0;
            // HA1 Constants
            this.H[0] = 0x67452301;
            this.H[1] = 0xEFCDAB89;
            this.H[2] = 0x98BADCFE;
            this.H[3] = 0x10325476;
            this.H[4] = 0xC3D2E1F0;
        }

        /// <summary>
        /// Overwrites the low 32 bits of the bit count that Digest encodes, leaving sizeHi and
        /// buffered data alone.
        /// </summary>
        public uint SizeLo
        {
            set { sizeLo = value; }
        }

        public void Append(byte[] data)
        {
            for (int x = 0, size = data.Length; x < size; x++)
            {
                // A reused word needs no clearing: four shifts by 8 push its old bytes out of the
                // 32-bit uint before the block fills.
                this.W[this.LenW / 4] <<= 8;
                this.W[this.LenW / 4] |= (uint)data[x];
                if ((++this.LenW % 64) == 0)
                {
                    this.hash_block();
                    this.LenW = 0;
                }
                sizeLo += 8;
                // A wrap past 2^32 leaves sizeLo below 8, which marks the carry into sizeHi.
                if (sizeLo < 8)
                    sizeHi++;
            } // for
        } // Append()

        public byte[] Digest()
        {
            byte[] dstHash = new byte[20];
            byte[] pad0x80 = new byte[] { 0x80 };
            byte[] pad0x00 = new byte[] { 0x00 };
            byte[] bits = new byte[8];
            // The length is captured before padding because Append also counts padding bytes;
            // after 3 appended bytes sizeLo is 24 and bits ends in 0x18.
            bits[0] = (byte)((this.sizeHi >> 24) & 0xFF);
            bits[1] = (byte)((this.sizeHi >> 16) & 0xFF);
            bits[2] = (byte)((this.sizeHi >> 8) & 0xFF);
            bits[3] = (byte)((this.sizeHi >> 0) & 0xFF);
            bits[4] = (byte)((this.sizeLo >> 24) & 0xFF);
            bits[5] = (byte)((this.sizeLo >> 16) & 0xFF);
            bits[6] = (byte)((this.sizeLo >> 8) & 0xFF);
            bits[7] = (byte)((this.sizeLo >> 0) & 0xFF);
            this.Append(pad0x80);
            // If 0x80 leaves LenW past 56, the zeros run through hash_block at 64 and continue in
            // a fresh block: 60 bytes plus 0x80 gives 61, three zeros finish that block, then 56
            // more follow. The 8 length bytes then reach 64 and hash the last block.
            while (this.LenW != 56)
                this.Append(pad0x00);
            this.Append(bits);
            for (int x = 0; x < 20; x++)
            {
                // Takes the top byte of each H word four times, shifting it up each time, so the
                // output is big-endian.
                dstHash[x] = (byte)(this.H[x / 4] >> 24);
                this.H[x / 4] <<= 8;
            } // for
            return dstHash;
        } // Digest()
        private uint SHA1_ROTL(uint X, int n)
        {
            return (((X) << (n)) | ((X) >> (32 - (n))) & 0xFFFFFFFF);
        }
        private void hash_block()
        {
            int t;
            uint temp, A, B, C, D, E;
            // Additions here wrap modulo 2^32 rather than throwing in a checked build.
            unchecked
            {
                uint K1 = 0x5A827999;
                uint K2 = 0x6ED9EBA1;
                uint K3 = 0x8F1BBCDC;
                uint K4 = 0xCA62C1D6;
                // Extends the 16 message words to the 80-word schedule.
                for (t = 16; t < 80; t++)
                {
                    this.W[t] = this.SHA1_ROTL(this.W[t - 3] ^ this.W[t - 8] ^ this.W[t - 14] ^ this.W[t - 16], 1);
                }
                A = this.H[0];
                B = this.H[1];
                C = this.H[2];
                D = this.H[3];
                E = this.H[4];
                for (t = 0; t < 20; t++)
                {
                    // ((C ^ D) & B) ^ D picks the bit of C where B is 1 and of D where B is 0.
                    temp = this.SHA1_ROTL(A, 5) + (((C ^ D) & B) ^ D) + E + this.W[t] + K1 & 0xFFFFFFFF;
                    E = D;
                    D = C;
                    C = this.SHA1_ROTL(B, 30);
                    B = A;
                    A = temp;
                }
                for (t = 20; t < 40; t++)
                {
                    temp = this.SHA1_ROTL(A, 5) + (B ^ C ^ D) + E + this.W[t] + K2 & 0xFFFFFFFF;
                    E = D;
                    D = C;
                    C = this.SHA1_ROTL(B, 30);
                    B = A;
                    A = temp;
                }
                for (t = 40; t < 60; t++)
                {
                    // Majority function: each bit takes the value held by at least two of B, C and
                    // D.
                    temp = this.SHA1_ROTL(A, 5) + ((B & C) | (D & (B | C))) + E + this.W[t] + K3 & 0xFFFFFFFF;
                    E = D;
                    D = C;
                    C = this.SHA1_ROTL(B, 30);
                    B = A;
                    A = temp;
                }
                for (t = 60; t < 80; t++)
                {
                    temp = this.SHA1_ROTL(A, 5) + (B ^ C ^ D) + E + this.W[t] + K4 & 0xFFFFFFFF;
                    E = D;
                    D = C;
                    C = this.SHA1_ROTL(B, 30);
                    B = A;
                    A = temp;
                }
                // Adds the round result into H, which carries into the next block.
                this.H[0] += A;
                this.H[1] += B;
                this.H[2] += C;
                this.H[3] += D;
                this.H[4] += E;
            }
        } // hash_block()
    }
}
