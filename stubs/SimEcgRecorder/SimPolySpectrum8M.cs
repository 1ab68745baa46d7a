// Stand-in (stubs/SimEcgRecorder): a simulated USB ECG recorder of the PolySpectrum-8M family (VID 0xACCA,
// PID 0x8412, 500/1000/2000 Hz) on stubs/SimUsb. It accepts the one-byte commands the device class sends
// (0x23/0x22/0x21 start at 500/1000/2000 Hz, 0x20 stop, (ch << 4) | 9 filter reset) and streams isochronous
// packets in real time in the layout PolySpectrum8MAncestor decodes; the ECG follows a list of R-R
// intervals (ms) given to the constructor or read from a text file (one interval per line, ';' comments).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using MelraVex.Hardware.Usb;
using SimUsb;

namespace SimEcgRecorder
{
    /// <summary>
    /// Simulated PolySpectrum-8M. Plug <see cref="Model"/> into a SimUsbDriver (SimUsbDriver.Add) and put
    /// the driver into the host's driver list (NSUSB2.Drivers).
    /// </summary>
    public class SimPolySpectrum8M
    {
        public const ushort VendorId = 0xACCA;
        public const ushort ProductId = 0x8412;

        private const byte IsoInEndpoint = 0x82;
        private const byte CommandOutEndpoint = 0x01;
        private const int MaxPacketSize = 64;
        private const int ServiceBytes = 3;
        private const int VectorSize = 19;
        /// <summary>Microframe counter step per packet (one packet per 1-ms frame).</summary>
        private const int MicroframeStep = 8;
        private const double Discrete = 2.8803756e-06;
        /// <summary>QRS: a triangle of this half width (s) and amplitude (V) in lead I at each R time.</summary>
        private const double QrsHalfWidth = 0.03;
        private const double QrsAmplitude = 0.001;
        /// <summary>Time of the first R peak after the start command, s.</summary>
        private const double FirstBeat = 0.5;

        private readonly object sync = new object();
        private readonly int[] intervals;
        private readonly Stopwatch clock = new Stopwatch();
        private readonly bool[] breaks = new bool[9];
        private bool synchro;
        private int rate;
        private double vectorCredit;
        private long sampleIndex;
        private int beatIndex;
        private double beatTime;

        public SimPolySpectrum8M(string serialNumber, IEnumerable<int> rrIntervalsMs)
        {
            intervals = new List<int>(rrIntervalsMs).ToArray();
            if (intervals.Length == 0 || Array.Exists(intervals, i => i < 2 * QrsHalfWidth * 1000))
                throw new ArgumentException("R-R intervals must be given, each longer than the QRS.");
            Model = new SimUsbDeviceModel(DeviceDescriptor(), ConfigurationDescriptor());
            Model.SetString(1, "MelraVex");
            Model.SetString(2, "PolySpectrum-8M (simulated)");
            Model.SetString(3, serialNumber);
            Model.OutHandler = Command;
            Model.IsoInSource = IsoPacket;
        }

        /// <summary>A recorder playing the R-R intervals of a text file (see <see cref="ReadIntervals"/>).</summary>
        public static SimPolySpectrum8M FromFile(string serialNumber, string rrFileName)
        {
            return new SimPolySpectrum8M(serialNumber, ReadIntervals(rrFileName));
        }

        /// <summary>R-R intervals in ms, one integer per line; lines holding ';' are comments.</summary>
        public static List<int> ReadIntervals(string fileName)
        {
            var list = new List<int>();
            foreach (string line in File.ReadAllLines(fileName, Encoding.GetEncoding(1251)))
            {
                int value;
                if (!line.Contains(";") && int.TryParse(line.Trim(), out value)) list.Add(value);
            }
            return list;
        }

        public SimUsbDeviceModel Model { get; private set; }

        /// <summary>Current sampling rate, 0 when stopped.</summary>
        public int Rate { get { lock (sync) return rate; } }

        /// <summary>
        /// Sets the break (electrode off) flag of a sample slot: 0 - L, 1 - F, 2..7 - C1..C6, 8 - N and R.
        /// </summary>
        public void SetBreak(int slot, bool broken)
        {
            lock (sync) breaks[slot] = broken;
        }

