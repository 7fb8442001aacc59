using Microsoft.VisualBasic;
using MiroRio;

namespace PrivoRo
{
    /// <summary>
    /// The arm server's connect point and the arm attached to it on USB. The arm's handle arrives
    /// with the server's OnConnect event, and the Bluetooth settings are read and written through
    /// IFAROExtendedConnectPoint on the same server object.
    /// </summary>
    public class CVelnonorComInterface
    {
        public VELNONORConnectPoint m_theArm;
        public bool m_bConnected;
        public int m_lDeviceHandle;

        public void IntializeServer()
        {
            m_theArm = (VELNONORConnectPoint)Interaction.CreateObject("VELNONORAtlServerApp.VELNONORConnectPoint");
        }

        public void Open()
        {
            if (null == m_theArm)
            {
                IntializeServer();
            }

            // Advising OnConnect makes the server raise it for the arm already on USB.
            m_theArm.OnConnect += new _IFAROConnectPointEvents5_OnConnectEventHandler(OnConnect);
            m_theArm.OnDisconnect += new _IFAROConnectPointEvents5_OnDisconnectEventHandler(OnDisconnect);
        }

        public void Close()
        {
            // The server is kept for a later Open.
            if (null != m_theArm)
            {
                m_theArm.OnConnect -= new _IFAROConnectPointEvents5_OnConnectEventHandler(OnConnect);
                m_theArm.OnDisconnect -= new _IFAROConnectPointEvents5_OnDisconnectEventHandler(OnDisconnect);
            }
            m_bConnected = false;
        }

        public bool BT_GetAddress(out string sAddress)
        {
            return ((IFAROExtendedConnectPoint)m_theArm).GetBluetoothAddress(m_lDeviceHandle, out sAddress);
        }

        public bool BT_GetPin(out string sPin)
        {
            return ((IFAROExtendedConnectPoint)m_theArm).GetBluetoothPin(m_lDeviceHandle, out sPin);
        }

        public bool BT_SetPin(string sPin)
        {
            return ((IFAROExtendedConnectPoint)m_theArm).SetBluetoothPin(m_lDeviceHandle, ref sPin);
        }

        private void OnConnect(int lHandle)
        {
            m_lDeviceHandle = lHandle;
            m_bConnected = true;
        }

        private void OnDisconnect(int lHandle)
        {
            if (lHandle == m_lDeviceHandle)
            {
                m_bConnected = false;
            }
        }
    }
}
