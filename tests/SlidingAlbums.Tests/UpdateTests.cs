/*
 * Runs the program's update check against an UpdateServer process started under mono on a free
 * loopback port, serving packages from a temporary folder laid out as
 * SlidingAlbums\kind\version.slidaddon. The constructor picks the port and points the default web
 * proxy at it, and Dispose kills the server and clears the proxy. Every line the server prints is
 * collected in served, which tests watch to know it is up and has answered.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

/// <summary>Check update: the update client against the update server stand-in.</summary>
public class UpdateTests : IDisposable
{
    readonly string packages = Path.Combine(Path.GetTempPath(), "sa-packages-" + Guid.NewGuid().ToString("N"));
    readonly List<string> served = new List<string>();
    Process server;
    int port;

    public UpdateTests()
    {
        Device.Reset();
        File.Delete(Path.Combine(Device.Install, "update.slidaddon"));
        // Port 0 lets the system choose a free port; the listener is stopped again so that the
        // server process can bind that port.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        // What http_proxy does for the program: the service's fixed address goes to this machine.
        WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
    }

    public void Dispose()
    {
        if (server != null && !server.HasExited) server.Kill();
        WebRequest.DefaultWebProxy = null;
    }

    /// <summary>A package as the server holds it: a zip with update.slid.</summary>
    string Package(string kind, string version)
    {
        string path = Path.Combine(packages, "SlidingAlbums", kind, version + ".slidaddon");
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
        using (StreamWriter w = new StreamWriter(zip.CreateEntry("update.slid").Open()))
            w.Write(version + "\n[English]\nNew.\n");
        return path;
    }

    void StartServer()
    {
        server = Process.Start(new ProcessStartInfo("mono", "\"" + typeof(UpdateServer).Assembly.Location + "\" \"" + packages + "\" " + port)
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
        });
        server.OutputDataReceived += (s, e) => { lock (served) served.Add(e.Data); };
        server.BeginOutputReadLine();
        // The server's first output line is taken as the sign that it is listening.
        Device.Pump(() => { lock (served) return served.Count > 0; }, 20);
    }

    static void CheckUpdate()
    {
        Device.OnUiThread(() => MainWindowTests.Item(MainWindowTests.NewWindow(), 1, 1).PerformClick());
    }

    [Fact]
    public void CheckUpdateAsksAndDownloadsThePackageOnYes()
    {
        string package = Package("Stabilna", "9.0.0.0");
        StartServer();
        CheckUpdate();
        // The package's version is newer, so the question is shown; the update is downloaded byte
        // for byte on the default answer.
        Assert.Equal("There's a new update to version 9.0.0.0 available. Do you want to install it now?", Device.Shown()[0]);
        Assert.Equal(File.ReadAllBytes(package), File.ReadAllBytes(Path.Combine(Device.Install, "update.slidaddon")));
    }

    [Fact]
    public void CheckUpdateWithNoNewerPackageSaysThereIsNone()
    {
        // The only newer package is a Testowa one, and TestingVersions is left unset here.
        Package("Stabilna", "1.0.0.0");
        Package("Testowa", "9.0.0.0");
        StartServer();
        CheckUpdate();
        Assert.Equal(new[] { "There's no new update available. Try again later." }, Device.Shown());
    }

    [Fact]
    public void CheckUpdateWithTheServerStoppedSaysItCannotConnect()
    {
        // No server is started, so nothing listens on the proxy's port.
        CheckUpdate();
        Assert.Equal(new[] { "Couldn't connect to the update server." }, Device.Shown());
    }

    [Fact]
    public void StartupCheckAsksOnlyWhenThereIsAnUpdate()
    {
        Device.SetUser("Updates", 1);
        Device.SetUser("TestingVersions", 1);
        Package("Stabilna", "9.0.0.0");
        StartServer();
        Device.OnUiThread(() =>
        {
            MainWindowTests.NewWindow();
            // A second output line means a request was answered; the sleep gives the window time
            // to show anything it would.
            Device.Pump(() => { lock (served) return served.Count > 1; });
            Thread.Sleep(1000);
        });
        Assert.Empty(Device.Shown());

        // With TestingVersions on, the newer Testowa package is what makes the startup check ask.
        Package("Testowa", "9.0.0.0");
        Device.Answer = "No";
        Device.OnUiThread(() =>
        {
            MainWindowTests.NewWindow();
            Device.Pump(() => Device.Shown().Length > 0);
        });
        Assert.Contains("9.0.0.0", Device.Shown().Single());
    }
}
