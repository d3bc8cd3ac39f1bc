/*
 * Wraps a byte-array column as a DbField and renders its value as hexadecimal literal text, with
 * constructors that forward each combination of column name, value and flag to the base class.
 */
using System;
using System.Text;
using System.Data.SqlTypes;
using System.Data.SqlClient;

namespace Seagull.BtSystem.DataAccess
{
	public class DbBlob : DbField<byte[]>
    {
        /// <summary>
        /// Constructors.
        /// </summary>
        public DbBlob(string colName, byte[] val, int f) : base(colName, val, f) {}
        public DbBlob(string colName, byte[] val)        : base(colName, val)    {}
        public DbBlob(string colName, int f)             : base(colName, f)      {}
        public DbBlob(string colName)                    : base(colName)         {}
        public DbBlob(                byte[] val, int f) : base(        val, f)   {}
        public DbBlob(                byte[] val)        : base(        val)      {}
        public DbBlob(                           int  f) : base(             f)   {}

        public override string ToString()
        {
            return PrepareBlob(Val).ToString();
        }

        /// <summary>
        /// Builds "0x" plus two lowercase hex digits per byte, so {0x0A, 0xFF} gives "0x0aff"; a
        /// null or empty array gives "0x0".
        /// </summary>
        protected StringBuilder PrepareBlob(byte[] data)
        {
            if (data != null && data.Length > 0)
            {
                // The capacity is only a starting size; the builder grows once the
                // two-characters-per-byte text passes it.
                StringBuilder sb = new StringBuilder(data.Length + 2);
                sb.Append("0x");
                for(int j=0; j<data.Length; j++)
                {
                    sb.Append(String.Format("{0:x2}", data[j]));
                }
                return sb;
            }
            return new StringBuilder("0x0");
        }
	}
}
