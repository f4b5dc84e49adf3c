// Stand-in for System.IO.Ports.SerialPort, compiled into the program in place of System.dll's:
// Mono's throws when ReceivedBytesThreshold is set, never raises DataReceived and cannot open a
// pseudo-terminal. Only the members the program calls. A port named COMn is the file COMn in the
// working directory: a link to a tty, such as one end of a socat pair.
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;

namespace System.IO.Ports
{
    public delegate void SerialDataReceivedEventHandler(object sender, SerialDataReceivedEventArgs e);

    public class SerialDataReceivedEventArgs : EventArgs
    {
    }

    public class SerialPort : Component
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd
        {
            public int fd;
            public short events;
            public short revents;
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int open(string path, int flags);
        [DllImport("libc", SetLastError = true)]
        private static extern int close(int fd);
        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr write(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)]
        private static extern int poll([In, Out] PollFd[] fds, uint nfds, int timeout);
        [DllImport("libc")]
        private static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")]
        private static extern int tcsetattr(int fd, int action, byte[] termios);
        [DllImport("libc")]
        private static extern void cfmakeraw(byte[] termios);

        private const int O_RDWR = 2, O_NOCTTY = 0x100, O_NONBLOCK = 0x800;
        private const short POLLIN = 1;
        private const int EAGAIN = 11;

        private readonly List<byte> received = new List<byte>();
        private volatile int fd = -1;
        private Thread reader;

        public SerialPort(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>
        /// Both buffer sizes are only stored and never applied, and received bytes collect in an
        /// unbounded list, whereas the library sizes the driver's buffers from them when the port
        /// opens.
        /// </summary>
        public int ReadBufferSize { get; set; } = 4096;
        public int WriteBufferSize { get; set; } = 2048;
        public int ReceivedBytesThreshold { get; set; } = 1;
        public string PortName { get; set; } = "COM1";
        /// <summary>
        /// Stored but never applied to the descriptor, so the tty keeps its own speed, unlike the
        /// library, which sets this rate on the device when the port opens.
        /// </summary>
        public int BaudRate { get; set; } = 9600;
        public int ReadTimeout { get; set; } = -1;
        public int WriteTimeout { get; set; } = -1;

        public event SerialDataReceivedEventHandler DataReceived;

        public bool IsOpen
        {
            get { return fd >= 0; }
        }

        /// <summary>
        /// Answers even while the port is closed, where the library throws
        /// InvalidOperationException.
        /// </summary>
        public int BytesToRead
        {
            get { lock (received) return received.Count; }
        }

        /// <summary>
        /// The COMn names found in the working directory, in the order of n.
        /// </summary>
        public static string[] GetPortNames()
        {
            List<string> names = new List<string>();
            foreach (string path in Directory.GetFileSystemEntries("."))
            {
                string name = Path.GetFileName(path);
                if (Regex.IsMatch(name, @"^COM[0-9]+$")) names.Add(name);
            }
            names.Sort((a, b) => int.Parse(a.Substring(3)).CompareTo(int.Parse(b.Substring(3))));
            return names.ToArray();
        }

        public void Open()
        {
            if (IsOpen) throw new InvalidOperationException("The port is already open.");
            int f = open(PortName, O_RDWR | O_NOCTTY | O_NONBLOCK);
            if (f < 0) throw new IOException("The port '" + PortName + "' does not exist.");
            byte[] termios = new byte[64];
            if (tcgetattr(f, termios) == 0)
            {
                cfmakeraw(termios);
                tcsetattr(f, 0, termios);
            }
            lock (received) received.Clear();
            fd = f;
            reader = new Thread(ReadLoop);
            reader.IsBackground = true;
            reader.Start(f);
        }

        /// <summary>
        /// Marks the port closed at once; the reader closes the descriptor when it sees that, so a
        /// Close made while a DataReceived handler waits on the UI thread cannot block.
        /// </summary>
        public void Close()
        {
            fd = -1;
            reader = null;
        }

        protected override void Dispose(bool disposing)
        {
            Close();
            base.Dispose(disposing);
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            if (!IsOpen) throw new InvalidOperationException("The port is closed.");
            DateTime end = DateTime.Now.AddMilliseconds(ReadTimeout < 0 ? int.MaxValue : ReadTimeout);
            while (BytesToRead == 0)
            {
                if (DateTime.Now > end) throw new TimeoutException("The operation has timed out.");
                Thread.Sleep(1);
            }
            lock (received)
            {
                int n = Math.Min(count, received.Count);
                received.CopyTo(0, buffer, offset, n);
                received.RemoveRange(0, n);
                return n;
            }
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            int f = fd;
            if (f < 0) throw new InvalidOperationException("The port is closed.");
            byte[] data = new byte[count];
            Array.Copy(buffer, offset, data, 0, count);
            DateTime end = DateTime.Now.AddMilliseconds(WriteTimeout < 0 ? int.MaxValue : WriteTimeout);
            int done = 0;
            while (done < count)
            {
                byte[] rest = new byte[count - done];
                Array.Copy(data, done, rest, 0, rest.Length);
                long n = (long)write(f, rest, (IntPtr)rest.Length);
                if (n > 0) done += (int)n;
                else if (n < 0 && Marshal.GetLastWin32Error() != EAGAIN) throw new IOException("Write to " + PortName + " failed.");
                else if (DateTime.Now > end) throw new TimeoutException("The operation has timed out.");
                else Thread.Sleep(1);
            }
        }

        private void ReadLoop(object state)
        {
            int f = (int)state;
            byte[] chunk = new byte[4096];
            PollFd[] fds = new PollFd[1];
            while (fd == f)
            {
                fds[0].fd = f;
                fds[0].events = POLLIN;
                fds[0].revents = 0;
                if (poll(fds, 1, 20) <= 0 || fd != f) continue;
                long n = (long)read(f, chunk, (IntPtr)chunk.Length);
                if (n <= 0)
                {
                    // The other end of a pseudo-terminal is gone: nothing more can arrive.
                    if (n == 0 || Marshal.GetLastWin32Error() != EAGAIN) Thread.Sleep(20);
                    continue;
                }
                int waiting;
                lock (received)
                {
                    for (int i = 0; i < n; i++) received.Add(chunk[i]);
                    waiting = received.Count;
                }
                SerialDataReceivedEventHandler handler = DataReceived;
                if (handler != null && waiting >= ReceivedBytesThreshold)
                {
                    handler(this, new SerialDataReceivedEventArgs());
                }
            }
            close(f);
        }
    }
}
