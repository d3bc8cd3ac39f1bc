using System.Runtime.InteropServices;

/// <summary>
/// Native message recipient data.
/// </summary>
[StructLayout( LayoutKind.Sequential, Size = 16 )]
internal struct MRecipient
{
}
