extern alias win42;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using win42::BW720;
using Port = win42::System.IO.Ports.SerialPort;

namespace WIN42.Tests
{
    /// <summary>
    /// One UI thread, one socat pair and one main window for the whole run: the program keeps its
    /// window and columns in statics, and closing the window ends the process. The program sees
    /// COM5; the tests play the base unit on the other end, RX5.
    /// </summary>
    public static class Harness
    {
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        private static readonly List<Process> socats = new List<Process>();
        private static readonly List<byte> unread = new List<byte>();
        public static Port Unit;
        public static BW720InterFace Main;
        public static string Dir = AppDomain.CurrentDomain.BaseDirectory;

        static Harness()
        {
            Thread ui = new Thread(() => { foreach (Action a in work.GetConsumingEnumerable()) a(); });
            ui.IsBackground = true;
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            AppDomain.CurrentDomain.ProcessExit += (s, e) => socats.ForEach(p => { try { p.Kill(); } catch { } });
        }

        /// <summary>Runs a test's body on the UI thread, the main window up.</summary>
        public static void Run(Action body)
        {
            Exception error = null;
            ManualResetEvent done = new ManualResetEvent(false);
            work.Add(() =>
            {
                try
                {
                    if (Main == null) Start();
                    body();
                }
                catch (Exception e)
                {
                    error = e;
                }
                done.Set();
            });
            done.WaitOne();
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>Lets the window work until the condition holds; false after the time is up.</summary>
        public static bool Pump(Func<bool> until, int ms = 5000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!until())
            {
                if (sw.ElapsedMilliseconds > ms) return false;
                Application.DoEvents();
                Thread.Sleep(5);
            }
            return true;
        }

        public static void Wait(int ms)
        {
            Pump(() => false, ms);
        }

        /// <summary>A socat pair: the program's end linked as name, the other end as peer.</summary>
        public static void Pair(string name, string peer)
        {
            foreach (string link in new[] { name, peer }) File.Delete(link);
            socats.Add(Process.Start("socat", "pty,raw,echo=0,link=" + name + " pty,raw,echo=0,link=" + peer));
            if (!Pump(() => File.Exists(name) && File.Exists(peer))) throw new Exception("socat made no pair");
        }

        /// <summary>The start as a user sees it: the splash finds COM5 answering and opens the main window.</summary>
        private static void Start()
        {
            // The program reads Ini/ beside the process's executable, here the test host's: lend
            // it the tests' copy for the run.
            string ini = Path.Combine(Application.StartupPath, "Ini");
            if (Path.GetFullPath(Application.StartupPath) != Path.GetFullPath(Dir.TrimEnd('/')))
            {
                Process.Start("ln", "-sfn " + Path.Combine(Dir, "Ini") + " " + ini).WaitForExit();
            }
            Pair("COM5", "RX5");
            Unit = new Port(new System.ComponentModel.Container());
            Unit.PortName = "RX5";
            Unit.Open();
            StartupInterface splash = new StartupInterface();
            splash.Show();
            if (!Pump(() =>
            {
                Send(Frame(15, 0));
                return BW720InterFace.MyBW720 != null && BW720InterFace.MyBW720.Visible;
            }, 10000)) throw new Exception("the splash did not hand over");
            Main = BW720InterFace.MyBW720;
            Main.Top = 0;
        }

        /// <summary>A 25-byte frame of the unit (layout in ../shared/notes.md).</summary>
        public static byte[] Frame(int port, int status, string name = "MIC", int group = 0, int channel = 0,
            int freq = 470125, int battery = 80, int rfA = 60, int rfB = 70, int eq = 3, int volume = 8, int af = 40, int sql = 2, int address = 5)
        {
            byte[] f = new byte[25];
            f[0] = 0xFF;
            f[1] = (byte)port;
            f[2] = (byte)status;
            f[3] = (byte)address;
            for (int i = 0; i < 7; i++) f[4 + i] = (byte)(i < name.Length ? name[i] : ' ');
            int d = freq / 25;
            byte[] rest = { (byte)battery, (byte)rfA, (byte)rfB, (byte)group, (byte)channel,
                (byte)(d / 10000), (byte)(d / 100 % 100), (byte)(d % 100), (byte)eq, (byte)volume, (byte)af, (byte)sql, 0, 0xFF };
            rest.CopyTo(f, 11);
            return f;
        }

        public static void Send(params byte[][] frames)
        {
            foreach (byte[] f in frames) Unit.Write(f, 0, f.Length);
        }

        /// <summary>Sends the frames and lets the window take them in and redraw.</summary>
        public static void Feed(params byte[][] frames)
        {
            Send(frames);
            Wait(300);
        }

        /// <summary>The packets the program has sent since the last call, as 12-byte arrays.</summary>
        public static List<byte[]> Packets()
        {
            while (Unit.BytesToRead > 0)
            {
                byte[] b = new byte[Unit.BytesToRead];
                int n = Unit.Read(b, 0, b.Length);
                for (int i = 0; i < n; i++) unread.Add(b[i]);
            }
            List<byte[]> packets = new List<byte[]>();
            int start = unread.IndexOf(0xFF);
            while (start >= 0 && unread.Count - start >= 12)
            {
                packets.Add(unread.GetRange(start, 12).ToArray());
                unread.RemoveRange(0, start + 12);
                start = unread.IndexOf(0xFF);
            }
            return packets;
        }

        /// <summary>Waits for the program's packets until one with the command has come.</summary>
        public static List<byte[]> PacketsUntil(byte cmd)
        {
            List<byte[]> all = new List<byte[]>();
            Pump(() =>
            {
                all.AddRange(Packets());
                return all.Exists(p => p[2] == cmd);
            });
            return all;
        }

        public static MyTerminal Column(int port)
        {
            return (MyTerminal)BW720InterFace.arr_form_list[port];
        }

        public static object Field(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (f != null) return f.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        public static void Call(object owner, string method, params object[] args)
        {
            owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(owner, args);
        }

        /// <summary>Clicks a menu item of the main window.</summary>
        public static void Menu(string item)
        {
            ((ToolStripMenuItem)Field(Main, item)).PerformClick();
        }

        /// <summary>
        /// Answers the next modal form whose type is named so, once it shows: the answer runs
        /// inside the form's own modal loop.
        /// </summary>
        public static void OnDialog(string typeName, Action<Form> answer)
        {
            When(() =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.GetType().Name == typeName && f.Visible) return f;
                }
                return null;
            }, answer);
        }

        /// <summary>Answers the file dialog with the path once it shows, as a user typing it.</summary>
        public static void OnFileDialog(FileDialog dialog, string path)
        {
            // Mono's dialog would otherwise open in a folder it remembers, or in a missing ~/Desktop.
            dialog.InitialDirectory = Path.GetDirectoryName(path);
            When(() => (Form)Field(dialog, "form"), f =>
            {
                ((ComboBox)Field(dialog, "fileNameComboBox")).Text = path;
                ((Button)Field(dialog, "openSaveButton")).PerformClick();
            });
        }

        private static void When(Func<Form> find, Action<Form> answer)
        {
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 50;
            t.Tick += (s, e) =>
            {
                Form f = find();
                if (f != null && f.Visible)
                {
                    t.Stop();
                    answer(f);
                }
            };
            t.Start();
        }
    }
}
