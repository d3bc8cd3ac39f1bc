using System.Runtime.InteropServices;

namespace ATL
{
  /// <summary>
  /// Native string holder that is passed by pointer.
  /// </summary>
  [StructLayout( LayoutKind.Sequential, Size = 4 )]
  public struct NativeString
  {
  }
}
