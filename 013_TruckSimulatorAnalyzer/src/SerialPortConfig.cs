using System.IO.Ports;

namespace TruckSimulatorAnalyzer
{
    // Settings of one serial port, as chosen in the settings panel, from which SerialPortIo
    // builds its EnhancedSerialPort.

    public class SerialPortConfig
    {
        public SerialPortConfig(string name, int baudRate, int dataBits, StopBits stopBits, Parity parity, bool dtrEnable, bool rtsEnable)
        {
            Name = name;
            BaudRate = baudRate;
            DataBits = dataBits;
            StopBits = stopBits;
            Parity = parity;
        }

        public string Name { get; private set; }
        public int BaudRate { get; private set; }
        public int DataBits { get; private set; }
        public StopBits StopBits { get; private set; }
        public Parity Parity { get; private set; }
    }
}
