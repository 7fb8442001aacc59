/*
 * Drives Form1's connection list: adding through button1 and FormDataEntry, testing a port from
 * the dialog or the right-click menu, editing, deleting, checking, and saving on close. xUnit
 * builds a new instance for each test, so the constructor's deletion of the list file starts every
 * test with no list unless it writes one with SaveList. Port reaches a device that answers with
 * Serial, Echo only sends back what it gets, and COM99 does not exist.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using PrivoRo;
using Xunit;
using static Desktop;

[Collection("Desktop")]
public class ConnectionListTests
{
    public ConnectionListTests()
    {
        File.Delete(ListFile);
    }

    private static void Fill(FormDataEntry dialog, string sName, string sPort)
    {
        Find<TextBox>(dialog, "textBox_Name").Text = sName;
        Find<ComboBox>(dialog, "comboBox_Port").Text = sPort;
    }

    [Fact]
    public void NewAddsACheckedConnectionOnceItsLinkAnswersAndRefusesItsPortTwice()
    {
        Run(() =>
        {
            Form1 form = new Form1();
            form.Show();
            // The first answer adds Arm on Port; the second tries Port again under another name
            // and is refused, and the third cancels the dialog that remains, so the second click
            // on button1 returns.
            using (Dialogs dialogs = new Dialogs(
                d => { Fill(d, "Arm", Port); Click(d, "button_Ok"); },
                d => { Fill(d, "Other", Port); Click(d, "button_Ok"); },
                d => Click(d, "button_Cancel")))
            {
                Click(form, "button1");
                Click(form, "button1");
                Assert.Equal(new[] { Text("ComAlreadyUsedSelect", Port) }, dialogs.Messages);
            }

            ListViewItem item = List(form).Items.Cast<ListViewItem>().Single();
            Assert.True(item.Checked);
            // The columns are the item text, the name, the pass code column and the port; a new
            // connection shows velnonor there, while an item read from a list file shows ****.
            Assert.Equal(new[] { "Arm on COM7", "Arm", "velnonor", Port }, item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
            form.Dispose();
        });
    }

    [Fact]
    public void TheDialogsTestAndOkReportAPortThatIsMissingOrGivesNoSerialNumberAndOkKeepsTheDialogOpen()
    {
        bool bStillOpen = false;
        Run(() =>
        {
            using (Dialogs dialogs = new Dialogs(d =>
            {
                // COM99 is missing: Test reports ComPortUnavailable, and OK reports it again and
                // leaves the dialog visible, which bStillOpen records.
                Fill(d, "Arm", "COM99");
                Click(d, "button_Test");
                Click(d, "button_Ok");
                bStillOpen = d.Visible;
                // Echo opens but gives back only what it is sent, with no serial number, and that
                // gives BadComOrPin.
                Fill(d, "Arm", Echo);
                Click(d, "button_Test");
                Click(d, "button_Cancel");
            }))
            {
                new FormDataEntry().ShowDialog();
                // The dialog says BadComOrPin only for a port that opened and gave no answer.
                Assert.Equal(new[] { Text("ComPortUnavailable"), Text("ComPortUnavailable"), Text("BadComOrPin") }, dialogs.Messages);
            }
        });
        Assert.True(bStillOpen);
    }

    [Fact]
    public void TestInTheMenuReportsTheArmsSerialNumberOrTheMissingPort()
    {
        SaveList("Arm", Port, true, "Gone", "COM99", false);
        Run(() =>
        {
            Form1 form = new Form1();
            form.Show();
            using (Dialogs dialogs = new Dialogs())
            {
                Menu(form, 0, "Menu_Test");
                Menu(form, 1, "Menu_Test");
                // From the menu the missing port gives two messages, ComPortUnavailable and then
                // BadComOrPin, while the dialog's Test gave only the first.
                Assert.Equal(new[] { Text("ArmFound", Serial), Text("ComPortUnavailable"), Text("BadComOrPin") }, dialogs.Messages);
            }
            form.Dispose();
        });
    }

    [Fact]
    public void EditByDoubleClickReturnOrMenuOpensTheDialogFilledInAndOkUpdatesTheItem()
    {
        SaveList("Arm", Port, true, "Spare", "COM8", true);
        Run(() =>
        {
            Form1 form = new Form1();
            form.Show();
            ListViewItem item = List(form).Items[0];
            item.Selected = true;
            string[] shownNames = new string[3];
            // Each answer records the name the dialog opened with, so the three ways of editing
            // item 0 must show Arm, then One, then Two, as the previous edit left it; the fourth
            // answer is for item 1.
            using (Dialogs dialogs = new Dialogs(
                d => { shownNames[0] = Find<TextBox>(d, "textBox_Name").Text; Fill(d, "One", Port); Click(d, "button_Ok"); },
                d => { shownNames[1] = Find<TextBox>(d, "textBox_Name").Text; Fill(d, "Two", Port); Click(d, "button_Ok"); },
                d => { shownNames[2] = Find<TextBox>(d, "textBox_Name").Text; Fill(d, "Three", Port); Click(d, "button_Ok"); },
                d => { Fill(d, "Spare", Port); Click(d, "button_Ok"); }))
            {
                Raise(List(form), "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                Raise(List(form), "OnKeyDown", new KeyEventArgs(Keys.Return));
                Menu(form, 0, "Menu_Edit");
                Assert.Empty(dialogs.Messages);

                // A checked connection edited onto the port of another checked one takes it over.
                Menu(form, 1, "Menu_Edit");
                // Spare on COM8 was checked, so moving it to Port unchecks Three and leaves item 1
                // the only checked connection.
                Assert.Equal(new[] { Text("ComAlreadyUsedDisable", Port) }, dialogs.Messages);
            }

            Assert.Equal(new[] { "Arm", "One", "Two" }, shownNames);
            // The edited item keeps **** in the pass code column, and its text follows the new
            // name and port.
            Assert.Equal(new[] { "Three on COM7", "Three", "****", Port }, item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
            Assert.Equal(new[] { false, true }, List(form).Items.Cast<ListViewItem>().Select(i => i.Checked));
            form.Dispose();
        });
    }

    [Fact]
    public void DeleteByTheKeyOrTheMenuRemovesTheItem()
    {
        SaveList("Arm", Port, true, "Spare", "COM8", false);
        Run(() =>
        {
            Form1 form = new Form1();
            form.Show();
            List(form).Items[0].Selected = true;
            // Delete removes the selected first item; the menu then deletes Spare, now at index 0.
            Raise(List(form), "OnKeyDown", new KeyEventArgs(Keys.Delete));
            Assert.Equal("Spare on COM8", List(form).Items.Cast<ListViewItem>().Single().Text);
            Menu(form, 0, "Menu_Delete");
            Assert.Empty(List(form).Items);
            form.Dispose();
        });
    }

    [Fact]
    public void ACheckOnAUsedPortUnchecksTheOtherAndAThirdCheckIsRefused()
    {
        SaveList("A", Port, true, "B", "COM8", true, "C", "COM9", false, "D", Port, false);
        Run(() =>
        {
            Form1 form = new Form1();
            form.Show();
            ListViewItem[] items = List(form).Items.Cast<ListViewItem>().ToArray();
            // Mono's ListViewItem.Checked sets the item whatever NewValue the handlers leave, so
            // the refusal is read from the event as it leaves the program's handler.
            List<string> decisions = new List<string>();
            List(form).ItemCheck += (s, e) => decisions.Add(e.Index + ":" + e.NewValue);
            using (Dialogs dialogs = new Dialogs())
            {
                Raise(List(form), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                // Checking D takes Port from A: the program unchecks A inside D's check, so
                // 0:Unchecked is recorded before 3:Checked. B and D are then the two checked, so
                // checking C is refused with Only2Connections and recorded as 2:Unchecked.
                items[3].Checked = true;
                items[2].Checked = true;
                Assert.Equal(new[] { Text("ComAlreadyUsedDisable", Port), Text("Only2Connections") }, dialogs.Messages);
            }
            Assert.Equal(new[] { "0:Unchecked", "3:Checked", "2:Unchecked" }, decisions);
            Assert.False(items[0].Checked);
            Assert.True(items[3].Checked);
            form.Dispose();
        });
    }

    [Fact]
    public void UncheckingOneOfTwoCheckedConnectionsOnAPortLeavesTheOtherChecked()
    {
        // Two checked connections on one port, as a list file can hold them.
        SaveList("A", Port, true, "B", Port, true);
        Run(() =>
        {
            Form1 form = new Form1();
            form.Show();
            ListViewItem[] items = List(form).Items.Cast<ListViewItem>().ToArray();
            using (Dialogs dialogs = new Dialogs())
            {
                Raise(List(form), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                // Unchecking A gives no message, and the port rule does not uncheck B with it.
                items[0].Checked = false;
                Assert.Empty(dialogs.Messages);
            }
            Assert.True(items[1].Checked);
            form.Dispose();
        });
    }

    [Fact]
    public void CloseSavesTheListAndTheCheckedPortsAndTheNextStartShowsThem()
    {
        SaveList("Spare", "COM8", false);
        Run(() =>
        {
            Form1 form = new Form1();
            form.Show();
            using (new Dialogs(d => { Fill(d, "Arm", Port); Click(d, "button_Ok"); }))
            {
                Click(form, "button1");
            }
            Click(form, "button_Close");
            // The file starts with the count 2 and the same 4 that SaveList writes, then five
            // lines per item in list order; the added Arm is saved with **** as its pass code.
            Assert.Equal(new[] { "2", "4", "Spare on COM8", "Spare", "****", "COM8", "unchecked", "Arm on COM7", "Arm", "****", Port, "checked" }, File.ReadAllLines(ListFile));
            RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\VELNONOR\VELNONORAtlServerApp\Bluetooth");
            // Only the checked Port goes to the registry: its number 7 as BluetoothSerialPort[1],
            // and 1 as the count of connections.
            Assert.Equal(new[] { "BluetoothSerialPort[1]", "BluetoothConnections" }, key.GetValueNames());
            Assert.Equal("7", key.GetValue("BluetoothSerialPort[1]"));
            Assert.Equal("1", key.GetValue("BluetoothConnections"));

            form = new Form1();
            form.Show();
            Assert.Equal(new[] { "Spare on COM8", "Arm on COM7" }, List(form).Items.Cast<ListViewItem>().Select(i => i.Text));
            Assert.Equal(new[] { false, true }, List(form).Items.Cast<ListViewItem>().Select(i => i.Checked));
            // Closing with an empty list deletes the list file instead of writing an empty one.
            List(form).Items.Clear();
            form.Close();
            Assert.False(File.Exists(ListFile));
        });
    }
}
