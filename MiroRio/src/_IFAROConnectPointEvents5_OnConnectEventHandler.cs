/*
 * Declares a handler type for OnConnect that receives the int handle.
 */
using System.Runtime.InteropServices;

namespace MiroRio
{
  [ComVisible(false)]
  public delegate void _IFAROConnectPointEvents5_OnConnectEventHandler([In] int lHandle);
}
