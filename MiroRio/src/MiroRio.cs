/*
 * Declares managed wrappers for two COM classes and a fixed-size interop struct. Each wrapper
 * method has no managed body: the runtime forwards the call to the COM object, identified by its
 * dispatch ID. The device methods take an integer handle as their first argument and return their
 * data through out parameters alongside the bool or int result. The struct is laid out so that it
 * can be copied to and from native memory as one contiguous block.
 */
namespace MiroRio
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// The Guid is the class ID that the runtime uses to create the COM object when this class is
    /// instantiated. The source-interface string is null-separated and ends with a double null, as
    /// that attribute requires, and it lets managed code subscribe to the object's events.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), Guid("E9A0CB27-0D5A-4BD8-AA87-DBCDB2BF27C5"),
     ComSourceInterfaces("MiroRio._IFAROExtendedConnectPointEvents\0\0"),
     TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class VELNONORExtendedConnectPointClass : IFAROExtendedConnectPoint, VELNONORExtendedConnectPoint, _IFAROExtendedConnectPointEvents_Event
    {
        /// <summary>
        /// The out object is marshaled as a VARIANT, so the caller receives whatever the COM side
        /// puts there and must cast it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern int GetCurrentEndStop([In] int lHandle, out int endStopBitfield, [Out, MarshalAs(UnmanagedType.Struct)] out object arrayOverRotationCount);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern int GetCurrentStress([In] int lHandle, out int endStressBitfield, [Out, MarshalAs(UnmanagedType.Struct)] out object arrayStressValue);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern int GetCurrentReference([In] int lHandle, out int referenceBitfield);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern bool GetUseIProbes([In] int lHandle);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern void SetUseIProbes([In] int lHandle, [In] bool newVal);
        /// <summary>
        /// Takes only a handle and reports the outcome as a bool, with no other output.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        public virtual extern bool SetHandleOfDeviceAboutToBeAdvised([In] int lHandle);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        public virtual extern bool IsIProbeCapable([In] int lHandle);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        public virtual extern bool GetIProbeStatus([In] int lHandle, out int pStatus, out int pStatusFlags);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        public virtual extern bool GetBluetoothPin([In] int lHandle, [Out, MarshalAs(UnmanagedType.BStr)] out string bstrPin);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        public virtual extern bool SetBluetoothPin([In] int lHandle, [MarshalAs(UnmanagedType.BStr), In] ref string bstrPin);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        public virtual extern bool GetBluetoothAddress([In] int lHandle, [Out, MarshalAs(UnmanagedType.BStr)] out string sAddress);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        public virtual extern bool IstBluetoothCapable([In] int lHandle);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(13)]
        public virtual extern bool GetConnectionType([In] int lHandle, out int lConnectionType);
        /// <summary>
        /// Returns two results at once: the run time as a BSTR string and a separate integer cycle
        /// count.
        /// </summary>
        [DispId(14), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool GetDeviceRunTime([In] int lHandle, [Out, MarshalAs(UnmanagedType.BStr)] out string bstrRunTime, out int lCycleCount);
    }

    /// <summary>
    /// Same activation and event pattern as the class above, with its own class ID and event
    /// interface.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("C93B7F6D-296C-4112-9D98-7B994CE3F0D7"),
     ClassInterface(ClassInterfaceType.None),
     ComSourceInterfaces("MiroRio._IVelnonorDeviceManagementConnectPointEvents\0\0")]
    public class VelnonorDeviceManagementConnectPointClass : IVelnonorDeviceManagementConnectPoint, 
        VelnonorDeviceManagementConnectPoint, _IVelnonorDeviceManagementConnectPointEvents_Event
    {
        /// <summary>
        /// These calls take a port number and a timeout rather than a device handle.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        public virtual extern bool OpenBluetooth([In] int lCom, [In] int lTimeout);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        public virtual extern bool OpenBluetoothCancel([In] int lCom, [In] int lTimeout);
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool IsBluetoothCommunicationPortBeingUsed([In] int lCom);
    }

    /// <summary>
    /// With Pack = 2, the count sits at offset 0 and the array starts at offset 2, so the native
    /// size is 2 + 2000 × 2 = 4002 bytes with no padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct FindCircleArray
    {
        public short nDataCount;
        /// <summary>
        /// The marshaler copies exactly 2000 elements inline, so a managed array shorter than that
        /// cannot be marshaled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=2000, ArraySubType=(UnmanagedType)80)]
        public short[] nData;
    }
}
