/*
 * Declares a handler type with the same 32 parameters, in the same order, as ReadDeviceOnHit on
 * the event interface; it is not COM-visible, so only managed code sees it.
 */
using System.Runtime.InteropServices;

namespace MiroRio
{
  [ComVisible(false)]
  public delegate void _IFAROConnectPointEvents5_ReadDeviceOnHitEventHandler([In] double dX, [In] double dY, [In] double dZ, [In] double dA, [In] double dB, [In] double dC, [In] double dE1, [In] double dE2, [In] double dE3, [In] double dE4, [In] double dE5, [In] double dE6, [In] double dE7, [In] double dTemp, [In] int dwTimeStamp, [In] int nEndStops, [In] int nButtons, [In] int lStressStops, [In] double dRawTemp1, [In] double dRawTemp2, [In] double dRawTemp3, [In] double dRawTemp4, [In] double dRawTemp5, [In] double dRawTemp6, [In] double dRawTemp7, [In] double dStressDiff1, [In] double dStressDiff2, [In] double dStressDiff3, [In] double dStressDiff4, [In] double dStressDiff5, [In] double dStressDiff6, [In] double dStressDiff7);
}
