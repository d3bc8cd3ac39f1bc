namespace EventSystem.Channels.YahooMessenger
{
    static class Utilities
    {
        /// <summary>
        /// One byte per character (its low byte), as the protocol's strings are sent.
        /// </summary>
        public static byte[] stringToByteArray(string str)
        {
            byte[] bytes = new byte[str.Length];
            for (int i = 0; i < str.Length; i++)
            {
                bytes[i] = (byte)str[i];
            }
            return bytes;
        }
    }
}