        /// <summary>Sets the synchro input (bit 0 of each vector's status byte).</summary>
        public void SetSynchro(bool on)
        {
            lock (sync) synchro = on;
        }

        private void Command(byte endpointAddress, byte[] data)
        {
            if (endpointAddress != CommandOutEndpoint || data.Length != 1) return;
            lock (sync)
                switch (data[0])
                {
                    case 0x23: Start(500); break;
                    case 0x22: Start(1000); break;
                    case 0x21: Start(2000); break;
                    case 0x20: rate = 0; break;
                }
        }

        private void Start(int newRate)
        {
            rate = newRate;
            vectorCredit = 0;
            sampleIndex = 0;
            beatIndex = 0;
            beatTime = FirstBeat;
        }

        /// <summary>
        /// Packet n of the stream is due n ms after the stream start: 3 service bytes (microframe counter,
        /// 11 bits) and the vectors sampled in its millisecond.
        /// </summary>
        private SimIsoPacket IsoPacket(byte endpointAddress, long packetNumber)
        {
            if (endpointAddress != IsoInEndpoint) return null;
            if (packetNumber == 0) clock.Restart();
            if (clock.ElapsedMilliseconds < packetNumber) return null;

            var packet = new List<byte>(MaxPacketSize);
            int counter = (int)(packetNumber * MicroframeStep) & 0x7FF;
            packet.Add((byte)counter);
            packet.Add((byte)(counter >> 8));
            packet.Add(0);
            lock (sync)
                if (rate > 0)
                {
                    vectorCredit += rate / 1000.0;
                    for (; vectorCredit >= 1; vectorCredit--)
                        AddVector(packet);
                }
            return new SimIsoPacket(packet.ToArray());
        }

        private void AddVector(List<byte> packet)
        {
            double leadI = LeadI((double)sampleIndex++ / rate);
            // Slots: 0 lead II (F - R), 1 lead I (L - R), 2..7 C1..C6 - R, 8 pneumogram.
            for (int slot = 0; slot < 9; slot++)
            {
                double x = slot == 0 ? 1.5 * leadI : slot == 8 ? 0 : leadI;
                int v = Math.Max(0, Math.Min(4095, (int)Math.Round(x / Discrete) + 0x800));
                packet.Add((byte)(v & 0x3F));
                packet.Add((byte)(((v >> 6) & 0x3F) | (breaks[slot] ? 0x40 : 0)));
            }
            packet.Add((byte)(synchro ? 1 : 0)); // synchro input bits
        }

        /// <summary>Lead I at time t (s since start); t only grows within a recording.</summary>
        private double LeadI(double t)
        {
            while (t > beatTime + QrsHalfWidth)
                beatTime += intervals[beatIndex++ % intervals.Length] / 1000.0;
            double d = Math.Abs(t - beatTime);
            return d < QrsHalfWidth ? QrsAmplitude * (1 - d / QrsHalfWidth) : 0;
        }

        private static byte[] DeviceDescriptor()
        {
            return new byte[] { 18, 1, 0x00, 0x02, 0xFF, 0, 0, 64, VendorId & 0xFF, VendorId >> 8, ProductId & 0xFF, ProductId >> 8,
                0x00, 0x01, 1, 2, 3, 1 };
        }

        /// <summary>
        /// One configuration, interface 0: alternate setting 0 with the command (interrupt OUT) endpoint,
        /// setting 1 with the isochronous IN endpoint first (pipe 0), then the command endpoint.
        /// </summary>
        private static byte[] ConfigurationDescriptor()
        {
            byte[] isoIn = { 7, 5, IsoInEndpoint, 0x05, MaxPacketSize, 0, 4 };
            byte[] cmdOut = { 7, 5, CommandOutEndpoint, 0x03, MaxPacketSize, 0, 1 };
            var d = new List<byte> { 9, 2, 0, 0, 1, 1, 0, 0x80, 50 };
            d.AddRange(new byte[] { 9, 4, 0, 0, 1, 0xFF, 0, 0, 0 });
            d.AddRange(cmdOut);
            d.AddRange(new byte[] { 9, 4, 0, 1, 2, 0xFF, 0, 0, 0 });
            d.AddRange(isoIn);
            d.AddRange(cmdOut);
            d[2] = (byte)d.Count;
            return d.ToArray();
        }
    }
}
