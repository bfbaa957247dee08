using System;
using System.IO.Ports;
using System.Reflection;
using System.Threading;

namespace TruckSimulatorAnalyzer
{
    // A SerialPort that also raises DataReceived under Mono, which never raises it by itself:
    // while the port is open, a background thread polls BytesToRead and raises the event.
    // SerialPortIo calls Open and Close through this type, so these hide the base methods.

    public class EnhancedSerialPort : SerialPort
    {
        private const int POLL_INTERVAL_MS = 20;

        private Thread _pollThread = null;
        private volatile bool _polling = false;

        public EnhancedSerialPort(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
            : base(portName, baudRate, parity, dataBits, stopBits)
        {
        }

        public new void Open()
        {
            base.Open();

            // The .NET Framework raises DataReceived itself.
            if (Type.GetType("Mono.Runtime") == null)
            {
                return;
            }
            _polling = true;
            _pollThread = new Thread(Poll);
            _pollThread.IsBackground = true;
            _pollThread.Name = "EnhancedSerialPort " + PortName;
            _pollThread.Start();
        }

        public new void Close()
        {
            _polling = false;
            if (_pollThread != null && _pollThread != Thread.CurrentThread)
            {
                _pollThread.Join(1000);
            }
            _pollThread = null;
            base.Close();
        }

        private void Poll()
        {
            // Mono's SerialPort raises the event through its internal OnDataReceived.
            MethodInfo onDataReceived = typeof(SerialPort).GetMethod("OnDataReceived", BindingFlags.Instance | BindingFlags.NonPublic,
                null, new Type[] { typeof(SerialDataReceivedEventArgs) }, null);
            ConstructorInfo newEventArgs = typeof(SerialDataReceivedEventArgs).GetConstructor(
                BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(SerialData) }, null);
            string lastError = null;
            while (_polling)
            {
                try
                {
                    if (IsOpen && BytesToRead > 0)
                    {
                        onDataReceived.Invoke(this, new object[] { newEventArgs.Invoke(new object[] { SerialData.Chars }) });
                    }
                    lastError = null;
                }
                catch (Exception ex)
                {
                    // Reported once, not on every poll, e.g. while the other end of the line is gone.
                    if (ex.Message != lastError)
                    {
                        Console.WriteLine("Polling port " + PortName + " failed: " + ex.Message);
                    }
                    lastError = ex.Message;
                }
                Thread.Sleep(POLL_INTERVAL_MS);
            }
        }
    }
}
