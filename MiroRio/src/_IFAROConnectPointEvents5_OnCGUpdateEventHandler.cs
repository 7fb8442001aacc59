/*
 * Declares a handler type matching the event interface's OnCGUpdate, with each argument received
 * as a VARIANT.
 */
using System.Runtime.InteropServices;

namespace MiroRio
{
  [ComVisible(false)]
  public delegate void _IFAROConnectPointEvents5_OnCGUpdateEventHandler([In] [MarshalAs(UnmanagedType.Struct)] object varStatus, [In] [MarshalAs(UnmanagedType.Struct)] object varCGs, [In] [MarshalAs(UnmanagedType.Struct)] object varCols);
}
