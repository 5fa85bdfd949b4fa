// Stand-in for OpenNETCF.ToolHelp.ProcessEntry (the phone's process list) over
// System.Diagnostics.Process. A program run by mono is named by its assembly's file name, as
// the phone names it by its exe.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace OpenNETCF.ToolHelp
{
    public class ProcessEntry
    {
        private readonly Process process;
        private ProcessEntry(Process process, string exeFile) { this.process = process; ExeFile = exeFile; }

        public string ExeFile { get; private set; }

        public static ProcessEntry[] GetProcesses()
        {
            return Process.GetProcesses().Select(p => new ProcessEntry(p, ExeFileOf(p))).ToArray();
        }

        public void Kill() { process.Kill(); }

        private static string ExeFileOf(Process p)
        {
            string[] args;
            try { args = File.ReadAllText("/proc/" + p.Id + "/cmdline").Split(new[] { '\0' }, StringSplitOptions.RemoveEmptyEntries); }
            catch { return p.ProcessName + ".exe"; }
            if (args.Length == 0) return p.ProcessName + ".exe";
            if (!Path.GetFileName(args[0]).StartsWith("mono")) return Path.GetFileName(args[0]);
            string assembly = args.Skip(1).FirstOrDefault(a => a.EndsWith(".exe", StringComparison.OrdinalIgnoreCase));
            return assembly == null ? Path.GetFileName(args[0]) : Path.GetFileName(assembly.Replace('\\', '/'));
        }
    }
}
