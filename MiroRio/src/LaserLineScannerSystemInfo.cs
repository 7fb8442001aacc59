/*
 * Mirrors a native block of ten 32-bit integers; sequential layout with no padding makes it 40
 * bytes.
 */
using System.Runtime.InteropServices;

namespace MiroRio
{
  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  public struct LaserLineScannerSystemInfo
  {
    public int lProgramId;
    public int lDeviceRevision;
    public int lFirmwareVersion;
    public int lSerialNumber;
    public int lHardwareRevision;
    public int lCameraRevision;
    public int lCalibrationDate;
    public int lAccuracySpec;
    public int lFlags;
    public int lMiscSettings;
  }
}
