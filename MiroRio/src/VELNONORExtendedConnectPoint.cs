using System.Runtime.InteropServices;

namespace MiroRio
{
  /// <summary>
  /// Coclass interface: joins the server's interface and its events under the interface's GUID.
  /// </summary>
  [CoClass(typeof(VELNONORExtendedConnectPointClass))]
  [Guid("536EA0F4-38E9-4C45-9503-18325AD2DFC5")]
  [ComImport]
  public interface VELNONORExtendedConnectPoint : IFAROExtendedConnectPoint, _IFAROExtendedConnectPointEvents_Event
  {
  }
}
