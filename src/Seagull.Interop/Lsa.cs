using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace Seagull.Interop
{
	/// <summary>
	/// The local security policy (advapi32 LSA): grants user rights and privileges to an account
	/// and revokes them.
	/// </summary>
	public sealed class Lsa : IDisposable
	{
		private const int POLICY_CREATE_ACCOUNT = 0x10;
		private const int POLICY_LOOKUP_NAMES = 0x800;

		private IntPtr policy;

		public Lsa()
		{
			LSA_OBJECT_ATTRIBUTES attributes = new LSA_OBJECT_ATTRIBUTES();
			attributes.Length = Marshal.SizeOf(typeof(LSA_OBJECT_ATTRIBUTES));
			Check(LsaOpenPolicy(IntPtr.Zero, ref attributes, POLICY_CREATE_ACCOUNT | POLICY_LOOKUP_NAMES, out policy));
		}

		public void AddPrivileges(string account, string privilege)
		{
			LSA_UNICODE_STRING right = new LSA_UNICODE_STRING();
			right.Buffer = privilege;
			right.Length = (ushort)(privilege.Length * 2);
			right.MaximumLength = (ushort)(right.Length + 2);
			Check(LsaAddAccountRights(policy, Sid(account), new LSA_UNICODE_STRING[] { right }, 1));
		}

		/// <summary>
		/// Revokes every right of the account.
		/// </summary>
		public void RemovePrivileges(string account)
		{
			Check(LsaRemoveAccountRights(policy, Sid(account), true, null, 0));
		}

		public void Dispose()
		{
			if (policy != IntPtr.Zero)
			{
				LsaClose(policy);
				policy = IntPtr.Zero;
			}
		}

		private static byte[] Sid(string account)
		{
			SecurityIdentifier sid = (SecurityIdentifier)new NTAccount(account).Translate(typeof(SecurityIdentifier));
			byte[] bytes = new byte[sid.BinaryLength];
			sid.GetBinaryForm(bytes, 0);
			return bytes;
		}

		private static void Check(uint status)
		{
			if (status != 0)
				throw new Win32Exception(LsaNtStatusToWinError(status));
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct LSA_OBJECT_ATTRIBUTES
		{
			public int Length;
			public IntPtr RootDirectory;
			public IntPtr ObjectName;
			public int Attributes;
			public IntPtr SecurityDescriptor;
			public IntPtr SecurityQualityOfService;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct LSA_UNICODE_STRING
		{
			public ushort Length;
			public ushort MaximumLength;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string Buffer;
		}

		[DllImport("advapi32.dll")]
		private static extern uint LsaOpenPolicy(IntPtr systemName, ref LSA_OBJECT_ATTRIBUTES attributes, int access, out IntPtr policyHandle);

		[DllImport("advapi32.dll")]
		private static extern uint LsaAddAccountRights(IntPtr policyHandle, byte[] accountSid, LSA_UNICODE_STRING[] userRights, int countOfRights);

		[DllImport("advapi32.dll")]
		private static extern uint LsaRemoveAccountRights(IntPtr policyHandle, byte[] accountSid, [MarshalAs(UnmanagedType.U1)] bool allRights, LSA_UNICODE_STRING[] userRights, int countOfRights);

		[DllImport("advapi32.dll")]
		private static extern uint LsaClose(IntPtr policyHandle);

		[DllImport("advapi32.dll")]
		private static extern int LsaNtStatusToWinError(uint status);
	}
}
