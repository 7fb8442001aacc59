/*
 * Collects a connection name, a serial port and a Bluetooth pass code, and checks the serial link
 * before accepting them. The constructor lists the system's ports and opens the dialog in its
 * compact layout. The Advanced button opens a USB link through m_theArm, reads the Bluetooth
 * address, serial number and pin, and grows the window to show them. OK writes a changed pin over
 * that link, closes it, and closes the dialog with DialogResult.OK only if TestConnection gets a
 * full reply on the chosen port. Callers use the Set methods before showing the dialog and the Get
 * methods after it.
 */
using System;
using System.Drawing;
using System.Data;
using System.Text;
using System.IO.Ports;
using System.Windows.Forms;

namespace PrivoRo
{
    public partial class FormDataEntry : Form
    {
        /// <summary>
        /// Starts true, but the constructor's ShrinkWindow call sets it false, so the dialog opens
        /// compact; button_Advanced_Click reads it to decide whether to shrink or to run the
        /// lookup.
        /// </summary>
        private bool m_bWindowGrown = true;

        /// <summary>
        /// USB link used by the Advanced lookup and the pin write; created on the first Advanced
        /// lookup, and set back to null when OK or Cancel closes it.
        /// </summary>
        CVelnonorComInterface m_theArm;
        /// <summary>
        /// Designer size, kept so GrowWindow can restore the full layout after ShrinkWindow has cut
        /// the height.
        /// </summary>
        private Size m_GrownSize;
        /// <summary>
        /// Baseline for the pin: OK writes the text box to the device only when it differs from
        /// this value, which SetPassCode replaces.
        /// </summary>
        private string m_sOriginalPasscode = "velnonor";

        public FormDataEntry()
        {
            InitializeComponent();

            // MaxLength caps only what the user types; text set in code, as just below, in
            // SetPassCode or by the Advanced lookup, is not cut to four characters.
            textBox_PassCode.MaxLength = 4;
            textBox_Name.Text = "NordvikArm";
            textBox_PassCode.Text = "velnonor";

            // The first port returned is preselected; with none the combo stays empty and
            // TestConnection reports the port as unavailable.
            string[] ports = SerialPort.GetPortNames();
            for (uint i = 0; i < ports.Length; ++i)
            {
                comboBox_Port.Items.Add( ports[i] );
            }
            if (ports.Length > 0)
            {
                comboBox_Port.Text = ports[0];
            }
            this.toolTip_PortComboBox.SetToolTip(this.comboBox_Port, "Set this to the same COM port that"
            + " the previous utility bound to the Bluetooth device.");
            this.toolTip_TestButton.SetToolTip(this.button_Test, "Use this to send a test transmission"
            + " to the NordvikArm via Bluethooth. The results can be used to set the name of the connection.");
            this.toolTip_PassKeyEditBox.SetToolTip(this.textBox_PassCode, "Use this to change the Bluetooth"
            + " PIN or pass key used to connect to the NordvikArm Bluetooth device.");
            this.toolTip_AdvancedButton.SetToolTip(this.button_Advanced, "Allows additional settings."
            + "  The NordvikArm must be connected via USB in order for the Advanced setting to be available.");
            this.toolTip_NameButton.SetToolTip(this.button_GetSerialNumber, "Set the connection name to the NordvikArm's serial number.");

            // Must run before ShrinkWindow, which overwrites Size.
            m_GrownSize = Size;

            ShrinkWindow(180);
        }

