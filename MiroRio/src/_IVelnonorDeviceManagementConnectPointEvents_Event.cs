using System.Runtime.InteropServices;

namespace MiroRio
{
  /// <summary>
  /// Events of _IVelnonorDeviceManagementConnectPointEvents; this program subscribes to none of
  /// them.
  /// </summary>
  [TypeLibType(TypeLibTypeFlags.FHidden)]
  [ComVisible(false)]
  public interface _IVelnonorDeviceManagementConnectPointEvents_Event
  {
  }
}
