using System;
using System.IO;
using Microsoft.Win32;

namespace SSD_Scope.Tests
{
    /// <summary>
    /// The stand-ins' world for a test (folders from test.runsettings): host description, stand-in log, registries
    /// </summary>
    static class StandIns
    {
        public const string Header = "os Microsoft Windows 10 Pro\nwindows C:\\Windows\nx64 1\n";
        /// <summary>
        /// The home, registry, volumes and tmp folders under Root are cleared when the class
        /// starts.
        /// </summary>
        public static readonly string Root = Path.GetDirectoryName(Environment.GetEnvironmentVariable("SSDSCOPE_HOST"));
        /// <summary>
        /// Four levels up from the test binaries, where stubs/ lives.
        /// </summary>
        public static readonly string Repo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
        public static readonly string Bin = Path.GetDirectoryName(typeof(SSD_Scope_Commercial.COMMANDPAGE).Assembly.Location);
        private static int version;

        static StandIns()
        {
            // fresh temporary folders: the machine registry copied from stubs/registry, an empty user registry
            foreach (string dir in new[] { "home", "registry", "volumes", "tmp" })
                if (Directory.Exists(Path.Combine(Root, dir)))
                    Directory.Delete(Path.Combine(Root, dir), true);
            Directory.CreateDirectory(Environment.GetEnvironmentVariable("HOME"));
            Directory.CreateDirectory(Environment.GetEnvironmentVariable("TMPDIR"));
            CopyTree(Path.Combine(Repo, "stubs/registry"), Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"));
            // Bin goes first in PATH (":" separated, as on Unix), so programs the program starts
            // are looked up there first.
            Environment.SetEnvironmentVariable("PATH", Bin + ":" + Environment.GetEnvironmentVariable("PATH"));
            // Relative paths in the program resolve against Bin.
            Directory.SetCurrentDirectory(Bin);
        }

        /// <summary>
        /// Starts a test: this host description (after Header), an empty stand-in log, no settings of the program's
        /// </summary>
        public static void Reset(string drivesAndVolumes)
        {
            SetHost(drivesAndVolumes);
            File.WriteAllText(Log, "");
            // Only the values are removed; the keys themselves stay.
            foreach (string path in new[] { @"Software\Contoso\SSD_Scope", @"Software\Galvonia\SSD_Scope" })
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(path, true);
                if (key == null)
                    continue;
                foreach (string name in key.GetValueNames())
                    key.DeleteValue(name);
                key.Close();
            }
        }

        /// <summary>
        /// Replaces the host description at once (the stand-ins read it again when it changes)
        /// </summary>
        public static void SetHost(string drivesAndVolumes)
        {
            string host = Environment.GetEnvironmentVariable("SSDSCOPE_HOST");
            File.WriteAllText(host + ".new", Header + drivesAndVolumes);
            // Each call sets a later write time, a fixed base plus one second per call. A reader
            // comparing write times then sees every change, even two within one second.
            File.SetLastWriteTime(host + ".new", new DateTime(2020, 1, 1).AddSeconds(++version));
            // The text is written aside and moved into place, so the host file is never read half
            // written.
            if (File.Exists(host))
                File.Delete(host);
            File.Move(host + ".new", host);
        }

        public static string Log
        {
            get { return Environment.GetEnvironmentVariable("SSDSCOPE_LOG"); }
        }

        /// <summary>
        /// What the stand-ins logged since Reset
        /// </summary>
        public static string[] LogLines()
        {
            // A missing log reads as no lines.
            return File.Exists(Log) ? File.ReadAllLines(Log) : new string[0];
        }

        private static void CopyTree(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(from))
                CopyTree(dir, Path.Combine(to, Path.GetFileName(dir)));
        }
    }
}
