/*
 * Starts the serialdev stub process on a fresh temporary path and blocks until the stub prints
 * "ready". After that, every other output line is stored as a received command, and callers poll
 * those lines through Received. Dispose kills the process and removes the path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;
using Xunit;

namespace WelnoNix.Tests
{
    /// <summary>
    /// Runs the serial device stand-in (stubs/bin/serialdev) on a pseudo-terminal and collects the
    /// commands it receives.
    /// </summary>
    internal sealed class SerialDevice : IDisposable
    {
        private readonly Process process;
        private readonly List<string> received = new List<string>();
        private readonly ManualResetEvent ready = new ManualResetEvent(false);

        public SerialDevice(string device, string serial, string reading = "")
        {
            // The "N" format gives 32 hex digits with no hyphens, so each instance gets its own
            // path.
            Port = Path.Combine(Path.GetTempPath(), "welnonix-" + Guid.NewGuid().ToString("N"));
            // Climbs five directories up from the test output folder to the repository's
            // stubs/bin.
            string stubs = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "stubs", "bin");
            process = new Process
            {
                StartInfo = new ProcessStartInfo(Path.GetFullPath(Path.Combine(stubs, "serialdev")), Port + " " + device + " " + serial + " " + reading)
                {
                    // .NET needs shell execution turned off before standard output can be
                    // redirected.
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                }
            };
            // The handler runs on another thread, hence the lock, and a null line marks the end of
            // output.
            process.OutputDataReceived += (s, e) =>
            {
                if (e.Data == "ready") ready.Set();
                else if (e.Data != null) lock (received) received.Add(e.Data);
            };
            process.Start();
            process.BeginOutputReadLine();
            Assert.True(ready.WaitOne(5000), "the serial device stand-in did not start");
        }

        public string Port { get; private set; }

        public SerialPort NewPort()
        {
            return new SerialPort(Port);
        }

        /// <summary>
        /// The commands received so far, after waiting up to two seconds for the given number.
        /// </summary>
        public List<string> Received(int count)
        {
            // 40 tries with a 50 ms sleep each gives two seconds. A copy is returned even when
            // fewer lines have arrived, so callers must check the count themselves.
            for (int i = 0; i < 40; i++)
            {
                lock (received)
                {
                    if (received.Count >= count) break;
                }
                Thread.Sleep(50);
            }
            lock (received) return new List<string>(received);
        }

        public void Dispose()
        {
            if (!process.HasExited) process.Kill();
            // WaitForExit without a timeout also waits for the redirected output to drain before
            // the path is deleted.
            process.WaitForExit();
            File.Delete(Port);
        }
    }
}
