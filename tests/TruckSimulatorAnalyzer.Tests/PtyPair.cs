using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using TruckSimulatorAnalyzer;

namespace LogistikInterface.Tests
{
    /// <summary>A serial line: a pty pair made by socat. The program opens end A, the test
    /// reads and writes end B (needs the ptyserial stand-in preloaded in the test host).</summary>
    public sealed class PtyPair : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "tsa_" + Guid.NewGuid().ToString("N"));
        public string A { get { return Path.Combine(Dir, "ttyA"); } }
        public string B { get { return Path.Combine(Dir, "ttyB"); } }
        readonly Process socat;
        readonly SerialPort b;

        /// <summary>openB false: both ends are left to programs.</summary>
        public PtyPair(bool openB = true)
        {
            Directory.CreateDirectory(Dir);
            socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + A + " pty,raw,echo=0,link=" + B) { UseShellExecute = false });
            Gui.WaitUntil(() => File.Exists(A) && File.Exists(B), 5000, "pty pair");
            if (!openB) return;
            b = new SerialPort(B, 9600) { ReadTimeout = 3000 };
            b.Open();
        }

        public void Write(params byte[] bytes)
        {
            b.Write(bytes, 0, bytes.Length);
        }

        /// <summary>Reads exactly count bytes from end B.</summary>
        public byte[] Read(int count)
        {
            var buffer = new byte[count];
            for (int n = 0; n < count; ) n += b.Read(buffer, n, count - n);
            return buffer;
        }

        /// <summary>True if nothing arrives on end B within the time.</summary>
        public bool Quiet(int ms)
        {
            Thread.Sleep(ms);
            return b.BytesToRead == 0;
        }

        /// <summary>The truck: 013 TruckSimulatorAnalyzer started in this process on end A, in the
        /// Extended role with AutoReply on (end B is left to the LI's Rs232).</summary>
        public FrmTruckSimulator StartExtendedTruck()
        {
            Gui.StartSta(() => Gui.RunMain("TruckSimulatorAnalyzer", "TruckSimulatorAnalyzer.FrmTruckSimulator", "EN"));
            var truck = (FrmTruckSimulator)Gui.WaitForForm(f => f is FrmTruckSimulator);
            try
            {
                Gui.On(truck, () => Gui.Find<ComboBox>(truck, "comboComPort").Text = A);
                truck.BeginInvoke((Action)(() => Gui.Find<Button>(truck, "cmdOpenComPort").PerformClick()));
                Gui.WaitUntil(() => Gui.On(truck, () => Gui.Find<ComboBox>(truck, "cmbRolle").Enabled), 5000, "port open");
                Gui.On(truck, () =>
                {
                    Gui.Find<ComboBox>(truck, "cmbRolle").SelectedIndex = 2; // Extended
                    Gui.Find<CheckBox>(truck, "autoReplyCB").Checked = true;
                });
                return truck;
            }
            catch { Gui.Close(truck); throw; }
        }

        public void Dispose()
        {
            try { b.Close(); } catch { }
            try { socat.Kill(); socat.WaitForExit(2000); } catch { }
            try { Directory.Delete(Dir, true); } catch { }
        }
    }
}
