using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LogistikInterface.Tests
{
    /// <summary>
    /// Lays out an LI install in a temp folder (temp/li-*/LogistikInterface: a copy of
    /// out/LogistikInterface without its plug-ins and .txt files,
    /// the given LogistikInterface.ini, and the given component DLLs and INIs in components/), runs
    /// LogistikInterface.exe there under Mono as its own process and removes it all on Dispose.
    /// The process runs with LI_UNATTENDED=1 (message boxes only go to stderr, see Stderr) and HOME
    /// inside the folder (Mono's registry lands in Home/.mono/registry). Uses only the BCL, as
    /// every test project compiles it.
    /// </summary>
    public sealed class LiHost : IDisposable
    {
        /// <summary>The probe plug-in LIUnitTest (tests/LogistikInterface.Tests/LIUnitTest), built beside
        /// the tests that reference it, and the file in the LI's folder where it logs what it receives.</summary>
        public static readonly string ProbeDll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LIUnitTest.dll");
        public const string ProbeLog = "LIUnitTest.txt";

        public readonly string Folder;
        public Process Process;
        private readonly StringBuilder stderr = new StringBuilder();

        /// <summary>out/LogistikInterface of this checkout (found upwards from the test binaries).</summary>
        public static string Built
        {
            get
            {
                for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
                {
                    var candidate = Path.Combine(dir.FullName, "out", "LogistikInterface");
                    if (File.Exists(Path.Combine(candidate, "LogistikInterface.exe"))) return candidate;
                }
                throw new FileNotFoundException("out/LogistikInterface/LogistikInterface.exe not built");
            }
        }

        /// <summary>components: plug-in names built into out/LogistikInterface/components (e.g.
        /// "MainGui") or paths of DLLs; each DLL's .ini beside it is copied too.</summary>
        public LiHost(string mainIni, params string[] components)
        {
            // in a folder of its own, as in an install beside which other folders sit (e.g. 006's Examples)
            Folder = Path.Combine(Path.GetTempPath(), "li-" + Guid.NewGuid().ToString("N").Substring(0, 8), "LogistikInterface");
            Directory.CreateDirectory(Path.Combine(Folder, "components"));
            Directory.CreateDirectory(Path.Combine(Folder, "Home"));
            foreach (var file in Directory.GetFiles(Built).Where(f => !f.EndsWith(".txt")))
                File.Copy(file, Path.Combine(Folder, Path.GetFileName(file)));
            File.WriteAllText(Path.Combine(Folder, "LogistikInterface.ini"), mainIni);
            foreach (var component in components)
            {
                var dll = component.EndsWith(".dll") ? component : Path.Combine(Built, "components", component + ".dll");
                File.Copy(dll, Path.Combine(Folder, "components", Path.GetFileName(dll)));
                if (File.Exists(Path.ChangeExtension(dll, ".ini")))
                    File.Copy(Path.ChangeExtension(dll, ".ini"), Path.Combine(Folder, "components", Path.GetFileNameWithoutExtension(dll) + ".ini"));
            }
        }

        /// <summary>A LogistikInterface.ini with every key set: German, detailed logging off,
        /// listening on the port (0: not listening), the copy list, Autostart false; each override
        /// "Key=Value" replaces the key's line.</summary>
        public static string MainIni(int listenPort, string copyList, params string[] overrides)
        {
            var lines = new[] {
                "[General]", "LanguageKey=DE", "EnabledDetailedLoggingTrueOrFalse=false", "Debug=false",
                "CommaSeperatedListOfComponentsToGetAllMessagesInCopy=" + copyList, "MasterGuiComponent=auto", "Autostart=false",
                "[External]", "ListenForMessagesFromOtherInstances=" + (listenPort > 0 ? "true" : "false"), "ListenPort=" + listenPort,
                "ShutdownIfListenNotPossible=false", "OwnIpAddress=127.0.0.1",
                "[Optional]", "MaxMsForSingleRemoteMessageReceival=900", "MaxMsForSingleRemoteMessageSendingReply=400",
                "MaxMsForSingleRemoteMessageSendingConnect=500", "TerminalID=0" };
            foreach (var over in overrides)
            {
                var key = over.Substring(0, over.IndexOf('=') + 1);
                lines = lines.Select(l => l.StartsWith(key) ? over : l).ToArray();
            }
            return string.Join(Environment.NewLine, lines) + Environment.NewLine;
        }

        public void WriteComponentIni(string component, string content)
        {
            File.WriteAllText(Path.Combine(Folder, "components", component + ".ini"), content);
        }

        /// <summary>named: run by a copy of the Mono runtime named LogistikInterface in the folder, so
        /// that the process has the LI's name and folder (as on Windows; plain Mono gives "mono").</summary>
        public LiHost Start(bool named = false)
        {
            var runtime = named ? Path.Combine(Folder, "LogistikInterface") : "mono";
            if (named) File.Copy(Process.GetCurrentProcess().MainModule.FileName, runtime, true);
            var info = new ProcessStartInfo(runtime, "\"" + Path.Combine(Folder, "LogistikInterface.exe") + "\"")
            {
                WorkingDirectory = Folder, UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true
            };
            info.EnvironmentVariables["LI_UNATTENDED"] = "1";
            info.EnvironmentVariables["HOME"] = Path.Combine(Folder, "Home");
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            if (Environment.GetEnvironmentVariable("DISPLAY") == null) info.EnvironmentVariables["DISPLAY"] = ":99";
            Process = new Process { StartInfo = info };
            Process.ErrorDataReceived += (s, e) => { lock (stderr) stderr.AppendLine(e.Data); };
            Process.OutputDataReceived += (s, e) => { };
            Process.Start();
            Process.BeginErrorReadLine();
            Process.BeginOutputReadLine();
            return this;
        }

        public string Stderr { get { lock (stderr) return stderr.ToString(); } }

        public bool WaitForExit(int timeoutMs = 15000)
        {
            return Process.WaitForExit(timeoutMs);
        }

        public string ReadFile(string relative)
        {
            var path = Path.Combine(Folder, relative);
            if (!File.Exists(path)) return string.Empty;
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }

        /// <summary>Waits until the file holds the text; returns the file's content either way.</summary>
        public string WaitForFileText(string relative, string text, int timeoutMs = 15000)
        {
            var end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!ReadFile(relative).Contains(text) && DateTime.Now < end && !Process.HasExited) Thread.Sleep(50);
            return ReadFile(relative);
        }

        /// <summary>Sends one telegram in the LI's remote frame (2, 183, Int32 LE length, UTF-8
        /// XML) and returns the receiver's reply byte.</summary>
        public static int SendTelegram(int port, string xml, byte version = 2)
        {
            var payload = Encoding.UTF8.GetBytes(xml);
            var end = DateTime.Now.AddSeconds(15);
            while (true)
            {
                try
                {
                    using (var client = new TcpClient("127.0.0.1", port))
                    {
                        var stream = client.GetStream();
                        stream.ReadTimeout = 5000;
                        stream.Write(new byte[] { version, 183 }, 0, 2);
                        stream.Write(BitConverter.GetBytes(payload.Length), 0, 4);
                        stream.Write(payload, 0, payload.Length);
                        return stream.ReadByte();
                    }
                }
                catch (SocketException)
                {
                    if (DateTime.Now > end) throw;
                    Thread.Sleep(100); // the listener is not up yet
                }
            }
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            try { if (Process != null && !Process.HasExited) { Process.Kill(); Process.WaitForExit(5000); } } catch { }
            try { Directory.Delete(Path.GetDirectoryName(Folder), true); } catch { }
        }
    }
}
