/*
 * Declares a handler type for OnDisconnect that receives the int handle.
 */
using System.Runtime.InteropServices;

namespace MiroRio
{
  [ComVisible(false)]
  public delegate void _IFAROConnectPointEvents5_OnDisconnectEventHandler([In] int lHandle);
}
