/*
 * Sixteen-byte native C++ value type with no managed fields; its copy-assignment and destruction
 * pass both pointers unchanged to static routines on Module1.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size=16)]
[MiscellaneousBits(0x40)]
[DebugInfoInPDB]
[NativeCppClass]
internal struct MRecipient {
	[System.Runtime.CompilerServices.SpecialName]
	public unsafe static void CopyAssign(MRecipient* self, MRecipient* other) {
		Module1.lq(self, other);
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	public unsafe static void Destroy(MRecipient* self) {
		Module1.lp(self);
	}
}
