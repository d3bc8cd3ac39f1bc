/*
 * Four-byte native C++ value type handled from managed code only through pointers; its
 * copy-assignment and destruction pass both pointers unchanged to static routines on Module1.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

namespace ATL
{
	[StructLayout(LayoutKind.Sequential, Size=4)]
	[MiscellaneousBits(0x40)]
	[DebugInfoInPDB]
	[NativeCppClass]
	internal struct NativeCellHandle {
		[System.Runtime.CompilerServices.SpecialName]
		public unsafe static void CopyAssign(NativeCellHandle* self, NativeCellHandle* other) {
			Module1.lr(self, other);
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public unsafe static void Destroy(NativeCellHandle* self) {
			Module1.ls(self);
		}
	}
}
