/*
 * Declares the dispatch-only event interface through which the COM side calls back into a managed
 * sink. Because it is InterfaceIsIDispatch, calls arrive by DispId through IDispatch rather than
 * by vtable slot, so each DispId must match the source while parameter names are free. Arguments
 * are passed by position, so their order and types must stay as declared.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MiroRio
{
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  [Guid("52FD2AB4-0C98-4A03-94E5-B92312A7CC81")]
  [TypeLibType(TypeLibTypeFlags.FDispatchable)]
  [ComImport]
  public interface _IFAROConnectPointEvents5
  {
    /// <summary>
    /// Carries 32 arguments: six values dX to dC, seven E values, one temperature, four ints, then
    /// seven raw temperatures and seven stress differences.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1)]
    void ReadDeviceUpdate(
      [In] double dX,
      [In] double dY,
      [In] double dZ,
      [In] double dA,
      [In] double dB,
      [In] double dC,
      [In] double dE1,
      [In] double dE2,
      [In] double dE3,
      [In] double dE4,
      [In] double dE5,
      [In] double dE6,
      [In] double dE7,
      [In] double dTemp,
      [In] int dwTimeStamp,
      [In] int nEndStops,
      [In] int nButtons,
      [In] int lStressStops,
      [In] double dRawTemp1,
      [In] double dRawTemp2,
      [In] double dRawTemp3,
      [In] double dRawTemp4,
      [In] double dRawTemp5,
      [In] double dRawTemp6,
      [In] double dRawTemp7,
      [In] double dStressDiff1,
      [In] double dStressDiff2,
      [In] double dStressDiff3,
      [In] double dStressDiff4,
      [In] double dStressDiff5,
      [In] double dStressDiff6,
      [In] double dStressDiff7);

    /// <summary>
    /// Has exactly the same 32-parameter list as ReadDeviceUpdate and differs only by DispId 2, so
    /// a handler can share code for both.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(2)]
    void ReadDeviceOnHit(
      [In] double dX,
      [In] double dY,
      [In] double dZ,
      [In] double dA,
      [In] double dB,
      [In] double dC,
      [In] double dE1,
      [In] double dE2,
      [In] double dE3,
      [In] double dE4,
      [In] double dE5,
      [In] double dE6,
      [In] double dE7,
      [In] double dTemp,
      [In] int dwTimeStamp,
      [In] int nEndStops,
      [In] int nButtons,
      [In] int lStressStops,
      [In] double dRawTemp1,
      [In] double dRawTemp2,
      [In] double dRawTemp3,
      [In] double dRawTemp4,
      [In] double dRawTemp5,
      [In] double dRawTemp6,
      [In] double dRawTemp7,
      [In] double dStressDiff1,
      [In] double dStressDiff2,
      [In] double dStressDiff3,
      [In] double dStressDiff4,
      [In] double dStressDiff5,
      [In] double dStressDiff6,
      [In] double dStressDiff7);

    /// <summary>
    /// Receives the int handle as its only argument; OnDisconnect at DispId 4 has the same shape.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(3)]
    void OnConnect([In] int lHandle);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(4)]
    void OnDisconnect([In] int lHandle);

    /// <summary>
    /// ImageData arrives as a VARIANT alongside the nRows and nColumns counts, so a handler must
    /// check its runtime type before use.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(5)]
    void OnImageUpdate(
      [In] [MarshalAs(UnmanagedType.Struct)] object ImageData,
      [In] int nRows,
      [In] int nColumns);

    /// <summary>
    /// Prepends three VARIANT arguments to the 32 values of ReadDeviceUpdate, for 35 in all; the
    /// timestamp parameter is spelled dwTimeStmp here.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(6)]
    void OnPositionUpdate(
      [In] [MarshalAs(UnmanagedType.Struct)] object varXs,
      [In] [MarshalAs(UnmanagedType.Struct)] object varYs,
      [In] [MarshalAs(UnmanagedType.Struct)] object varZs,
      [In] double dX,
      [In] double dY,
      [In] double dZ,
      [In] double dA,
      [In] double dB,
      [In] double dC,
      [In] double dE1,
      [In] double dE2,
      [In] double dE3,
      [In] double dE4,
      [In] double dE5,
      [In] double dE6,
      [In] double dE7,
      [In] double dTemp,
      [In] int dwTimeStmp,
      [In] int nEndStops,
      [In] int nButtons,
      [In] int lStressStops,
      [In] double dRawTemp1,
      [In] double dRawTemp2,
      [In] double dRawTemp3,
      [In] double dRawTemp4,
      [In] double dRawTemp5,
      [In] double dRawTemp6,
      [In] double dRawTemp7,
      [In] double dStressDiff1,
      [In] double dStressDiff2,
      [In] double dStressDiff3,
      [In] double dStressDiff4,
      [In] double dStressDiff5,
      [In] double dStressDiff6,
      [In] double dStressDiff7);

    /// <summary>
    /// All three arguments are VARIANTs, so their element types are set only by the COM side.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(7)]
    void OnCGUpdate(
      [In] [MarshalAs(UnmanagedType.Struct)] object varStatus,
      [In] [MarshalAs(UnmanagedType.Struct)] object varCGs,
      [In] [MarshalAs(UnmanagedType.Struct)] object varCols);
  }
}
