// Test helpers: the device that tests/run lays out (its root in SA_DEVICE, HOME and
// MONO_REGISTRY_PATH inside it), the program's windows run on a thread of their own, and the
// answers to the program's dialogs.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Device
{
    public static readonly string Root = Environment.GetEnvironmentVariable("SA_DEVICE");
    public static string Install { get { return Path.Combine(Root, "Program Files", "SlidingAlbums"); } }
    public static string Music { get { return Path.Combine(Root, "Storage Card", "Music"); } }

    /// <summary>Texts of the message boxes and changelogs shown so far.</summary>
    public static readonly List<string> Messages = new List<string>();
    /// <summary>The button that message boxes get: "" for the default one, else its text.</summary>
    public static string Answer = "";

    static Device()
    {
        if (Root == null)
            throw new InvalidOperationException("run the tests with tests/run, which lays out the device");
        Directory.SetCurrentDirectory(Root);
        SlidingAlbums.Program.ProgramPath = Install;
        SlidingAlbums.Language.Language.LoadLang();
        new Thread(AnswerDialogs) { IsBackground = true }.Start();
    }

    /// <summary>Starts a test on the device: settings and messages as a new user has them.</summary>
    public static void Reset()
    {
        lock (Messages) Messages.Clear();
        Answer = "";
        Registry.CurrentUser.DeleteSubKeyTree(@"Software\SlidingAlbums", false);
        Registry.CurrentUser.CreateSubKey(@"Software\SlidingAlbums").Close();
    }

    public static string[] Shown()
    {
        lock (Messages) return Messages.ToArray();
    }

    public static void SetUser(string name, object value)
    {
        using (RegistryKey k = Registry.CurrentUser.CreateSubKey(@"Software\SlidingAlbums")) k.SetValue(name, value);
    }

    static void AnswerDialogs()
    {
        while (true)
        {
            Thread.Sleep(50);
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                string type = f.GetType().Name;
                if (type != "MessageBoxForm" && type != "Changelog")
                    continue;
                string text = type == "Changelog" ? f.Controls.OfType<TextBox>().First().Text
                    : (string)f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(f);
                lock (Messages) Messages.Add(text);
                f.BeginInvoke((Action)(() =>
                {
                    if (type == "Changelog")
                        f.Close();
                    else
                        (Answer == "" ? f.AcceptButton : f.Controls.OfType<Button>().First(b => b.Text == Answer)).PerformClick();
                }));
                Thread.Sleep(300);
            }
        }
    }

    /// <summary>
    /// Runs the action on a thread of its own, as a window's thread, and closes what it left open.
    /// </summary>
    public static void OnUiThread(Action action)
    {
        Exception error = null;
        Thread t = new Thread(() =>
        {
            try { action(); }
            catch (Exception e) { error = e; }
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                f.Close();
            Application.DoEvents();
        });
        t.SetApartmentState(ApartmentState.STA);
        t.Start();
        Assert.True(t.Join(TimeSpan.FromSeconds(120)), "the window's thread did not end");
        if (error != null)
            throw new Exception("on the window's thread: " + error.Message, error);
    }

    /// <summary>A click on the control, as the user's.</summary>
    public static void Click(Control control)
    {
        typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
    }

    /// <summary>Handles the window's messages until done() holds.</summary>
    public static void Pump(Func<bool> done, int seconds = 60)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!done())
        {
            Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out");
            Application.DoEvents();
            Thread.Sleep(20);
        }
    }

    /// <summary>Runs a program of the install under Mono on the device, as device/device.sh does.</summary>
    public static string Run(string program, params string[] args)
    {
        ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(Install, program) + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            WorkingDirectory = Root,
        };
        using (Process p = Process.Start(start))
        {
            string output = p.StandardOutput.ReadToEnd();
            Assert.True(p.WaitForExit(120000), program + " did not end");
            return output;
        }
    }
}
