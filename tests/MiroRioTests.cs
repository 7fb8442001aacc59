/*
 * Checks that the interop structures keep the native sizes and field offsets asserted here, and
 * that FindCircleArray survives a copy to unmanaged memory and back.
 */
using System;
using System.Runtime.InteropServices;
using MiroRio;
using Xunit;

public class MiroRioTests
{
    [Fact]
    public void TheStructuresKeepTheNativeLayoutsTheirCommentsStateAndRoundTrip()
    {
        Assert.Equal(40, Marshal.SizeOf(typeof(LaserLineScannerSystemInfo)));
        Assert.Equal(16, (int)Marshal.OffsetOf(typeof(TransferCaseStatus), "uVersion"));
        Assert.Equal(2 + 2000 * 2, Marshal.SizeOf(typeof(FindCircleArray)));

        FindCircleArray circles = new FindCircleArray { nDataCount = 2, nData = new short[2000] };
        circles.nData[0] = 5;
        circles.nData[1999] = -7;
        IntPtr native = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FindCircleArray)));
        try
        {
            Marshal.StructureToPtr(circles, native, false);
            // Offset 2 holds the first array element, right after the two-byte count, which
            // matches the size of 2 plus 2000 shorts.
            Assert.Equal(5, Marshal.ReadInt16(native, 2));
            FindCircleArray back = (FindCircleArray)Marshal.PtrToStructure(native, typeof(FindCircleArray));
            Assert.Equal(2, back.nDataCount);
            Assert.Equal(circles.nData, back.nData);
        }
        finally
        {
            Marshal.FreeHGlobal(native);
        }
    }
}
