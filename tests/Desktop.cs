using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using PrivoRo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the Windows Forms tests share: the NordvikArm stand-in behind the port COM7 in the working
/// folder, as the README's start command sets it up, a port COM6 that only echoes, and ways to
/// drive the program's windows.
/// </summary>
public class Desktop : IDisposable
{
    public const string Port = "COM7";
    public const string Echo = "COM6";
    public const string Serial = "NA0701234";
    private readonly Process[] m_links;

    public Desktop()
    {
        string standIn = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "nordvikarm");
        m_links = new[] { Link(Port, standIn + " " + Serial), Link(Echo, "cat") };
    }

    private static Process Link(string sPort, string sProgram)
    {
        Process link = Process.Start(new ProcessStartInfo("socat", "pty,link=" + sPort + ",raw,echo=0 \"EXEC:" + sProgram + "\"") { UseShellExecute = false });
        for (int i = 0; i < 50 && !File.Exists(sPort); ++i)
        {
            Thread.Sleep(100);
        }
        return link;
    }

    public void Dispose()
    {
        foreach (Process link in m_links)
        {
            link.Kill();
        }
    }

    public static string Text(string sName, params object[] args)
    {
        return string.Format(new ResourceManager("PrivoRo.Properties.Resources", typeof(Form1).Assembly).GetString(sName), args);
    }

    public static string ListFile
    {
        get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PrivoRo", "VelnonorBlueToothConnect.txt"); }
    }

    /// <summary>
    /// Writes the list file that Form1 reads at start: "name on port", name, pass code, port, and
    /// checked or unchecked for each of the given name, port and check triples.
    /// </summary>
    public static void SaveList(params object[] items)
    {
        List<string> lines = new List<string> { (items.Length / 3).ToString(), "4" };
        for (int i = 0; i < items.Length; i += 3)
        {
            lines.AddRange(new[] { items[i] + " on " + items[i + 1], (string)items[i], "****", (string)items[i + 1], (bool)items[i + 2] ? "checked" : "unchecked" });
        }
        Directory.CreateDirectory(Path.GetDirectoryName(ListFile));
        File.WriteAllLines(ListFile, lines);
    }

    /// <summary>
    /// Runs a test's body on a thread of its own, as Windows Forms wants, and fails it if it
    /// throws or hangs.
    /// </summary>
    public static void Run(Action body)
    {
        Exception failure = null;
        Thread thread = new Thread(() =>
        {
            try { body(); }
            catch (Exception e) { failure = e; }
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        Assert.True(thread.Join(TimeSpan.FromMinutes(2)), "the windows did not close");
        if (null != failure)
        {
            throw new Exception("The test's body failed", failure);
        }
    }

    public static T Find<T>(Control parent, string sName) where T : Control
    {
        return (T)parent.Controls.Find(sName, true)[0];
    }

    public static void Click(Control parent, string sName)
    {
        Find<Button>(parent, sName).PerformClick();
    }

    /// <summary>
    /// Raises a control's event as a user's mouse or key would, through its protected On method.
    /// </summary>
    public static void Raise(Control control, string sMethod, EventArgs e)
    {
        typeof(Control).GetMethod(sMethod, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
    }

    public static ListView List(Form1 form)
    {
        return Find<ListView>(form, "listView_Connections");
    }

    /// <summary>
    /// Selects the item and chooses an entry of the menu that a right click on the list builds.
    /// </summary>
    public static void Menu(Form1 form, int nItem, string sEntry)
    {
        List(form).Items[nItem].Selected = true;
        Raise(List(form), "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
        form.ContextMenu.MenuItems.Cast<MenuItem>().First(m => m.Text == Text(sEntry)).PerformClick();
    }
}

[CollectionDefinition("Desktop")]
public class DesktopCollection : ICollectionFixture<Desktop>
{
}

/// <summary>
/// Answers the modal windows that open while a test drives the program, from a Windows Forms
/// timer: each message box is read into Messages and closed, and each FormDataEntry shown goes
/// to the next answer.
/// </summary>
public class Dialogs : IDisposable
{
    private static readonly FieldInfo s_messageText = typeof(Form).Assembly.GetType("System.Windows.Forms.MessageBox+MessageBoxForm").GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
    public readonly List<string> Messages = new List<string>();
    public Exception Failure;
    private readonly Queue<Action<FormDataEntry>> m_answers;
    private readonly HashSet<Form> m_answered = new HashSet<Form>();
    private readonly System.Windows.Forms.Timer m_timer = new System.Windows.Forms.Timer { Interval = 50 };

    public Dialogs(params Action<FormDataEntry>[] answers)
    {
        m_answers = new Queue<Action<FormDataEntry>>(answers);
        m_timer.Tick += delegate { Answer(); };
        m_timer.Start();
    }

    private void Answer()
    {
        // A window that was hidden may be shown again, and then needs another answer.
        m_answered.RemoveWhere(f => !f.Visible);
        Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
        if (null == top || !m_answered.Add(top))
        {
            return;
        }

        // The answer is posted, so that the timer goes on while it opens windows of its own.
        FormDataEntry dialog = top as FormDataEntry;
        if (null != dialog)
        {
            Action<FormDataEntry> answer = m_answers.Count > 0 ? m_answers.Dequeue() : null;
            dialog.BeginInvoke((MethodInvoker)delegate
            {
                try { answer(dialog); }
                catch (Exception e) { Failure = Failure ?? e; dialog.DialogResult = DialogResult.Cancel; }
            });
        }
        else if (s_messageText.DeclaringType.IsInstanceOfType(top))
        {
            Messages.Add((string)s_messageText.GetValue(top));
            top.BeginInvoke((MethodInvoker)delegate { top.DialogResult = DialogResult.OK; });
        }
    }

    public void Dispose()
    {
        m_timer.Dispose();
        if (null != Failure)
        {
            throw new Exception("An answer failed", Failure);
        }
    }
}
