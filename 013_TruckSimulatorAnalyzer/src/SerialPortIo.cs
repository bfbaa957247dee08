using System;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Threading;

namespace TruckSimulatorAnalyzer
{
    // Provides an IO connection based on the standard .NET Serial Port object. Used to
    // connect to a serial port on the local machine.

    public class SerialPortIo
    {
        #region Data members

        protected bool _isOpen = false;
        protected readonly EnhancedSerialPort _port = null;
        protected Stream _internalSerialStream = null;

        #endregion

        public SerialPortIo(SerialPortConfig portConfig)
        {
            if (portConfig == null)
            {
                throw new ArgumentNullException("portConfig");
            }

            EnhancedSerialPort port = new EnhancedSerialPort(
                portConfig.Name,
                portConfig.BaudRate,
                portConfig.Parity,
                portConfig.DataBits,
                portConfig.StopBits);

            // Timeouts are in milliseconds, so 5000 is five seconds for each read or write call.
            port.ReadTimeout = 5000; // Enough for the serial port to get data
            port.WriteTimeout = 5000; // If the data does not go out within 5 seconds the hardware is unresponsive

            this._port = port;
        }

        #region Public properties

        public SerialPort Port
        {
            get { return _port; }
        }

        public bool IsOpen
        {
            get { return this._isOpen; }
        }

        #endregion

        #region Disposal

        public void Dispose()
        {
            Dispose(true);
        }

        protected void Dispose(bool disposing)
        {
            // Called from both Dispose paths, so Close must cope with a port that is already
            // closed or was never opened.
            this.Close();
            if (disposing == true)
            {
                GC.SuppressFinalize(this);
            }
        }

        #endregion

        #region IO operations

        public void Open()
        {
            try
            {
                _port.Open();

                // .NET serial port creates a Stream object after opening a serial port.
                // This stream will be the access point used to perform the actual reads or writes.
                this._internalSerialStream = _port.BaseStream;

                // Clears bytes left from a previous session so the first read sees only new data.
                _port.DiscardInBuffer();
                _port.DiscardOutBuffer();

                // Set only after every step succeeds; any throw above leaves IsOpen false.
                this._isOpen = true;
            }
            catch (Exception ex)
            {
                if (this._internalSerialStream == null)
                {
                    // Workaround for the .NET bug:
                    FieldInfo fiInternalSerialStream = typeof(System.IO.Ports.SerialPort).GetField("internalSerialStream", BindingFlags.NonPublic | BindingFlags.Instance);

                    if (fiInternalSerialStream == null)
                    {
                        Console.WriteLine("An exception occured while creating the serial port adaptor, the internal stream "
                                            + "reference was not acquired and we were unable to get it using reflection. The serial port may not be accessible any "
                                            + "further until the serial port object finalizer has been run: "
                                            + ex.Message);
                        throw;
                    }
                    else
                    {
                        this._internalSerialStream = (Stream)fiInternalSerialStream.GetValue(_port);
                    }
                }
                Console.WriteLine("An error occurred while constructing the serial port adaptor: "
                                    + ex.Message);

                // Ensure that we dispose our serial port handle so that it can be re- created later.
                this.Close();
                throw;
            }
        }

		
        public void Close()
        {
            // Prevent the core serial port finalizer from beinig run
            GC.SuppressFinalize(_port);

            // Null when the port was never opened or when the open failed before BaseStream was
            // read; then only the port handle is closed.
            if (this._internalSerialStream != null)
            {
                // Prevent the internal stream finalizer and the stream background threads from being destroyed
                GC.SuppressFinalize(this._internalSerialStream);

                // Must run before the stream is closed, so the event loop thread has ended before
                // its handle goes away.
                ShutdownEventLoopHandler(this._internalSerialStream);

                // Dispose the internal serial port
                try
                {
                    Console.WriteLine("Disposing internal serial stream");
                    // Failures here are logged and swallowed so the port handle below is still
                    // closed.
                    this._internalSerialStream.Close();
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Exception in serial stream shutdown of port " + _port.PortName + ": " + ex.Message);
                }
            }

            // Dispose the OS serial port handle
            try
            {
                Console.WriteLine("Disposing serial port");
                // Also reached after a failed Open, so this must tolerate a port that never
                // opened.
                _port.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception in port " + _port.PortName + " shutdown: " + ex.Message);
            }

            // Set false even when either close step threw, because the object cannot tell a
            // half-closed port from a closed one.
            this._isOpen = false;
        }

