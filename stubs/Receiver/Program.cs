// Stand-in for the base unit, a device that is not rebuilt: it plays the unit's 16 receivers on a
// tty (the other end of the socat pair whose link COMn the program opens), sends a 25-byte frame
// for each connected receiver every few tens of milliseconds and applies the program's 12-byte
// packets. Layouts: BW720InterFace.DoWithRec and serialPort_SendPackage (../../shared/notes.md).
// Usage: mono Receiver.exe <ttypath> [FrequencyTable.ini]; RECEIVER_LOG set logs packets to stderr.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace BW720.Stubs
{
    internal class Receiver
    {
        public bool Connected;
        public bool TxOn;
        public Int32 Bank;
        public byte Code;
        public byte[] Name = new byte[7];
        public byte Battery;
        public byte RfA, RfB;
        public byte Group, Channel;
        public Int32 Frequency;
        public byte Eq, Volume, Af, Sql;
        public bool Scanning;
        public Int32 ScanFrequency;
    }

    internal static class Program
    {
        private const byte TS_Pwr = 0x80, TS_Connect = 0x40, TS_Scan = 0x20, TS_Bank = 0x10, TS_Batt = 0x04;
        private const byte C_GC = 0x01, C_CODE = 0x02, C_SQL = 0x03, C_VOL = 0x04, C_EQ = 0x05, C_SCAN = 0x08, C_NAME = 0x3f;
        private const Int32 Step = 25;
        private const Int32 CycleMs = 30;

        private static readonly Receiver[] rx = new Receiver[16];
        private static readonly Int32[] minFrequency = new Int32[2];
        private static readonly Int32[] maxFrequency = new Int32[2];
        private static readonly Random random = new Random();
        private static Dictionary<string, Dictionary<string, string>> ini;
        private static bool log;

        private static Int32 Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: mono Receiver.exe <ttypath> [FrequencyTable.ini]");
                return 2;
            }
            string table = args.Length > 1 ? args[1]
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../src/Ini/FrequencyTable.ini");
            log = Environment.GetEnvironmentVariable("RECEIVER_LOG") != null;
            ini = ReadIni(table);
            for (Int32 bank = 0; bank < 2; bank++)
            {
                Dictionary<string, string> section = ini[BankSection(bank)];
                minFrequency[bank] = Int32.Parse(section["MinFrequency"]);
                maxFrequency[bank] = Int32.Parse(section["MaxFrequency"]);
            }

            for (Int32 p = 0; p < 16; p++) rx[p] = new Receiver();
            Play(0, "VOCAL1", 0, 0, 0, 11, true, 100, 12, 1, 3);
            Play(1, "GUITAR", 0, 0, 3, 12, true, 80, 10, 2, 4);
            Play(2, "DRUMS ", 1, 2, 1, 13, true, 45, 8, 0, 2);
            Play(3, "KEYS  ", 0, 5, 7, 14, true, 20, 15, 3, 5);
            Play(4, "SPARE ", 0, 1, 0, 15, false, 0, 0, 0, 3);

            SerialPort port = new SerialPort(new System.ComponentModel.Container());
            port.PortName = args[0];
            port.BaudRate = 115200;
            port.WriteTimeout = 100;
            port.Open();
            Console.Error.WriteLine("Receiver stand-in on " + args[0] + ": ports 0-3 on, 4 off, 5-15 not connected");

            List<byte> pending = new List<byte>();
            byte[] chunk = new byte[256];
            Stopwatch clock = Stopwatch.StartNew();
            long next = 0;
            while (true)
            {
                Int32 n = port.BytesToRead;
                if (n > 0)
                {
                    n = port.Read(chunk, 0, Math.Min(n, chunk.Length));
                    for (Int32 i = 0; i < n; i++) pending.Add(chunk[i]);
                    TakePackets(pending);
                }
                if (clock.ElapsedMilliseconds >= next)
                {
                    byte[] frames = Frames(clock.ElapsedMilliseconds / 1000.0);
                    try
                    {
                        port.Write(frames, 0, frames.Length);
                    }
                    catch (TimeoutException)
                    {
                        // Nobody reads the other end yet: these frames are dropped.
                    }
                    catch (IOException e)
                    {
                        Console.Error.WriteLine("Receiver stand-in: " + e.Message);
                        return 1;
                    }
                    next = clock.ElapsedMilliseconds + CycleMs;
                }
                Thread.Sleep(2);
            }
        }

        private static void Play(Int32 p, string name, Int32 bank, Int32 group, Int32 channel, Int32 code,
            bool txOn, Int32 battery, Int32 volume, Int32 eq, Int32 sql)
        {
            Receiver r = rx[p];
            r.Connected = true;
            r.TxOn = txOn;
            r.Bank = bank;
            for (Int32 i = 0; i < 7; i++) r.Name[i] = (byte)(i < name.Length ? name[i] : ' ');
            r.Group = (byte)group;
            r.Channel = (byte)channel;
            r.Frequency = TableFrequency(bank, group, channel);
            r.Code = (byte)code;
            r.Battery = (byte)battery;
            r.Volume = (byte)volume;
            r.Eq = (byte)eq;
            r.Sql = (byte)sql;
        }

        // One frame per connected receiver; levels move with the time t in seconds.
        private static byte[] Frames(double t)
        {
            List<byte> output = new List<byte>();
            for (Int32 p = 0; p < 16; p++)
            {
                Receiver r = rx[p];
                if (!r.Connected) continue;
                Int32 frequency = r.Frequency;
                if (!r.TxOn)
                {
                    r.RfA = r.RfB = r.Af = 0;
                }
                else
                {
                    r.RfA = Level(75 + 20 * Math.Sin(t * 0.7 + p * 1.7) + random.Next(-3, 4), 110);
                    r.RfB = Level(70 + 22 * Math.Sin(t * 0.9 + p * 1.7 + 1.0) + random.Next(-3, 4), 110);
                    r.Af = Level(40 + 30 * Math.Sin(t * 2.3 + p * 1.7) + random.Next(-8, 9), 79);
                }
                if (r.Scanning)
                {
                    frequency = r.ScanFrequency;
                    r.RfA = r.RfB = ScanLevel(p, frequency);
                    r.ScanFrequency += Step;
                    if (r.ScanFrequency > maxFrequency[r.Bank]) r.ScanFrequency = minFrequency[r.Bank];
                }
                byte status = TS_Connect;
                if (r.TxOn) status |= TS_Pwr | TS_Batt;
                if (r.Scanning) status |= TS_Scan;
                if (r.Bank == 1) status |= TS_Bank;
                Int32 steps = frequency / Step;
                byte[] frame =
                {
                    0xFF, (byte)p, status, r.Code,
                    r.Name[0], r.Name[1], r.Name[2], r.Name[3], r.Name[4], r.Name[5], r.Name[6],
                    r.Battery, r.RfA, r.RfB, r.Group, r.Channel,
                    (byte)((steps / 10000) % 100), (byte)((steps / 100) % 100), (byte)(steps % 100),
                    r.Eq, r.Volume, r.Af, r.Sql, 0, 0xFF
                };
                // A 0xFF inside the frame would be taken for a new start.
                for (Int32 i = 1; i < 24; i++) if (frame[i] == 0xFF) frame[i] = 0xFE;
                output.AddRange(frame);
            }
            return output.ToArray();
        }

        // RF level a sweeping receiver reads at a frequency: high where another of the unit's
        // receivers is tuned with its transmitter on, a little on the next steps, low elsewhere.
        private static byte ScanLevel(Int32 self, Int32 frequency)
        {
            Int32 level = 0;
            for (Int32 q = 0; q < 16; q++)
            {
                if (q == self || !rx[q].Connected || !rx[q].TxOn) continue;
                Int32 distance = Math.Abs(rx[q].Frequency - frequency);
                if (distance == 0) level = Math.Max(level, 100);
                else if (distance <= Step) level = Math.Max(level, 75);
            }
            if (level == 0) return (byte)random.Next(8, 20);
            return (byte)(level + random.Next(-3, 4));
        }

        private static byte Level(double value, Int32 max)
        {
            return (byte)Math.Max(0, Math.Min(max, (Int32)value));
        }

        // Takes the whole packets out of the bytes received, resynchronising on 0xFF.
        private static void TakePackets(List<byte> pending)
        {
            while (true)
            {
                Int32 start = pending.IndexOf(0xFF);
                if (start < 0)
                {
                    pending.Clear();
                    return;
                }
                pending.RemoveRange(0, start);
                if (pending.Count < 12) return;
                Int32 inner = pending.IndexOf(0xFF, 1, 10);
                if (inner > 0)
                {
                    pending.RemoveRange(0, inner);
                    continue;
                }
                if (pending[11] != 0xFF)
                {
                    pending.RemoveAt(0);
                    continue;
                }
                byte[] packet = pending.GetRange(0, 12).ToArray();
                pending.RemoveRange(0, 12);
                Apply(packet);
            }
        }

        private static void Apply(byte[] packet)
        {
            byte sum = 0;
            for (Int32 i = 1; i < 10; i++) sum ^= packet[i];
            bool good = (sum & 0x7F) == packet[10] && packet[1] < 16;
            if (log) Console.Error.WriteLine("packet " + BitConverter.ToString(packet) + (good ? "" : " ignored"));
            if (!good) return;
            Receiver r = rx[packet[1]];
            switch (packet[2])
            {
                case C_NAME:
                    Array.Copy(packet, 4, r.Name, 0, 6);
                    break;
                case C_GC:
                    r.Group = packet[4];
                    r.Channel = packet[5];
                    r.Frequency = ((packet[6] * 100 + packet[7]) * 100 + packet[8]) * Step;
                    break;
                case C_CODE:
                    r.Code = packet[4];
                    break;
                case C_VOL:
                    r.Volume = packet[4];
                    break;
                case C_EQ:
                    r.Eq = packet[4];
                    break;
                case C_SQL:
                    r.Sql = packet[4];
                    break;
                case C_SCAN:
                    if (packet[4] == 1)
                    {
                        r.Scanning = true;
                        r.ScanFrequency = minFrequency[r.Bank];
                    }
                    else if (packet[4] == 0)
                    {
                        r.Scanning = false;
                    }
                    break;
            }
        }

        private static string BankSection(Int32 bank)
        {
            return ini["Frequency Information"]["Bank" + (bank + 1) + "Section"];
        }

        // Group g channel c of a bank is Channel_(offset + c + 1) of the bank's table.
        private static Int32 TableFrequency(Int32 bank, Int32 group, Int32 channel)
        {
            Dictionary<string, string> section = ini[BankSection(bank)];
            Dictionary<string, string> map = ini[section["GroupMapName"]];
            Dictionary<string, string> table = ini[section["BankFrequencyTable"]];
            Int32 offset = Int32.Parse(map[String.Format("Group_{0:D2}_Offset", group + 1)]);
            return Int32.Parse(table[String.Format("Channel_{0:D3}_Freq", offset + channel + 1)]);
        }

        private static Dictionary<string, Dictionary<string, string>> ReadIni(string path)
        {
            Dictionary<string, Dictionary<string, string>> sections =
                new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
            Dictionary<string, string> current = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line[0] == ';') continue;
                if (line[0] == '[' && line.EndsWith("]"))
                {
                    current = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    sections[line.Substring(1, line.Length - 2).Trim()] = current;
                    continue;
                }
                Int32 equals = line.IndexOf('=');
                if (current != null && equals > 0)
                {
                    current[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                }
            }
            return sections;
        }
    }
}
