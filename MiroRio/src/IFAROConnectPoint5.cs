using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MiroRio
{
  /// <summary>
  /// COM vtable interface of the arm server's connect point. Only the members that this program
  /// calls are declared.
  /// </summary>
  [Guid("E619DB33-21CF-4988-9255-EDE0A34B36A2")]
  [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
  [ComImport]
  public interface IFAROConnectPoint5
  {
    /// <summary>
    /// Counts the arms attached on USB.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1)]
    bool GetNumberOfDevices(out int lNumberOfDevices);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(2)]
    bool GetFirmwareVersion([In] int lHandle, out int lMajor, out int lMinor);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(3)]
    bool GetSerialNumber([In] int lHandle, [MarshalAs(UnmanagedType.BStr)] out string bstrSerialNumber);

    /// <summary>
    /// A service call chosen by lFunction: 801 asks whether the Bluetooth port lParameter is
    /// already open (0 for not), 800 opens it.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(4)]
    int DebugFunc([In] int lHandle, [In] int lFunction, [In] int lParameter);
  }
}
