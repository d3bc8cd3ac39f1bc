/*
 * Holds the fields of a 20-byte YMSG packet header and converts them to and from big-endian bytes.
 * writeToByte lays out the signature, the value 16, packet length, service, status and session id.
 * readFromBytes reads the same layout back but skips the first eight bytes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Net;
using System.Diagnostics;

namespace EventSystem.Channels.YahooMessenger
{
    class YahooHeader
    {
        private const string YAHOO_STD_HEADER = "YMSG";
        private short pkt_len;
        private short service;
        private int status;
        private int session_id;
        public YahooHeader()
        {
        }
        public YahooHeader(short pkt_len, short service, int status, int session_id)
        {
            this.pkt_len = pkt_len;
            this.service = service;
            this.status = status;
            this.session_id = session_id;
        }
        public YahooHeader(byte[] header)
        {
            readFromBytes(header);
        }
        public short Pkt_len
        {
            get { return pkt_len; }
            set { pkt_len = value; }
        }
        public short Service
        {
            get { return service; }
            set { service = value; }
        }
        public int Status
        {
            get { return status; }
            set { status = value; }
        }
        public int Session_id
        {
            get { return session_id; }
            set { session_id = value; }
        }

        public byte[] writeToByte()
        {
            // Layout: signature at 0, the value 16 as a short at 4, bytes 6-7 left zero by the new
            // array, pkt_len at 8, service at 10, status at 12, session_id at 16.
            byte[] data = new byte[20];
            byte[] temp = Utilities.stringToByteArray(YAHOO_STD_HEADER);
            temp.CopyTo(data, 0);
            // The cast to short makes HostToNetworkOrder and GetBytes produce two bytes, not four.
            temp = BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)16));
            temp.CopyTo(data, 4);
            temp = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(pkt_len));
            temp.CopyTo(data, 8);
            temp = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(service));
            temp.CopyTo(data, 10);
            temp = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(status));
            temp.CopyTo(data, 12);
            temp = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(session_id));
            temp.CopyTo(data, 16);
            return data;
        }
        public void readFromBytes(byte[] header)
        {
            try
            {
                MemoryStream inStream = new MemoryStream(header);
                BinaryReader r = new BinaryReader(inStream);
                // Skips the four signature characters and the next four bytes without checking
                // their values.
                r.ReadChars(4);
                r.ReadBytes(4);
                pkt_len = IPAddress.NetworkToHostOrder(r.ReadInt16());
                service = IPAddress.NetworkToHostOrder(r.ReadInt16());
                status = IPAddress.NetworkToHostOrder(r.ReadInt32());
                session_id = IPAddress.NetworkToHostOrder(r.ReadInt32());
            }
            catch (EndOfStreamException e)
            {
                // On input shorter than 20 bytes the error is only traced; fields read before the
                // end keep their new values and the rest keep their old ones.
                Trace.TraceError(e.Message);
            }
        }

    }
}