        private void button_Ok_Click(object sender, EventArgs e)
        {
            // The pin can be written only while an Advanced lookup has left the link open;
            // otherwise an edited pin is only returned by GetPassCode.
            if( null != m_theArm )
            {
                if (m_sOriginalPasscode != textBox_PassCode.Text)
                {
                    m_theArm.BT_SetPin( textBox_PassCode.Text );
                }
                m_theArm.Close();
                m_theArm = null;
            }

            // On a failed test the dialog stays open behind the error message, so the user can
            // pick another port and press OK again.
            if( TestConnection() )
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            if( null != m_theArm )
            {
                m_theArm.Close();
                m_theArm = null;
            }
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        public string GetName()
        {
            return textBox_Name.Text;
        }

        public string GetPassCode()
        {
            return textBox_PassCode.Text;
        }

        public string GetPort()
        {
            return comboBox_Port.Text;
        }

        public void SetName(string sName)
        {
            textBox_Name.Text = sName;
        }

        public void SetPort(string sPort)
        {
            comboBox_Port.Text = sPort;
        }

        /// <summary>
        /// Also moves the baseline, so a pin supplied by the caller counts as unchanged and OK does
        /// not rewrite it.
        /// </summary>
        public void SetPassCode(string sPassCode)
        {
            textBox_PassCode.Text = sPassCode;
            m_sOriginalPasscode = textBox_PassCode.Text;
        }

        private void button_Advanced_Click(object sender, EventArgs e)
        {
            // A second click on the grown window only collapses it and does no device work.
            if (m_bWindowGrown)
            {
                ShrinkWindow(180);
                button_Test.Enabled = true;
                return;
            }

            // Both buttons stay disabled during the lookup; every exit re-enables Advanced, but
            // after a full success Test stays disabled until the panel is collapsed.
            button_Advanced.Enabled = false;
            button_Test.Enabled = false;

            Cursor cOld = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            if( null == m_theArm )
            {
                m_theArm = new CVelnonorComInterface();
            }

            if( !m_theArm.m_bConnected )
            {
                m_theArm.Open();
            }

            Cursor.Current = cOld;


            if (m_theArm.m_bConnected)
            {
                int iNumConnections = 0;
                m_theArm.m_theArm.GetNumberOfDevices(out iNumConnections);
                // With more than one device attached the message shows the count, and the window
                // stays compact.
                if (1 < iNumConnections)
                {
                    MessageBox.Show(string.Format(Properties.Resources.OnlyOneUsbConnection, iNumConnections)
                        , "NORDVIK" // caption
                        , MessageBoxButtons.OK
                        , MessageBoxIcon.Hand
                        );
                    button_Test.Enabled = true;
                }
                else
                {
                    int iMajor = 0;
                    int iMinor = 0;
                    m_theArm.m_theArm.GetFirmwareVersion(m_theArm.m_lDeviceHandle, out iMajor, out iMinor);

                    // Only the minor number is compared: firmware x.199 gets the not-supported
                    // message, x.200 continues.
                    if (iMinor >= 200)
                    {
                        string sValue;
                        bool bSuccess = m_theArm.BT_GetAddress(out sValue);
                        if (!bSuccess)
                        {
                            MessageBox.Show(Properties.Resources.ResourceManager.GetString("ErrorGettingAdvInfo"), "NORDVIK",
                                MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            button_Test.Enabled = true;
                            button_Advanced.Enabled = true;
                            return;
                        }
                        label_Address.Text = sValue;

                        m_theArm.m_theArm.GetSerialNumber(m_theArm.m_lDeviceHandle, out sValue);
                        label_SerialNumber.Text = sValue;

                        // A pin read here fills the text box but not m_sOriginalPasscode, so OK
                        // writes it back when it differs from the baseline.
                        bSuccess = m_theArm.BT_GetPin(out sValue);
                        if (bSuccess)
                        {
                            textBox_PassCode.Text = sValue;
                        }
                        else
                        {
                            MessageBox.Show(Properties.Resources.ResourceManager.GetString("ErrorGettingAdvInfo"), "NORDVIK",
                                MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            button_Test.Enabled = true;
                            button_Advanced.Enabled = true;
                            return;
                        }

                        // Reached only after the address and pin reads both succeeded, so any
                        // failure leaves the compact layout.
                        GrowWindow(365);
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.ResourceManager.GetString("BluetoothNotSupported"), "NORDVIK",
                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        button_Test.Enabled = true;
                    }
                }
            }
            else
            {
                MessageBox.Show(Properties.Resources.ResourceManager.GetString("BluetoothEquippedArm"), "NORDVIK", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                button_Test.Enabled = true;
            }

            button_Advanced.Enabled = true;
        }

        /// <summary>
        /// Aligns the three buttons with the shrink placeholder and sets the height to the group
        /// box's top plus one button height, hiding the advanced panel.
        /// </summary>
        private void ShrinkWindow(int nNewY)
        {
            button_Ok.Location = new Point(button_Ok.Location.X, Button_placeholder_shrink.Location.Y );
            button_Cancel.Location = new Point(button_Cancel.Location.X, Button_placeholder_shrink.Location.Y );
            button_Advanced.Location = new Point(button_Advanced.Location.X, Button_placeholder_shrink.Location.Y );
            button_Advanced.Text = "Advanced>>";
            this.Size = new System.Drawing.Size(Size.Width, groupBox_Advanced.Location.Y + this.button_Advanced.Size.Height );
            m_bWindowGrown = false;
        }

        /// <summary>
        /// Aligns the buttons with the grow placeholder and restores the size saved in the
        /// constructor.
        /// </summary>
        private void GrowWindow( int nNewY )
        {
            button_Ok.Location = new Point(button_Ok.Location.X, Button_placeholder_grow.Location.Y);
            button_Cancel.Location = new Point(button_Cancel.Location.X, Button_placeholder_grow.Location.Y);
            button_Advanced.Location = new Point( button_Advanced.Location.X, Button_placeholder_grow.Location.Y );
            button_Advanced.Text = "Advanced<<";
            this.Size = this.m_GrownSize;
            m_bWindowGrown = true;
        }

        /// <summary>
        /// Copies whatever the label holds; before any Advanced lookup that is the text set by the
        /// designer resources.
        /// </summary>
        private void button_GetSerialNumber_Click(object sender, EventArgs e)
        {
            textBox_Name.Text = label_SerialNumber.Text;
        }

        /// <summary>
        /// Opens the chosen port on its own, separate from m_theArm, sends a request and returns
        /// true only if a 32-byte reply arrives; the buttons and cursor are restored on every path.
        /// </summary>
        private bool TestConnection()
        {
            button_Advanced.Enabled = false;
            button_Test.Enabled = false;

            Cursor cOld = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            if( null != m_theArm )
            {
                m_theArm.Close();
            }

            bool bSuccess = false;
            bool bError = false;

            // Fixed at 115200 baud, 8 data bits, one stop bit, no parity; each read waits up to
            // 5000 ms.
            SerialPort spPorts = new SerialPort();
            spPorts.BaudRate = 115200;
            spPorts.DataBits = 8;
            spPorts.StopBits = StopBits.One;
            spPorts.Parity = Parity.None;
            spPorts.ReadTimeout = 5000;
            try
            {
                // An empty name, as when no COM port exists, throws here and is reported below.
                spPorts.PortName = comboBox_Port.Text;
                spPorts.Open();
            }
            catch
            {
                MessageBox.Show(Properties.Resources.ResourceManager.GetString("ComPortUnavailable"), "NORDVIK", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                bError = true;
            }

            if (!bError)
            {
                bError = false;
                byte[] pBuf = new byte[64];
                // A 250 ms pause follows opening the port and each write, before reading.
                System.Threading.Thread.Sleep(250);
                // Up to three tries: a read returning fewer than 32 bytes retries, and an
                // exception such as a read timeout ends the loop.
                for (int i = 0; i < 3; ++i)
                {
                    pBuf[0] = 0x02;
                    pBuf[1] = 0x04;
                    pBuf[2] = (Byte)'s';
                    pBuf[3] = (Byte)'y';
                    int iResult = 0;
                    try
                    {
                        spPorts.Write(pBuf, 0, 4);
                        System.Threading.Thread.Sleep(250);
                        iResult = spPorts.Read(pBuf, 0, 32);
                        if (32 == iResult)
                        {
                            // Decodes the whole 64-byte buffer as UTF-16, finds the first NUL
                            // character and copies each character's low byte back; bytes
                            // 'A',0,'B',0,0,0 give "AB", with iPosition 2.
                            string stemp = Encoding.Unicode.GetString(pBuf, 0, pBuf.Length);
                            int iPosition = stemp.IndexOf('\0');
                            for (int j = 0; j < iPosition; ++j)
                            {
                                pBuf[j] = (byte)stemp[j];
                            }
                            string s = System.Text.Encoding.ASCII.GetString(pBuf, 0, iPosition);
                            // Success rests on the 32-byte count alone; the decoded text does not
                            // affect the result.
                            bSuccess = true;
                            break;
                        }
                    }
                    catch
                    {
                        // Any write or read exception ends the tries, and bSuccess stays false.
                        bError = true;
                        break;
                    }
                }
                // Reached both after three short replies and after an exception in the loop.
                if (!bSuccess)
                {
                    MessageBox.Show(Properties.Resources.ResourceManager.GetString("BadComOrPin"), "NORDVIK", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                spPorts.Close();
            }
            // Runs even when the port failed to open, so the buttons never stay disabled.
            button_Advanced.Enabled = true;
            button_Test.Enabled = true;

            Cursor.Current = cOld;
            return bSuccess;
        }

        private void button_Test_Click(object sender, EventArgs e)
        {
            TestConnection();
        }

        private void toolTip_PortComboBox_Popup(object sender, PopupEventArgs e)
        {

        }
    }
}
