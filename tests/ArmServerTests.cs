/*
 * Drives FormDataEntry's Advanced view and Form1's closing against ConnectPoint, whose static Arms
 * list each test replaces first, since every ConnectPoint reads that one list. Bodies run through
 * Desktop.Run, and Dialogs answers each data entry window in turn and records every message box.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PrivoRo;
using VELNONORAtlServerApp;
using Xunit;
using static Desktop;

[Collection("Desktop")]
public class ArmServerTests
{
    private const string Address = "00:80:25:0A:12:34";

    /// <summary>
    /// Every arm reports Serial, the number that the device behind Port answers with; the handle
    /// varies so that two arms can be attached at once.
    /// </summary>
    private static Arm BluetoothArm(int nHandle)
    {
        return new Arm { Handle = nHandle, SerialNumber = Serial, FirmwareMajor = 5, FirmwareMinor = 210, BluetoothAddress = Address, Pin = "1234" };
    }

    [Fact]
    public void AdvancedShowsTheArmsBluetoothDataInTheGrownWindowAndShrinksItAgain()
    {
        ConnectPoint.Arms = new List<Arm> { BluetoothArm(1) };
        string[] shown = null;
        Size compact = Size.Empty, grown = Size.Empty, shrunk = Size.Empty;
        Run(() =>
        {
            using (Dialogs dialogs = new Dialogs(d =>
            {
                compact = d.Size;
                Click(d, "button_Advanced");
                grown = d.Size;
                Click(d, "button_GetSerialNumber");
                shown = new[] { Find<Label>(d, "label_Address").Text, Find<Label>(d, "label_SerialNumber").Text, Find<TextBox>(d, "textBox_PassCode").Text, Find<TextBox>(d, "textBox_Name").Text };
                Click(d, "button_Advanced");
                shrunk = d.Size;
                Click(d, "button_Cancel");
            }))
            {
                new FormDataEntry().ShowDialog();
                Assert.Empty(dialogs.Messages);
            }
        });
        // The grown window shows the arm's address and serial number, its pin as the pass code and
        // the serial number again as the name.
        Assert.Equal(new[] { Address, Serial, "1234", Serial }, shown);
        Assert.True(grown.Height > compact.Height);
        Assert.Equal(compact, shrunk);
    }

    [Fact]
    public void AdvancedTellsWhyItCannotReadTheArmAndEnablesTestAndAdvancedAgain()
    {
        Arm oldFirmware = BluetoothArm(1);
        oldFirmware.FirmwareMinor = 199;
        Arm noBluetooth = BluetoothArm(1);
        noBluetooth.BluetoothAddress = null;
        // One case per refusal: two arms on USB, firmware 5.199 where 5.210 passes, no arm, and an
        // arm without a Bluetooth address; each gives exactly its one message.
        var cases = new[]
        {
            new { Arms = new[] { BluetoothArm(1), BluetoothArm(2) }, Message = Text("OnlyOneUsbConnection", 2) },
            new { Arms = new[] { oldFirmware }, Message = Text("BluetoothNotSupported") },
            new { Arms = new Arm[0], Message = Text("BluetoothEquippedArm") },
            new { Arms = new[] { noBluetooth }, Message = Text("ErrorGettingAdvInfo") },
        };
        foreach (var c in cases)
        {
            ConnectPoint.Arms = new List<Arm>(c.Arms);
            bool[] enabled = null;
            Run(() =>
            {
                using (Dialogs dialogs = new Dialogs(d =>
                {
                    Click(d, "button_Advanced");
                    enabled = new[] { Find<Button>(d, "button_Test").Enabled, Find<Button>(d, "button_Advanced").Enabled };
                    Click(d, "button_Cancel");
                }))
                {
                    new FormDataEntry().ShowDialog();
                    Assert.Equal(new[] { c.Message }, dialogs.Messages);
                }
            });
            Assert.Equal(new[] { true, true }, enabled);
        }
    }

    [Fact]
    public void OkWritesAChangedPinToTheArmAndCancelWritesNothing()
    {
        ConnectPoint.Arms = new List<Arm> { BluetoothArm(1) };
        string[] pins = new string[2];
        Run(() =>
        {
            // The first answer picks Port so that OK finds an answering arm and closes; the second
            // changes the pin and cancels, and the third only reads it.
            using (new Dialogs(
                d => { Find<ComboBox>(d, "comboBox_Port").Text = Port; Click(d, "button_Advanced"); Find<TextBox>(d, "textBox_PassCode").Text = "4321"; Click(d, "button_Ok"); },
                d => { Click(d, "button_Advanced"); pins[0] = Find<TextBox>(d, "textBox_PassCode").Text; Find<TextBox>(d, "textBox_PassCode").Text = "9999"; Click(d, "button_Cancel"); },
                d => { Click(d, "button_Advanced"); pins[1] = Find<TextBox>(d, "textBox_PassCode").Text; Click(d, "button_Cancel"); }))
            {
                Assert.Equal(DialogResult.OK, new FormDataEntry().ShowDialog());
                new FormDataEntry().ShowDialog();
                new FormDataEntry().ShowDialog();
            }
        });
        // Both later dialogs read 4321: OK wrote the pin to the arm and Cancel left 9999
        // unwritten.
        Assert.Equal(new[] { "4321", "4321" }, pins);
    }

    [Fact]
    public void CloseHandsEachCheckedPortToTheRunningServerOnce()
    {
        // Constructing a ConnectPoint takes the named server mutex that the program looks for
        // before it hands over ports.
        new ConnectPoint();
        ConnectPoint.OpenBluetoothPorts = new List<int> { 8 };
        SaveList("A", Port, true, "B", "COM8", true, "C", "COM9", false);
        Run(() =>
        {
            Form1 form = new Form1();
            form.Show();
            form.Close();
        });
        // Port 8 was open already and is not opened again, COM7 is opened and added after it, and
        // the unchecked COM9 is not handed over.
        Assert.Equal(new[] { 8, 7 }, ConnectPoint.OpenBluetoothPorts);
    }
}
