using System.Security.Cryptography;
using System.Text;

namespace Seagull.BtSystem.Support
{
	/// <summary>
	/// A SHA-1 hash used as a lookup key: two keys are equal when their bytes are.
	/// </summary>
	public class SHA1Key
	{
		private readonly byte[] m_key;

		public SHA1Key(byte[] key)
		{
			m_key = key ?? new byte[0];
		}

		/// <summary>
		/// The hash of the text's UTF-16 bytes (as SQL Server hashes an nvarchar); null hashes as
		/// empty text.
		/// </summary>
		public static byte[] GenerateKey(string text)
		{
			return GenerateKey(Encoding.Unicode.GetBytes(text ?? string.Empty));
		}

		public static byte[] GenerateKey(byte[] data)
		{
			using (SHA1 sha = SHA1.Create())
				return sha.ComputeHash(data ?? new byte[0]);
		}

		public static bool KeysEqual(byte[] a, byte[] b)
		{
			if (a == null || b == null)
				return a == b;
			if (a.Length != b.Length)
				return false;
			for (int i = 0; i < a.Length; i++)
				if (a[i] != b[i])
					return false;
			return true;
		}

		public override bool Equals(object obj)
		{
			SHA1Key other = obj as SHA1Key;
			return other != null && KeysEqual(m_key, other.m_key);
		}

		public override int GetHashCode()
		{
			int hash = 17;
			foreach (byte b in m_key)
				hash = hash * 31 + b;
			return hash;
		}
	}
}
