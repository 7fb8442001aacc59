using System.Runtime.InteropServices;

namespace MiroRio
{
  /// <summary>
  /// Coclass interface: joins IFAROConnectPoint5 and its events under the interface's GUID.
  /// </summary>
  [Guid("E619DB33-21CF-4988-9255-EDE0A34B36A2")]
  [ComImport]
  public interface VELNONORConnectPoint : IFAROConnectPoint5, _IFAROConnectPointEvents5_Event
  {
  }
}
