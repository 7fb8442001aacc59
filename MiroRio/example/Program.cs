/*
 * Builds one value of each of four MiroRio structures, sends it through RoundTrip to native memory
 * and back, and prints the structure's native size beside a field read from the returned copy.
 * Each printed field was set before the trip, so a lost or shifted field shows as a changed value.
 */
using System;
using System.Runtime.InteropServices;

namespace MiroRio.Example
{
    /// <summary>
    /// Marshals each of MiroRio's structures to native memory and back, as a call to the arm
    /// server does, and prints its native size with a value that made the round trip.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            // Every array field gets its array before marshaling, so StructureToPtr has one to
            // copy for each.
            PositionPacket position = new PositionPacket
            {
                lfXyzAbc = new double[6], lfAngles = new double[7], lfRawTemperatures = new double[8],
                lfStressStopDifference = new double[7], lCounts = new int[14], nFineA = new int[14], nFineB = new int[14],
                cBoardStatus = new byte[16], lCaptureSyncCount = new int[7], cOriginalBuffer = new byte[128],
                cOriginalCameraBuffer = new byte[1320]
            };
            position.lfXyzAbc[0] = 125.5;
            position = RoundTrip(position);
            Console.WriteLine("PositionPacket             {0,5} bytes, X = {1}", Marshal.SizeOf(typeof(PositionPacket)), position.lfXyzAbc[0]);

            TransferCaseStatus status = new TransferCaseStatus
            {
                sEncoderSerialNumbers = new sbyte[16], nHighHighCenterTime = new int[2], uReferenceStatus = new uint[2],
                uHighHighCount = new uint[2], uLowLowCount = new uint[2], bDoubleRefChecked = new int[2], uVersion = 3
            };
            status = RoundTrip(status);
            Console.WriteLine("TransferCaseStatus         {0,5} bytes, version = {1}", Marshal.SizeOf(typeof(TransferCaseStatus)), status.uVersion);

            LaserLineScannerSystemInfo info = RoundTrip(new LaserLineScannerSystemInfo { lSerialNumber = 4711 });
            Console.WriteLine("LaserLineScannerSystemInfo {0,5} bytes, serial number = {1}", Marshal.SizeOf(typeof(LaserLineScannerSystemInfo)), info.lSerialNumber);

            FindCircleArray circles = new FindCircleArray { nDataCount = 1, nData = new short[2000] };
            circles.nData[0] = -42;
            circles = RoundTrip(circles);
            Console.WriteLine("FindCircleArray            {0,5} bytes, first value = {1}", Marshal.SizeOf(typeof(FindCircleArray)), circles.nData[0]);
        }

        /// <summary>
        /// Copies the value into a native block of SizeOf(T) bytes and reads a new value back from
        /// it, so the caller gets a copy rebuilt from native memory.
        /// </summary>
        static T RoundTrip<T>(T value) where T : struct
        {
            IntPtr native = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(T)));
            try
            {
                // fDeleteOld is false because the block is newly allocated and holds nothing to
                // free.
                Marshal.StructureToPtr(value, native, false);
                return (T)Marshal.PtrToStructure(native, typeof(T));
            }
            finally
            {
                // Freed in finally, so the block goes even when marshaling throws.
                Marshal.FreeHGlobal(native);
            }
        }
    }
}
