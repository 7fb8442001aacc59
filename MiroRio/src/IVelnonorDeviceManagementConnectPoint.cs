/*
 * Declares a dual COM interface with three calls that each take an int lCom and return a bool; two
 * of them also take an int timeout. Member order must match the COM vtable.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MiroRio
{
  [Guid("089D8D99-E298-4480-A893-FF19E4054201")]
  [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
  [ComImport]
  public interface IVelnonorDeviceManagementConnectPoint
  {
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1)]
    bool OpenBluetooth([In] int lCom, [In] int lTimeout);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(2)]
    bool OpenBluetoothCancel([In] int lCom, [In] int lTimeout);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(3)]
    bool IsBluetoothCommunicationPortBeingUsed([In] int lCom);
  }
}
