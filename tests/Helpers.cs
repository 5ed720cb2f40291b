using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MECG;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The Test Unit stand-in (stubs/ecgunit) in a folder of its own, where the program then starts.
class Unit : IDisposable
{
    public static readonly string Root = FindRoot();
    /// <summary>
    /// A fresh folder per Unit, so files from one test never reach another.
    /// </summary>
    public readonly string Dir = Path.Combine(Path.GetTempPath(), "mecg-" + Guid.NewGuid().ToString("N"));
    readonly Process process;

    public Unit(string id = "MEG5", string serial = "2013001")
    {
        Directory.CreateDirectory(Dir);
        // exec makes the killed process python itself rather than a bash wrapper. Its output is
        // what Events reads.
        process = Process.Start(new ProcessStartInfo("bash", string.Format(
            "-c 'exec python3 \"{0}/stubs/ecgunit/ecgunit.py\" --id {1} --serial {2} > unit.log'", Root, id, serial))
        { WorkingDirectory = Dir, UseShellExecute = false });
        // Relative paths of the program and of the tests resolve inside Dir.
        Environment.CurrentDirectory = Dir;
        // The first printed line shows the unit is ready.
        Wait(() => Events.Length > 0, 5000);
    }

    // What the stand-in printed: one event a line ("start 1000 5", "stop", "late 300", ...).
    public string[] Events
    {
        // The log may not exist yet or may be in use; either case reads as no events.
        get { try { return File.ReadAllLines(Path.Combine(Dir, "unit.log")); } catch (IOException) { return new string[0]; } }
    }

    public bool Has(string evt) { return Events.Contains(evt); }

    public List<int[]> Rows()
    {
        string csv = Path.Combine(Dir, "unit.csv");
        return File.ReadAllLines(csv).Select(l => l.Split(',').Select(int.Parse).ToArray()).ToList();
    }

    public void Dispose()
    {
        // ToList first, because disposing a form changes OpenForms.
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
        try { process.Kill(); } catch { }
    }

    static string FindRoot()
    {
        string d = AppDomain.CurrentDomain.BaseDirectory;
        while (!Directory.Exists(Path.Combine(d, "stubs"))) d = Path.GetDirectoryName(d);
        return d;
    }

    // Runs the message loop until the condition holds; fails after the time out.
    public static void Wait(Func<bool> condition, int ms = 10000)
    {
        Stopwatch sw = Stopwatch.StartNew();
        while (!condition())
        {
            // The check is inside the loop, so a condition that never holds fails the test instead
            // of hanging it.
            Assert.True(sw.ElapsedMilliseconds < ms, "timed out");
            Application.DoEvents();
            Thread.Sleep(5);
        }
    }

    public static void Pump(int ms)
    {
        Stopwatch sw = Stopwatch.StartNew();
        while (sw.ElapsedMilliseconds < ms) { Application.DoEvents(); Thread.Sleep(5); }
    }

    // Answers the next modal window (dialog, file dialog or message box) that the program opens;
    // disposing the timer returned stops waiting for it.
    public static System.Windows.Forms.Timer Answer(Action<Form> answer)
    {
        List<Form> before = Application.OpenForms.Cast<Form>().ToList();
        System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 100 };
        t.Tick += (s, e) =>
        {
            // Only a modal form opened after this call counts; the newest wins.
            Form f = Application.OpenForms.Cast<Form>().LastOrDefault(o => o.Modal && !before.Contains(o));
            if (f == null) return;
            // Stopping first makes the answer run once.
            t.Stop();
            // BeginInvoke runs the answer from the modal form's own loop after the tick returns.
            f.BeginInvoke(answer, f);
        };
        t.Start();
        return t;
    }

    // Types a path into a file dialog and presses Open; then answers the next window with next.
    public static void OpenFile(string path, Action<Form> next = null)
    {
        Answer(f =>
        {
            // next must be registered before Open is pressed, as Open may show the next window at
            // once.
            if (next != null) Answer(next);
            // The file-name box is found by its filter text, which starts with "*".
            All(f).OfType<ComboBox>().First(c => c.Text.StartsWith("*")).Text = path;
            // "&" marks the access key in a button's text.
            All(f).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
        });
    }

    public static IEnumerable<Control> All(Control c)
    {
        foreach (Control child in c.Controls)
        {
            yield return child;
            foreach (Control g in All(child)) yield return g;
        }
    }

    public static T Get<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
    }

    public static object Call(object o, string name, params object[] args)
    {
        return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(o, args);
    }

    // Clicks a button of a form as a user would.
    public static void Click(object form, string button)
    {
        Get<Button>(form, button).PerformClick();
    }

    public static MainECGForm Start()
    {
        MainECGForm mf = new MainECGForm();
        mf.Show();
        // Lets the form's load and first shown handlers run.
        Pump(100);
        return mf;
    }
}
