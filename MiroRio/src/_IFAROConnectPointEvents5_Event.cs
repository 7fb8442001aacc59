using System.Runtime.InteropServices;

namespace MiroRio
{
  /// <summary>
  /// Events of _IFAROConnectPointEvents5 that this program subscribes to.
  /// </summary>
  [TypeLibType(TypeLibTypeFlags.FHidden)]
  [ComVisible(false)]
  public interface _IFAROConnectPointEvents5_Event
  {
    event _IFAROConnectPointEvents5_OnConnectEventHandler OnConnect;

    event _IFAROConnectPointEvents5_OnDisconnectEventHandler OnDisconnect;
  }
}
