namespace EventSystem.Channels.YahooMessenger
{
    class YahooCryption
    {
        /// <summary>
        /// The token is the MD5 of the crumb followed by the challenge, encoded as 24 characters.
        /// </summary>
        public static string processAuth16(string crumb, string challenge)
        {
            string str = crumb + challenge;
            byte[] data = md5.ComputeHash(Utilities.stringToByteArray(str));
            return toYahooBase64(data);
        }
        private static string toYahooBase64(byte[] start)
        {

            // Standard Base64 order, except that '.' and '_' take the last two values and '-' pads
            // instead of '='.
            char[] _Yahoo64Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789._".ToCharArray();
            // local vars
            int len;          //bytes in start StrPtr
            len = start.Length;

            char[] end;     //base64 code in target StrBuf
            // 24 characters fit 16 to 18 input bytes. MD5's 16 bytes give five full triplets (20
            // chars) plus one leftover byte (2 chars and "--").
            end = new char[24];
            //base64's are caculated in triplets of bytes, so there's a little
            //bit fiddling we have to do for each group of three.

            int i = 0, j = 0;
            while (len >= 3)
            {
                end[i++] = (_Yahoo64Alphabet[start[j] >> 2]);
                end[i++] = (_Yahoo64Alphabet[
                    ((start[j] << 4) & 0x30) | (start[j + 1] >> 4)]);
                end[i++] = (_Yahoo64Alphabet[
                    ((start[j + 1] << 2) & 0x3C) | (start[j + 2] >> 6)]);
                end[i++] = (_Yahoo64Alphabet[start[j + 2] & 0x3F]);

                j += 3;
                len -= 3;
            } // while
            //handle those last one or two bytes.
            char c;
            // One leftover byte yields two characters and two '-' pads. Two leftover bytes yield
            // three characters and one pad.
            if (len > 0)
            {
                end[i++] = (_Yahoo64Alphabet[start[j] >> 2]);
                c = (char)((start[j] << 4) & 0x30);
                if (len > 1)
                    c |= (char)(start[j + 1] >> 4);
                end[i++] = (_Yahoo64Alphabet[(int)c]);
                end[i++] = ((len < 2) ? '-' : (_Yahoo64Alphabet[(start[j + 1] << 2) & 0x3c]));
                end[i++] = '-';
            } // if (len > 0)
            string retStr = new string(end);
            return retStr;
        }
        static System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
    }
}
