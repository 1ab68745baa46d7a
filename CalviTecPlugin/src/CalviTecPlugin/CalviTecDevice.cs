/*
 * Drives one measuring unit over a serial port using the framing in WakeProtocol. The constructor
 * builds the port, protocol and converter, and sets IsValid, only when the COM name is present.
 * DeviceID opens the port, starts SerialTask to listen, writes a serial-number request and waits
 * for the reply. StartResearchAsync opens the port and runs CommunicationTask in the background,
 * which decodes data packets into samples, feeds them to RrCalc, sends an output command on each
 * detected beat, fills TotalResearch and reports progress. The port object is the lock for every
 * read and write, and both tasks share the single receiver state inside _protocol.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Threading.Tasks;
using Cardio.Model;
using CommonPlugin;

namespace CalviTecPlugin
{
    public class CalviTecDevice : ADevice
    {
        #region Private

        /// <summary>
        /// Used both as SerialTask's listening time in DeviceID and as the least gap, in
        /// milliseconds, before an idle zero output command is sent.
        /// </summary>
        private const int TickInterval = 300;
        private readonly ByteConverter _numbConverter;
        private readonly WakeProtocol _protocol;
        private readonly SerialPort _port;

        private const int SerialNumberLen = 12;

        #endregion

        #region Public

        public override event ResearchProgressChangedHandler ResearchProgressChanged;

        public uint VID { get; }
        public uint PID { get; }
        public string ComPort { get; }
        public bool Sound { get; private set; }
        public bool IsRecord { get; private set; }

        /// <summary>
        /// Hex VID and PID, four digits each: VID 0x1A2B and PID 0x3 give "1A2B_0003"; Bluetooth
        /// devices built with 0/0 all give "0000_0000".
        /// </summary>
        public override string SerialNumber => $"{VID:X4}_{PID:X4}";

        public override string DeviceID
        {
            get
            {
                try
                {
                    string serialString = null;
                    byte[] buffer = new byte[256];
                    // A serial request carries no payload; packet is the number of framed bytes
                    // written into buffer.
                    var packet = _protocol.WakeTx(buffer, new byte[0], 0, WakeProtocol.CMD_SERIAL_REQUEST, WakeProtocol.THIS_ADDR);
                    Task t = null;

                    lock (_port)
                    {
                        if (!_port.IsOpen)
                        {
                            _port.Open();
                        }

                        // SerialTask starts before the request is written and polls the port for
                        // TickInterval ms; lock is re-entrant for the same thread, so the inner
                        // lock on _port does not block.
                        t = Task.Factory.StartNew<string>(() => serialString = SerialTask(TickInterval));
                        lock (_port)
                        {
                            _port.Write(buffer, 0, packet);
                        }
                    }
                    // The result is whatever SerialTask returned (hex serial, empty string or
                    // null); any exception, including one from opening the port, yields null.
                    t.Wait();
                    return serialString;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// When com is not among the present port names, _port and _protocol stay null and IsValid
        /// is left untouched; StopDevice checks _port for null for this case.
        /// </summary>
        public CalviTecDevice(uint vid, uint pid, string com, DeviceType type) : base(type)
        {
            var ports = SerialPort.GetPortNames();
            if(ports.Contains(com))
            {
                _numbConverter = new ByteConverter();
                _protocol = new WakeProtocol(WakeProtocol.THIS_ADDR);
                _port = new SerialPort(com)
                {
                    DataBits = 8,
                    StopBits = StopBits.One,
                    Parity = Parity.None,
                    BaudRate = 115200
                };

                VID = vid;
                PID = pid;
                ComPort = com;
                IsValid = true;
            }
        }
        #endregion

        #region Public Methods
        public override void CancelResearchAsync()
        {
            // Closing the port afterwards makes CommunicationTask's next read throw, which it
            // handles by cancelling and reporting.
            TotalResearch?.Cancel();
            StopDevice();
        }

        public override void StartResearchAsync(int duration)
        {
            //Stop previous research
            StopDevice();
            try
            {
                // A new Research replaces the previous one before the port opens and the loop
                // starts, since CommunicationTask reads TotalResearch on every pass.
                TotalResearch = new Research(duration);

                lock (_port)
                {
                    if (!_port.IsOpen)
                    {
                        _port.Open();
                    }
                }
                Task.Factory.StartNew(CommunicationTask);
            }
            catch (Exception)
            {
                // On failure the research is cancelled and reported once, so listeners see it end.
                TotalResearch.Cancel();
                ResearchProgressChanged?.Invoke(this, TotalResearch);
            }
        }

        /// <summary>
        /// Polls the port until duration ms have passed and returns at the first complete
        /// CMD_SERIAL_RESPONSE packet, hex-encoding its 12 data bytes (indices 3 to 14) into 24
        /// upper-case characters. Any other complete packet may trigger one zero-payload
        /// CMD_SET_OUT once TickInterval ms have passed; txLen stays non-zero after that, so it is
        /// sent at most once. A read error returns null; on timeout the result is an empty string
        /// when totalLen, which adds BytesToRead left after each read, stayed zero, and null
        /// otherwise.
        /// </summary>
        private string SerialTask(int duration)
        {
            DateTime dataStart = DateTime.Now;
            DateTime dataLast = DateTime.Now;

            int txLen = 0;
            int totalLen = 0;
            byte[] txBuf = new byte[256];
            while ((DateTime.Now - dataStart).TotalMilliseconds < duration)
            {
                byte[] buffer = null;

                try
                {
                    lock (_port)
                    {
                        // Reads only what is already buffered, possibly zero bytes; the loop keeps
                        // spinning until the deadline.
                        buffer = new byte[_port.BytesToRead];
                        _port.Read(buffer, 0, buffer.Length);
                        totalLen += _port.BytesToRead;
                    }
                }
                catch
                {
                    return null;
                }

                foreach (var datum in buffer)
                {
                    // A receiver left in Done by the previous frame is reset before the next byte,
                    // because WakeRx ignores input while Done.
                    if (_protocol.WakeIsDone())
                    {
                        _protocol.RxInit(WakeProtocol.THIS_ADDR);
                    }

                    var code = _protocol.WakeRx(datum);
                    if (code == WakeProtocol.RxCode.ReceiveOk)
                    {
                        var packet = _protocol.GetRxPacket();
                        if (packet.RxBuf[(int)WakeProtocol.WakePointers.Cmd] == WakeProtocol.CMD_SERIAL_RESPONSE)
                        {
                            var str = "";
                            for (int i = 3; i < 15; i++)
                            {
                                str += packet.RxBuf[i].ToString("X2");
                            }
                            return str;
                        }

                        if(txLen == 0)
                        {
                            if ((DateTime.Now - dataLast).TotalMilliseconds > TickInterval)
                            {
                                dataLast = DateTime.Now;
                                txLen = _protocol.WakeTx(txBuf, new byte[1], 1, WakeProtocol.CMD_SET_OUT, WakeProtocol.THIS_ADDR);

                                lock (_port)
                                {
                                    _port.Write(txBuf, 0, txLen);
                                }
                            }
                        }
                    }
                    else
                    {
                        continue;
                    }
                }
            }

            if (totalLen == 0)
            {
                return string.Empty;
            }

            return null;
        }

        /// <summary>
        /// Runs while the research status is NotReady, NoData or InProgress, polling the port
        /// without delay. Each complete CMD_SEND_DATA packet is converted to samples and passed to
        /// RrCalc one at a time; when Calculate returns true, an output command is sent whose
        /// payload is 2 with Sound set and 1 otherwise. The port is closed when the loop exits.
        /// </summary>
        private void CommunicationTask()
        {
            // prev holds the last pulse period; exactly 0 means none yet, so the first period seen
            // while InProgress is only stored.
            double prev = 0;
            byte[] txBuf = new byte[256];
            DateTime dataSent = DateTime.Now;
            bool notEmptyData = false;

            while (TotalResearch.Status == ResearchStatus.NotReady || TotalResearch.Status == ResearchStatus.NoData || TotalResearch.Status == ResearchStatus.InProgress)
            {
                byte[] buffer = null;

                try
                {
                    lock (_port)
                    {
                        buffer = new byte[_port.BytesToRead];
                        _port.Read(buffer, 0, buffer.Length);
                    }
                }
                catch (Exception)
                {
                    // After a read failure buffer stays null and the pass is skipped; the loop
                    // ends only when the status leaves the three running states.
                    TotalResearch.Cancel();
                    ResearchProgressChanged?.Invoke(this, TotalResearch);
                }

                if (buffer == null)
                {
                    continue;
                }

                // Until a read returns bytes, every pass sets HasData, restarts and updates the
                // research and reports it, so the research is restarted on each empty pass until
                // data arrives.
                if (!notEmptyData)
                {
                    if (buffer.Any())
                    {
                        notEmptyData = true;
                        TotalResearch.HasData = true;
                    }
                    else
                    {
                        TotalResearch.HasData = false;
                    }
                    TotalResearch.Restart();
                    TotalResearch.Update();
                    ResearchProgressChanged?.Invoke(this, TotalResearch);
                }

                foreach (var datum in buffer)
                {
                    if (_protocol.WakeIsDone())
                    {
                        _protocol.RxInit(WakeProtocol.THIS_ADDR);
                    }

                    var code = _protocol.WakeRx(datum);
                    if (code == WakeProtocol.RxCode.ReceiveOk)
                    {
                        var packet = _protocol.GetRxPacket();
                        // The receiver is reset at once so the next byte starts a fresh frame; the
                        // cloned packet is unaffected.
                        _protocol.RxInit(WakeProtocol.THIS_ADDR);

                        if (packet.RxBuf[(int)WakeProtocol.WakePointers.Cmd] == WakeProtocol.CMD_SEND_DATA)
                        {
                            // The length byte at index 2 sets the payload size, copied from index
                            // 3; WakeRx caps it at 250.
                            var data = new byte[packet.RxBuf[(int)WakeProtocol.WakePointers.Length]];
                            Array.Copy(packet.RxBuf, (int)WakeProtocol.WakePointers.Data, data, 0, data.Length);
                            var received = new System.Collections.Generic.List<double>();
                            // Filtered is cleared for each data packet, so it holds only the
                            // periods found in this packet.
                            TotalResearch.Filtered.Clear();

                            foreach (var item in _numbConverter.ResultArray(data))
                            {
                                received.Add(item);
                            }

                            var txLen = 0;
                            foreach (var item in received)
                            {
                                if (RrCalc.Calculate(item))
                                {
                                    dataSent = DateTime.Now;
                                    txLen = _protocol.WakeTx(txBuf, new byte[] { (byte)(Sound ? 2 : 1) }, 1, WakeProtocol.CMD_SET_OUT, WakeProtocol.THIS_ADDR);

                                    lock (_port)
                                    {
                                        _port.Write(txBuf, 0, txLen);
                                    }

                                    if (TotalResearch.Status == ResearchStatus.InProgress)
                                    {
                                        // Example: periods 800 then 850 leave prev at 850 and add
                                        // 850 and 50 to RRD, 850 to Filtered and
                                        // PeriodToFrequency/850 to Pulse.
                                        if (Math.Abs(prev) < Double.Epsilon)
                                        {
                                            prev = RrCalc.PulsePeriod;
                                        }
                                        else
                                        {
                                            var periodChange = RrCalc.PulsePeriod - prev;
                                            prev = RrCalc.PulsePeriod;
                                            TotalResearch.RRD.Add((int)prev);
                                            TotalResearch.RRD.Add((int)periodChange);

                                            TotalResearch.Filtered.Add((int)prev);
                                            if (prev > 0)
                                            {
                                                TotalResearch.Pulse.Add(PeriodToFrequency / prev);
                                            }
                                        }
                                    }
                                }

                            }

                            // txLen is still 0 only when no beat was found in this packet; then,
                            // if more than TickInterval ms have passed since the last send, a
                            // zero-payload output command goes out.
                            if (txLen == 0)
                            {
                                if ((DateTime.Now - dataSent).TotalMilliseconds > TickInterval)
                                {
                                    dataSent = DateTime.Now;
                                    txLen = _protocol.WakeTx(txBuf, new byte[1], 1, WakeProtocol.CMD_SET_OUT, WakeProtocol.THIS_ADDR);

                                    lock (_port)
                                    {
                                        _port.Write(txBuf, 0, txLen);
                                    }
                                }
                            }

                            // Progress is reported once per data packet, after all its samples.
                            TotalResearch.Update();
                            ResearchProgressChanged?.Invoke(this, TotalResearch);
                        }
                    }
                    else
                    {
                        continue;
                    }
                }
            }
            StopDevice();
        }

        protected override void StopDevice()
        {
            if (_port != null)
            {
                lock (_port)
                {
                    if (_port.IsOpen)
                    {
                        _port.Close();
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The port is closed and base disposal runs only while IsDisposed is false.
            if (!IsDisposed)
            {
                StopDevice();
                base.Dispose(disposing);
            }
        }
        #endregion
    }
}
