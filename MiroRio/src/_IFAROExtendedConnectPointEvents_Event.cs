using System.Runtime.InteropServices;

namespace MiroRio
{
  /// <summary>
  /// Events of _IFAROExtendedConnectPointEvents; this program subscribes to none of them.
  /// </summary>
  [TypeLibType(TypeLibTypeFlags.FHidden)]
  [ComVisible(false)]
  public interface _IFAROExtendedConnectPointEvents_Event
  {
  }
}
