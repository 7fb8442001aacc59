// Stand-in for the arm server, the VELNONORAtlServerApp COM server that drives the NordvikArms on
// USB and Bluetooth; not the server itself. There is no COM under Mono: placed in the program's
// folder, this class is made by Interaction.CreateObject through its ProgId, in the program's own
// process. It keeps the arms on USB in memory and answers the calls that the program makes.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using MiroRio;

namespace VELNONORAtlServerApp
{
    /// <summary>
    /// An arm attached on USB. BluetoothAddress is null for an arm without Bluetooth.
    /// </summary>
    public class Arm
    {
        public int Handle;
        public string SerialNumber;
        public int FirmwareMajor;
        public int FirmwareMinor;
        public string BluetoothAddress;
        public string Pin;
    }

    [ProgId("VELNONORAtlServerApp.VELNONORConnectPoint")]
    public class ConnectPoint : VELNONORConnectPoint, IFAROExtendedConnectPoint
    {
        /// <summary>
        /// The whole server's state, shared by every object it makes, as in one server process. A
        /// test may replace the arms.
        /// </summary>
        public static List<Arm> Arms = new List<Arm>
        {
            new Arm { Handle = 1, SerialNumber = "NA0701234", FirmwareMajor = 5, FirmwareMinor = 210, BluetoothAddress = "00:80:25:0A:12:34", Pin = "1234" }
        };
        public static List<int> OpenBluetoothPorts = new List<int>();
        private static Mutex s_serverMutex;

        public ConnectPoint()
        {
            // The running server holds this mutex; the program looks for it before handing over
            // its ports.
            if (null == s_serverMutex)
            {
                s_serverMutex = new Mutex(true, "VELNONORAtlServerAppMutex_{45BF1B83-DE1E-45E6-9F84-2227B22C87D0}");
            }
        }

        private static Arm Find(int lHandle)
        {
            return Arms.Find(arm => arm.Handle == lHandle);
        }

        event _IFAROConnectPointEvents5_OnConnectEventHandler _IFAROConnectPointEvents5_Event.OnConnect
        {
            // Advising reports each arm already attached.
            add
            {
                foreach (Arm arm in Arms.ToArray())
                {
                    value(arm.Handle);
                }
            }
            remove { }
        }

        // No arm is detached while the stand-in runs.
        event _IFAROConnectPointEvents5_OnDisconnectEventHandler _IFAROConnectPointEvents5_Event.OnDisconnect
        {
            add { }
            remove { }
        }

        public bool GetNumberOfDevices(out int lNumberOfDevices)
        {
            lNumberOfDevices = Arms.Count;
            return true;
        }

        public bool GetFirmwareVersion(int lHandle, out int lMajor, out int lMinor)
        {
            Arm arm = Find(lHandle);
            lMajor = null == arm ? 0 : arm.FirmwareMajor;
            lMinor = null == arm ? 0 : arm.FirmwareMinor;
            return null != arm;
        }

        public bool GetSerialNumber(int lHandle, out string bstrSerialNumber)
        {
            Arm arm = Find(lHandle);
            bstrSerialNumber = null == arm ? null : arm.SerialNumber;
            return null != arm;
        }

        public int DebugFunc(int lHandle, int lFunction, int lParameter)
        {
            switch (lFunction)
            {
                case 801:
                    return OpenBluetoothPorts.Contains(lParameter) ? 1 : 0;
                case 800:
                    OpenBluetoothPorts.Add(lParameter);
                    Console.WriteLine("Arm server stand-in: opened Bluetooth port COM{0}", lParameter);
                    return 0;
                default:
                    throw new NotImplementedException();
            }
        }

        public bool GetBluetoothPin(int lHandle, out string bstrPin)
        {
            Arm arm = Find(lHandle);
            bstrPin = null == arm ? null : arm.Pin;
            return null != arm && null != arm.BluetoothAddress;
        }

        public bool SetBluetoothPin(int lHandle, ref string bstrPin)
        {
            Arm arm = Find(lHandle);
            if (null == arm || null == arm.BluetoothAddress)
            {
                return false;
            }
            arm.Pin = bstrPin;
            return true;
        }

        public bool GetBluetoothAddress(int lHandle, out string sAddress)
        {
            Arm arm = Find(lHandle);
            sAddress = null == arm ? null : arm.BluetoothAddress;
            return null != sAddress;
        }

        public int GetCurrentEndStop(int lHandle, out int endStopBitfield, out object arrayOverRotationCount) { throw new NotImplementedException(); }
        public int GetCurrentStress(int lHandle, out int endStressBitfield, out object arrayStressValue) { throw new NotImplementedException(); }
        public int GetCurrentReference(int lHandle, out int referenceBitfield) { throw new NotImplementedException(); }
        public bool GetUseIProbes(int lHandle) { throw new NotImplementedException(); }
        public void SetUseIProbes(int lHandle, bool newVal) { throw new NotImplementedException(); }
        public bool SetHandleOfDeviceAboutToBeAdvised(int lHandle) { throw new NotImplementedException(); }
        public bool IsIProbeCapable(int lHandle) { throw new NotImplementedException(); }
        public bool GetIProbeStatus(int lHandle, out int pStatus, out int pStatusFlags) { throw new NotImplementedException(); }
        public bool IstBluetoothCapable(int lHandle) { throw new NotImplementedException(); }
        public bool GetConnectionType(int lHandle, out int lConnectionType) { throw new NotImplementedException(); }
        public bool GetDeviceRunTime(int lHandle, out string bstrRunTime, out int lCycleCount) { throw new NotImplementedException(); }
    }
}