        private static void ShutdownEventLoopHandler(Stream internalSerialStream)
        {
            // Work around a bug in the .NET SerialPort class.
            // In one version of the .NET framework, a SerialPort object has it's WaitForEvents method called continuously in an infinite loop
            // in a background thread. This runs outside the serial stream and prevents it from being destroyed.
            // This code performs the equivalent operation to the dispose method of the serial port event loop runner.
            try
            {
                Console.WriteLine("Working around .NET SerialPort class Dispose bug");

                // Private framework fields are read by name; if a runtime renames them, each
                // lookup returns null and the method logs and returns without waiting.
                FieldInfo fiEventRunner = internalSerialStream.GetType().GetField("eventRunner", BindingFlags.NonPublic | BindingFlags.Instance);
                if (fiEventRunner == null)
                {
                    Console.WriteLine("Unable to find EventLoopRunner field. SerialPort workaround failure. Application may crash after disposing SerialPort unless .NET 1.1 unhandled exception policy is enabled from the application's config file.");
                    return;
                }


                object eventLoopRunner = fiEventRunner.GetValue(internalSerialStream);

                // If the stream has no runner, this throws and the outer catch logs the failure
                // instead of letting Close fail.
                Type eventLoopRunnerType = eventLoopRunner.GetType();
                FieldInfo endEventLoop = eventLoopRunnerType.GetField("endEventLoop", BindingFlags.Instance | BindingFlags.NonPublic);
                FieldInfo eventLoopEndedSignal = eventLoopRunnerType.GetField("eventLoopEndedSignal", BindingFlags.Instance | BindingFlags.NonPublic);
                FieldInfo waitCommEventWaitHandle = eventLoopRunnerType.GetField("waitCommEventWaitHandle", BindingFlags.Instance | BindingFlags.NonPublic);

                if (endEventLoop == null || eventLoopEndedSignal == null || waitCommEventWaitHandle == null)
                {
                    Console.WriteLine("Unable to find the EventLoopRunner internal wait handle or loop signal fields. SerialPort workaround failure. Application may crash after disposing SerialPort unless .NET 1.1 unhandled exception policy is enabled from the application's config file.");
                    return;
                }

                Console.WriteLine("Waiting for the SerialPort internal EventLoopRunner thread to finish...");

                WaitHandle loopEnded = (WaitHandle)eventLoopEndedSignal.GetValue(eventLoopRunner);
                ManualResetEvent waitHandle = (ManualResetEvent)waitCommEventWaitHandle.GetValue(eventLoopRunner);

                // The flag must be set before the handle is signalled, or the loop may wake, see
                // no stop request and wait again.
                endEventLoop.SetValue(eventLoopRunner, true);

                // Repeatedly notify the eventloop rumber loop break and underlying WaitCommEvent function to
                // return with 'no event'. This triggers the end of the loop and the signalling of an event loop ended event.
                do
                {
                    // Signalled on every pass because the loop can re-enter its wait between
                    // checks; each pass waits up to 2000 ms, and there is no upper limit on
                    // passes.
                    waitHandle.Set();
                }
                while (!loopEnded.WaitOne(2000, false));

                Console.WriteLine("Wait completed. Now it is safe to continue disposal.");
            }
            catch (Exception ex)
            {
                Console.WriteLine("SerialPort workaround failure. Application may crash after disposing SerialPort unless .NET 1.1 unhandled exception policy is enabled from the application's config file: " + ex.Message);
            }
        }
        #endregion
    }
}
