/*
 * Mirrors a fixed-size native record for marshaling, with each array stored inline at its
 * SizeConst length rather than passed as a pointer.
 */
using System.Runtime.InteropServices;

namespace MiroRio
{
  /// <summary>
  /// Pack 8 lets the doubles sit on 8-byte boundaries. The two leading ints fill offsets 0 to 7, so
  /// lfXyzAbc starts at 8 with no padding. The fields end at byte 1924, and 8-byte struct alignment
  /// rounds the native size up to 1928.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack = 8)]
  public struct PositionPacket
  {
    public int nButtons;
    public int nEndStops;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
    public double[] lfXyzAbc;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
    public double[] lfAngles;
    public double lfTemperature;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public double[] lfRawTemperatures;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
    public double[] lfStressStopDifference;
    public int lTimeStamp;
    public int lStressStops;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
    public int[] lCounts;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
    public int[] nFineA;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
    public int[] nFineB;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
    public byte[] cBoardStatus;
    public int lAltTimeStamp;
    public int lExtTriggerCount;
    public int lConoProbeDistance;
    public int lConoProbeSignalToNoise;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
    public int[] lCaptureSyncCount;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
    public byte[] cOriginalBuffer;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1320)]
    public byte[] cOriginalCameraBuffer;
  }
}
