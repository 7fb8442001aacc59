using System.Runtime.InteropServices;

namespace MiroRio
{
  /// <summary>
  /// Coclass interface: joins the server's interface and its events under the interface's GUID.
  /// </summary>
  [CoClass(typeof(VelnonorDeviceManagementConnectPointClass))]
  [Guid("089D8D99-E298-4480-A893-FF19E4054201")]
  [ComImport]
  public interface VelnonorDeviceManagementConnectPoint : IVelnonorDeviceManagementConnectPoint, _IVelnonorDeviceManagementConnectPointEvents_Event
  {
  }
}
