/*
 * Mirrors a native record of 72 bytes: 16 signed bytes, two uints, five inline pairs of 32-bit
 * values, then two ints.
 */
using System.Runtime.InteropServices;

namespace MiroRio
{
  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  public struct TransferCaseStatus
  {
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
    public sbyte[] sEncoderSerialNumbers;
    public uint uVersion;
    public uint uIndexCenterTime;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public int[] nHighHighCenterTime;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public uint[] uReferenceStatus;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public uint[] uHighHighCount;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public uint[] uLowLowCount;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public int[] bDoubleRefChecked;
    /// <summary>
    /// The flag fields are int rather than bool, so each keeps its four native bytes.
    /// </summary>
    public int bHasAdCorrection;
    public int bHasFineParameters;
  }
}
