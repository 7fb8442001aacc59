/*
 * Declares a dual COM interface for reading and setting values on the COM side, where every method
 * takes an int lHandle as its first argument. Calls go through the runtime callable wrapper, so a
 * failing HRESULT is raised as a COMException and the declared return type holds the method's
 * result value. A dual interface is also called through vtable slots, which follow declaration
 * order, so the members must keep this order.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MiroRio
{
  /// <summary>
  /// The GUID is the interface identifier used when the wrapper queries the COM object, so it must
  /// match the registered interface exactly.
  /// </summary>
  [Guid("536EA0F4-38E9-4C45-9503-18325AD2DFC5")]
  [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
  [ComImport]
  public interface IFAROExtendedConnectPoint
  {
    /// <summary>
    /// Each out object is marshaled as a VARIANT, so the caller gets whatever the callee stored
    /// there and must check its runtime type before casting.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1)]
    int GetCurrentEndStop([In] int lHandle, out int endStopBitfield, [MarshalAs(UnmanagedType.Struct)] out object arrayOverRotationCount);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(2)]
    int GetCurrentStress([In] int lHandle, out int endStressBitfield, [MarshalAs(UnmanagedType.Struct)] out object arrayStressValue);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(3)]
    int GetCurrentReference([In] int lHandle, out int referenceBitfield);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(4)]
    bool GetUseIProbes([In] int lHandle);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(5)]
    void SetUseIProbes([In] int lHandle, [In] bool newVal);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(6)]
    bool SetHandleOfDeviceAboutToBeAdvised([In] int lHandle);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(7)]
    bool IsIProbeCapable([In] int lHandle);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(8)]
    bool GetIProbeStatus([In] int lHandle, out int pStatus, out int pStatusFlags);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(9)]
    bool GetBluetoothPin([In] int lHandle, [MarshalAs(UnmanagedType.BStr)] out string bstrPin);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(10)]
    bool SetBluetoothPin([In] int lHandle, [MarshalAs(UnmanagedType.BStr), In] ref string bstrPin);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(11)]
    bool GetBluetoothAddress([In] int lHandle, [MarshalAs(UnmanagedType.BStr)] out string sAddress);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(12)]
    bool IstBluetoothCapable([In] int lHandle);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(13)]
    bool GetConnectionType([In] int lHandle, out int lConnectionType);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(14)]
    bool GetDeviceRunTime([In] int lHandle, [MarshalAs(UnmanagedType.BStr)] out string bstrRunTime, out int lCycleCount);
  }
}
