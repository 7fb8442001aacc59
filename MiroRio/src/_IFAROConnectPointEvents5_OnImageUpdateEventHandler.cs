/*
 * Handler type for OnImageUpdate: a VARIANT payload plus row and column counts.
 */
using System.Runtime.InteropServices;

namespace MiroRio
{
  [ComVisible(false)]
  public delegate void _IFAROConnectPointEvents5_OnImageUpdateEventHandler([In] [MarshalAs(UnmanagedType.Struct)] object ImageData, [In] int nRows, [In] int nColumns);
}
