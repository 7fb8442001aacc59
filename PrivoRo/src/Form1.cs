/*
 * Keeps a list of serial-port connections, each shown as an item whose text is "name on port" and
 * whose sub-items hold the name, pass code and port, and lets the user add, edit, delete and test
 * them. A checked item is an active connection. The ItemCheck handler, once m_bInitialized is set,
 * keeps at most two items checked and stops two checked items from sharing one port. The list is
 * loaded from a text file under the application data folder when the form is built, and written
 * back when the form closes, with the checked ports also copied to the current user's registry. If
 * a named mutex exists, WriteList also passes each checked port number to a CVelnonorComInterface
 * object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using Microsoft.Win32;
using System.Threading;

namespace PrivoRo
{
    public partial class Form1 : Form
    {
        private int m_nNewItemIndex = 1;
        private ContextMenu popUpMenu;
        private MenuItem menuItem_Current;
        private MenuItem menuItem_Edit, menuItem_Delete, menuItem_Test;
        /// <summary>
        /// Gates the ItemCheck rules. It stays false until the first left mouse press, left click
        /// or key press in the list, so checks set by code before then skip the rules; the states
        /// restored by ReadList in the constructor are one example.
        /// </summary>
        private bool m_bInitialized;

        public Form1()
        {
            InitializeComponent();
            InitForm();
        }
        /// <summary>
        /// The icon is read from a resource embedded beside this type and becomes image index 0,
        /// which is the index given to every item created in NewConnection and ReadList.
        /// </summary>
        private void InitForm()
        {
            this.listView_Connections.CheckBoxes = true;
            ImageList theImages = new ImageList();
            theImages.ImageSize = new Size(64, 64);
            Icon BTImage = new Icon(this.GetType(), "Bluetooth.ico");

            theImages.Images.Add(BTImage);
          
            this.listView_Connections.LargeImageList = theImages;
            ReadList();
        }
         private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void listView_Connections_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Edits the selected item (MultiSelect is off, so there is at most one) and then checks
        /// it. Because the mouse press has already set m_bInitialized, the ItemCheck rules apply to
        /// that check.
        /// </summary>
        private void listView_Connections_MouseDoubleClick(object sender, EventArgs e)
        {
            int nCount = listView_Connections.Items.Count;

            for (int i = 0; i < nCount; ++i )
            {
                if (listView_Connections.SelectedItems.Contains(listView_Connections.Items[i]))
                {
                    EditConnection(listView_Connections.Items[i]);
                    listView_Connections.Items[i].Checked = true;
                    break;
                }
            }
        }
        /// <summary>
        /// Handles every context-menu entry by comparing the clicked entry's caption with the
        /// resource strings, and acts on the first selected item. If nothing is selected, nothing
        /// happens. Delete removes the item at once; the file and registry only reflect this when
        /// the form closes.
        /// </summary>
        private void popup(Object sender, EventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            string Menu = mi.Text;
            int nCount = listView_Connections.Items.Count;

            for (int i = 0; i < nCount; ++i)
            {
                if (listView_Connections.SelectedItems.Contains(listView_Connections.Items[i]))
                {
                    if (Menu == PrivoRo.Properties.Resources.Menu_Run)
                    {
                        string strMessage = String.Format(PrivoRo.Properties.Resources.RunProgram, listView_Connections.Items[i].Text);
                        MessageBox.Show(strMessage);
                        break;
                    }
                    else if (Menu == PrivoRo.Properties.Resources.Menu_Edit)
                    {
                        EditConnection(listView_Connections.Items[i]);
                        break;
                    }
                    else if (Menu == PrivoRo.Properties.Resources.Menu_Delete)
                    {
                        listView_Connections.Items[i].Remove();
                        break;
                    }
                    else if (Menu == PrivoRo.Properties.Resources.Menu_Test)
                    {
                        VerifyConnection(listView_Connections.Items[i]);
                        break;
                    }
                    else
                    {
                        break;
                    }
                }
            }
           
        }
        private void listView_Connections_MouseClick(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    m_bInitialized = true;
                    break;
                // Each right click builds a new menu with Edit, Delete and Test, all routed to
                // popup, and replaces the form's ContextMenu.
                case MouseButtons.Right:
                    popUpMenu = new ContextMenu();
                    popUpMenu.MenuItems.Add(PrivoRo.Properties.Resources.Menu_Edit, new EventHandler(popup));
                    popUpMenu.MenuItems.Add(PrivoRo.Properties.Resources.Menu_Delete, new EventHandler(popup));
                    popUpMenu.MenuItems.Add(PrivoRo.Properties.Resources.Menu_Test, new EventHandler(popup));

                    // Bind the ContextMenu to the Form.    
                    this.ContextMenu = popUpMenu;

                    // Get references to the MenuItems.
                    menuItem_Edit = this.ContextMenu.MenuItems[0];
                    menuItem_Delete = this.ContextMenu.MenuItems[1];
                    menuItem_Test = this.ContextMenu.MenuItems[2];

                    // Assign the default item.
                    menuItem_Current = menuItem_Edit;
                    break;
                case MouseButtons.Middle:
                    break;
                default:
                    break;
            }
         }
        private void listView_Connections_MouseDown(object sender, MouseEventArgs e)
        {
            // A click on a check box raises ItemCheck before MouseClick, so the left button's
            // press turns on the ItemCheck rules too.
            if (MouseButtons.Left == e.Button)
            {
                m_bInitialized = true;
            }
        }
        private void button1_Click(object sender, EventArgs e)
        {
            NewConnection();
        }

        /// <summary>
        /// Any key enables the ItemCheck rules. Delete removes the selected item, Enter edits it,
        /// and other keys do nothing more.
        /// </summary>
        private void listView_Connections_KeyDown(object sender, KeyEventArgs e)
        {
            m_bInitialized = true;
            int nCount = listView_Connections.Items.Count;

            for (int i = 0; i < nCount; ++i)
            {
                if (listView_Connections.SelectedItems.Contains(listView_Connections.Items[i]))
                {
                    if (Keys.Delete == e.KeyCode)
                    {
                        listView_Connections.Items[i].Remove();
                        break;
                    }
                    else if (Keys.Return == e.KeyCode)
                    {
                        EditConnection(listView_Connections.Items[i]);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Shows the entry dialog again and again until its port is not used by an already checked
        /// item. Cancel in any round returns without adding anything. For example, with a checked
        /// item on COM5, entering COM5 warns and reopens the dialog, while an unchecked item on
        /// COM5 does not block it.
        /// </summary>
        private void NewConnection()
        {
            FormDataEntry newform = new FormDataEntry();
            ListViewItem item = null;
            bool bAlreadyUsed = false;

            do
            {
                if (DialogResult.OK != newform.ShowDialog())
                {
                    return;
                }

                string strName = newform.GetName();
                strName += " on ";
                strName += newform.GetPort();

                // Sub-item order (display text, name, pass code, port) is what EditConnection,
                // WriteList, ReadList and the port checks index into; index 3 is the port.
                item = new ListViewItem(strName, 0);
                item.SubItems.Add(newform.GetName());
                item.SubItems.Add(newform.GetPassCode());
                item.SubItems.Add(newform.GetPort());

                item.Checked = true;
                bAlreadyUsed = false;

                int nCount = listView_Connections.Items.Count;

                for (int i = 0; i < nCount; ++i)
                {
                    // Every matching checked item triggers its own warning before the dialog
                    // reopens.
                    if (item.SubItems[3].Text == listView_Connections.Items[i].SubItems[3].Text && listView_Connections.Items[i].Checked == true)
                    {
                        bAlreadyUsed = true;
                        String strMessage = String.Format(PrivoRo.Properties.Resources.ComAlreadyUsedSelect, item.SubItems[3].Text);
                        MessageBox.Show(strMessage, "VELNONOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            } while (bAlreadyUsed);
                            
            listView_Connections.Items.Add(item);
        }
        /// <summary>
        /// Deletes the stored registry port list before the dialog opens, whether the edit is then
        /// confirmed or cancelled; the false argument avoids an exception if the key is absent.
        /// SaveToRegistry rebuilds the key when the form closes. The dialog is prefilled from
        /// sub-items 1 to 3, and on OK all four texts are rewritten.
        /// </summary>
        private void EditConnection(ListViewItem item)
        {
            Registry.CurrentUser.DeleteSubKey(@"SOFTWARE\VELNONOR\VELNONORAtlServerApp\Bluetooth", false);

            FormDataEntry newform = new FormDataEntry();
            newform.SetName(item.SubItems[1].Text);
            newform.SetPassCode(item.SubItems[2].Text);
            newform.SetPort(item.SubItems[3].Text);

            if (DialogResult.OK == newform.ShowDialog())
            {
                item.SubItems[0].Text = newform.GetName();
                item.SubItems[0].Text += " on ";
                item.SubItems[0].Text += newform.GetPort();

                item.SubItems[1].Text = newform.GetName();
                item.SubItems[2].Text = newform.GetPassCode();
                item.SubItems[3].Text = newform.GetPort();

                // A checked connection moved onto a used port takes it over, as a check does.
                if (item.Checked)
                {
                    CheckForDuplicateComm(item.Index);
                }
            }
        }
        /// <summary>
        /// Opens the item's port at 115200 baud, 8 data bits, one stop bit and no parity, sends a
        /// four-byte request and waits 250 ms for a 32-byte reply, trying up to three times. A
        /// reply of any other length leads to another try, while a timeout or other exception stops
        /// at once. If the port cannot be opened, the unavailable message is shown, followed by the
        /// bad-port-or-pin message, because bOK stays false.
        /// </summary>
        private void VerifyConnection(ListViewItem item)
        {
            SerialPort serialPort = new SerialPort(item.SubItems[3].Text);
            serialPort.BaudRate = 115200;
            serialPort.DataBits = 8;
            serialPort.StopBits = StopBits.One;
            serialPort.Parity = Parity.None;
            serialPort.ReadTimeout = 5000;
            bool bOK = false;
            String strSerialNum = "Error!";
            bool bPortExists = false;

            try
            {
                serialPort.Open();
                bPortExists = true;
            }
            catch
            {
                bPortExists = false;
            }

            if (bPortExists)
            {
                // Writes touch only bytes 0 to 3 and reads fill only bytes 0 to 31, so bytes 32 to
                // 63 stay zero; the decoding below relies on that.
                byte[] arrBytes = new byte[64];

                for (int i = 0; i < 3; ++i)
                {
                    arrBytes[0] = 0x02; arrBytes[1] = 0x04; arrBytes[2] = (byte)'s'; arrBytes[3] = (byte)'y';
                    try
                    {
                        serialPort.Write(arrBytes, 0, 4);
                        Thread.Sleep(250);
                        int nNumBytesRead = serialPort.Read(arrBytes, 0, 32);

                        if (32 == nNumBytesRead)
                        {
                            //Convert the unicode reply up to its terminator to ascii
                            string str = Encoding.Unicode.GetString(arrBytes, 0, arrBytes.Length);
                            // The 64 bytes decode to 32 UTF-16 characters. Since character 16
                            // comes from the untouched zero bytes, IndexOf finds a terminator and
                            // nLength is between 0 and 16. For example, a reply starting 41 00 42
                            // 00 00 00 gives nLength 2 and the string "AB".
                            int nLength = str.IndexOf('\0');

                            for (int j = 0; j < nLength; ++j)
                            {
                                arrBytes[j] = (byte)str[j];
                            }

                            strSerialNum = Encoding.ASCII.GetString(arrBytes, 0, nLength);
                            bOK = true;
                            break;
                        }
                    }
                    catch
                    {
                        bOK = false;
                        strSerialNum = "Timeout!";
                        break;
                    }
                }
                // Reached only when Open succeeded.
                serialPort.Close();
            }
            else
            {
                MessageBox.Show(PrivoRo.Properties.Resources.ComPortUnavailable, "VELNONOR", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            if (bOK)
            {
                String strMessage = String.Format(PrivoRo.Properties.Resources.ArmFound, strSerialNum);
                MessageBox.Show(strMessage, "VELNONOR", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(PrivoRo.Properties.Resources.BadComOrPin, "VELNONOR", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// ItemCheck fires before the state changes, so the item being checked is not yet counted
        /// as checked. The duplicate-port rule runs first: unchecking another item on the same port
        /// lowers the count seen by the two-connection rule. For example, with A on COM3 and B on
        /// COM4 both checked, checking C on COM3 unchecks A and leaves two checked, so C is
        /// allowed. That unchecking raises ItemCheck for A with Unchecked, which this handler
        /// ignores.
        /// </summary>
        private void listView_Connections_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (m_bInitialized)
            {
                if (e.NewValue == CheckState.Checked)
                {
                    CheckForDuplicateComm(e.Index);

                    if (CheckForMaxConnections(e.Index))
                    {
                        e.NewValue = CheckState.Unchecked;
                    }
                }
            }
        }

        /// <summary>
        /// Starts at 1 for the item being checked and adds every other checked item. A total above
        /// 2 shows the message and returns true, and the caller then cancels the check. Example:
        /// with two others checked, the count is 3, so the check is refused. The index must be
        /// valid, or the indexer throws.
        /// </summary>
        private bool CheckForMaxConnections(int nIndexJustChecked)
        {
            bool bReturn = false;

            ListViewItem item = listView_Connections.Items[nIndexJustChecked];
            int nCount = listView_Connections.Items.Count;
            UInt32 nCheckCount = 1;

            //Always the usb port
            if (null != item)
            {
                for (int i = 0; i < nCount; ++i)
                {
                    if (item != listView_Connections.Items[i] && listView_Connections.Items[i].Checked == true)
                    {
                        nCheckCount++;
                    }
                }
            }

            if (nCheckCount > 2)
            {
                MessageBox.Show(PrivoRo.Properties.Resources.Only2Connections, "VELNONOR", MessageBoxButtons.OK, MessageBoxIcon.Information);
                bReturn = true;
            }

            return bReturn;
        }
        /// <summary>
        /// Unchecks the first other checked item on the same port, shows which port was taken over,
        /// and returns true. The loop stops there because the rules allow no second checked item on
        /// that port. Both callers ignore the result.
        /// </summary>
        private bool CheckForDuplicateComm(int nIndexJustChecked)
        {
            bool bReturn = false;

            ListViewItem item = listView_Connections.Items[nIndexJustChecked];
            int nCount = listView_Connections.Items.Count;

            if (null != item)
            {
                for (int i = 0; i < nCount; ++i)
                {
                    if (item != listView_Connections.Items[i] && item.SubItems[3].Text == listView_Connections.Items[i].SubItems[3].Text && listView_Connections.Items[i].Checked == true)
                    {
                        bReturn = true;
                        listView_Connections.Items[i].Checked = false;
                        String strMessage = String.Format(PrivoRo.Properties.Resources.ComAlreadyUsedDisable, item.SubItems[3].Text);
                        MessageBox.Show(strMessage, "VELNONOR", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    }
                }
            }

            return bReturn;
        }
        private void button_Save_Click(object sender, EventArgs e)
        {
            WriteList();
            SaveToRegistry();
        }
        private void button_Load_Click(object sender, EventArgs e)
        {
            ReadList();
        }
        /// <summary>
        /// Writes the item count, the sub-item count taken from item 0, then for each item its
        /// sub-item texts followed by "checked" or "unchecked". With two items of four sub-items
        /// each, that is 2 + 2×5 = 12 lines. An empty list deletes the file instead. If the file
        /// cannot be opened, the method returns before the server step below.
        /// </summary>
        private void WriteList()
        {
            int nCount = listView_Connections.Items.Count;

            if (nCount > 0)
            {
                int nSubItems = listView_Connections.Items[0].SubItems.Count;
                string strPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                strPath += "\\PrivoRo";

                if (!System.IO.Directory.Exists(strPath))
                {
                    System.IO.Directory.CreateDirectory(strPath);
                }
                
                strPath += "\\VelnonorBlueToothConnect.txt";

                System.IO.StreamWriter file = null;

                try
                {
                    file = new System.IO.StreamWriter(strPath);
                }
                catch
                {
                    MessageBox.Show(PrivoRo.Properties.Resources.CannotSaveChanges);

                    return;
                }

                file.WriteLine(nCount);
                file.WriteLine(nSubItems);

                for (int i = 0; i < nCount; ++i)
                {
                    for (int j = 0; j < nSubItems; ++j)
                    {
                        // The pass code never reaches the file; ReadList restores "****" in its
                        // place.
                        if (2 == j) //Handle the pass code differently
                        {
                            file.WriteLine("****");
                        }
                        else
                        {
                            file.WriteLine(listView_Connections.Items[i].SubItems[j].Text);
                        }
                    }

                    if (listView_Connections.Items[i].Checked)
                    {
                        file.WriteLine("checked");
                    }
                    else
                    {
                        file.WriteLine("unchecked");
                    }
                }

                file.Close();
            }
            else
            {
                string strPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                strPath += "\\PrivoRo";

                if (System.IO.Directory.Exists(strPath))
                {
                    strPath += "\\VelnonorBlueToothConnect.txt";
                    System.IO.File.Delete(strPath);
                }
            }

            // OpenExisting throws WaitHandleCannotBeOpenedException when no mutex by that name
            // exists. The exception is caught, so mut stays null and the step is skipped. The
            // mutex is only tested for existence and never waited on.
            System.Threading.Mutex mut = null;
            try
            {
                mut = System.Threading.Mutex.OpenExisting("VELNONORAtlServerAppMutex_{45BF1B83-DE1E-45E6-9F84-2227B22C87D0}");
            }
            catch (WaitHandleCannotBeOpenedException)
            {
            }

            if (null != mut)
            {
                 CVelnonorComInterface com = new CVelnonorComInterface();
                 if (null != com)
                 {
                     if (null == com.m_theArm)
                     {
                         com.IntializeServer();
                     }

                     for (int i = 0; i < nCount; ++i)
                     {
                         if (listView_Connections.Items[i].Checked)
                         {
                             // Dropping the first three characters turns "COM12" into 12. A text
                             // that is not a three-character prefix followed by digits makes Parse
                             // throw.
                             int nPort = Int32.Parse(listView_Connections.Items[i].SubItems[3].Text.Remove(0, 3)); //Remove 'COM' to get port number

                             // Call 800 is made for a port only when call 801 returns 0 for it.
                             if (0 == com.m_theArm.DebugFunc(0, 801, nPort))
                             {
                                 com.m_theArm.DebugFunc(0, 800, nPort);
                             }
                         }
                     }
                 }
                 mut.Close();
            }
        }
        /// <summary>
        /// Clear empties both items and columns. If the file is missing or cannot be opened, the
        /// list stays empty. Lines are read in WriteList's order: the display text, then nSubItems
        /// − 1 more sub-items, then the check word. Any word other than "checked", including null
        /// at end of file, leaves the item unchecked. Convert.ToInt32 of null gives 0, so an empty
        /// file yields no items.
        /// </summary>
        private void ReadList()
        {
            listView_Connections.Clear();

            string strPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            strPath += "\\PrivoRo\\VelnonorBlueToothConnect.txt";
            System.IO.StreamReader file = null;

            try
            {
                file = new System.IO.StreamReader(strPath);
            }
            catch
            {
                return;
            }

            int nCount = Convert.ToInt32(file.ReadLine());
            int nSubItems = Convert.ToInt32( file.ReadLine() );

            for (int i = 0; i < nCount; ++i)
            {
                ListViewItem item = new ListViewItem(file.ReadLine(), 0);

                for (int j = 0; j < nSubItems - 1; ++j)
                {
                    item.SubItems.Add(file.ReadLine());
                }

                if (file.ReadLine() == "checked")
                {
                    item.Checked = true;
                }
                else
                {
                    item.Checked = false;
                }


                listView_Connections.Items.Add(item);
            }

            file.Close();
        }
        /// <summary>
        /// Rebuilds the key from scratch each time. Value names use the list index, not a running
        /// count. For example, if items 0 and 2 are checked on COM3 and COM7, the values are
        /// BluetoothSerialPort[0]="3" and BluetoothSerialPort[2]="7", with
        /// BluetoothConnections="2". UInt32.Parse throws on a port text whose remainder is not a
        /// non-negative number.
        /// </summary>
        private void SaveToRegistry()
        {
            Registry.CurrentUser.DeleteSubKey(@"SOFTWARE\VELNONOR\VELNONORAtlServerApp\Bluetooth", false);
            RegistryKey theArm = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\VELNONOR\VELNONORAtlServerApp\Bluetooth");
            
            int nConnectionCount = 0;
            int nCount = listView_Connections.Items.Count;
            if (nCount > 0)
            {
                for (int i = 0; i < nCount; ++i)
                {
                    if (listView_Connections.Items[i].Checked)
                    {
                        string str = String.Format("BluetoothSerialPort[{0}]", i);
                        UInt32 nPort = UInt32.Parse(listView_Connections.Items[i].SubItems[3].Text.Remove(0, 3));

                        theArm.SetValue(str, nPort.ToString());
                        ++nConnectionCount;
                    }
                }
            }

            theArm.SetValue("BluetoothConnections", nConnectionCount.ToString());
            theArm.Close();
        }

        /// <summary>
        /// Runs on every close, including button_Close. The file is written, and the server
        /// notified, before the registry is rebuilt.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            WriteList();
            SaveToRegistry();
        }

        private void button_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

    }
}
