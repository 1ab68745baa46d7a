/*
 * Wraps one MelraVex ECG device as a plugin device. The constructor reads sampling settings from
 * an XML file and opens the device in monitoring mode. StartResearchAsync subscribes to the
 * device's data and error events and starts transmission. Device_ReceiveData filters the reference
 * channel and turns detected beats into RR intervals, RR differences and pulse values on
 * TotalResearch. A shared auto-reset handle, set on completion or by CancelResearchAsync, releases
 * a background task that then calls StopDevice, and event wiring and transmission calls are
 * serialized by locking on the device object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using CommonPlugin;
using MelraVex.Devices;

namespace MelravexPlugin
{
    public class MelravexDevice : ADevice
    {
        /// <summary>
        /// Settings read from the XML file; ReferenceChannelIndex selects which entry of each data
        /// packet is analysed.
        /// </summary>
        public class MelravexDeviceConfig
        {
            // Частота дискретизации
            public int Frequency { get; set; }

            // Режим обработки сигнала
            public ECGDeviceMonitoringMode Mode { get; set; }

            // Индекс опорного канала
            public int ReferenceChannelIndex { get; set; }
        }

        private MelravexDeviceConfig _cfg;

        /// <summary>
        /// A relative path, so it is resolved against the process's current directory.
        /// </summary>
        private const string DeviceCfg = "Plugins\\dv_cfg.xml";

        // События
        public override event ResearchProgressChangedHandler ResearchProgressChanged;

        private readonly IECGDevice _device;
        private readonly EventWaitHandle _ewhResearchCompleted;
        
        private readonly Cardio.Model.SampleFilter _sFilter;

        /// <summary>
        /// The previous RR interval; zero means no interval has been seen yet in the current
        /// research.
        /// </summary>
        private double _lastInterval;
        
        public override string SerialNumber { get; }

        public override string DeviceID => string.Empty;


        /// <summary>
        /// IsValid is set only when the configured frequency is among the device's sampling
        /// frequencies and Open returns; otherwise the device is created but left unopened.
        /// </summary>
        public MelravexDevice(ECGDeviceDescriptor desc, DeviceType type = DeviceType.Main) : base(type)
        {

            LoadDeviceConfig();

            SerialNumber = desc.SerialNumber;

            _ewhResearchCompleted = new EventWaitHandle(false, EventResetMode.AutoReset);
            _sFilter = new Cardio.Model.SampleFilter();

            _device = ECGDevice.CreateDevice(desc);

            _device.Mode = ECGDeviceMode.Monitoring; // Standart Monitoring

            _device.MonitoringMode = _cfg.Mode;

            // The device lists frequencies as floats, so the integer setting is cast first; for
            // example, 500 in a list of 125, 250 and 500 gives index 2.
            var freqIndex = _device.SamplingFrequencies.IndexOf((float)_cfg.Frequency);

            if (freqIndex == -1) 
                return;

            _device.SetSamplingFrequencyIndex(freqIndex);
            _device.DirectDataTransmition = true;

            _device.Open();

            IsValid = true;
        }
        

        /// <summary>
        /// On a device error the running research is cancelled and the device is disposed, which
        /// stops transmission and closes it.
        /// </summary>
        private void Device_DeviceError(object sender, DeviceErrorArgs e)
        {
            TotalResearch?.Cancel();
            Dispose();
        }

        private void Device_ReceiveData(object sender, ReceiveDataArgs e)
        {
            // Packets that arrive while no research is running are dropped.
            if (!IsResearchOngoing)
                return;

            var filteredData = new List<double>();
            // Filtered is cleared on every call, so it holds only the intervals found in this
            // packet.
            TotalResearch.Filtered.Clear();

            foreach (var packetValue in e.Data[_cfg.ReferenceChannelIndex])
                filteredData.Add(_sFilter.PutGet(packetValue));

            foreach (var sample in filteredData)
            {
                // Only samples for which RrCalc.Calculate returns true, while the research is
                // still in progress, yield an interval.
                if (!RrCalc.Calculate(sample) || TotalResearch.Status != ResearchStatus.InProgress)
                    continue;

                // The first interval of a research only seeds _lastInterval, because a difference
                // needs two intervals.
                if (Math.Abs(_lastInterval) < double.Epsilon)
                {
                    _lastInterval = RrCalc.PulsePeriod;
                    continue;
                }

                // For example, intervals of 800 then 760 give RRDI -40, and RRD receives 760
                // followed by -40 as integers.
                var RRDI = RrCalc.PulsePeriod - _lastInterval;
                _lastInterval = RrCalc.PulsePeriod;

                TotalResearch.RRD.Add((int) _lastInterval);
                TotalResearch.RRD.Add((int) RRDI);
                TotalResearch.Filtered.Add(_lastInterval);
                // Pulse is added only for a positive interval, which keeps the division away from
                // zero.
                if (_lastInterval > 0) 
                    TotalResearch.Pulse.Add(PeriodToFrequency / _lastInterval);

                Console.WriteLine($"{_lastInterval}, {RRDI}, { PeriodToFrequency / _lastInterval }");
            }

            // After the whole packet, the research is updated and listeners are notified; if the
            // status is Completed, the handle is set so the waiting task stops the device.
            TotalResearch.Update();
            
            // Уведомляем о прогрессе
            ResearchProgressChanged?.Invoke(this, TotalResearch);

            // Уведомляем об окончании
            if (TotalResearch.Status == ResearchStatus.Completed)
                _ewhResearchCompleted.Set();
        }

        /// <summary>
        /// Throws if the file is missing or cannot be deserialized, which aborts the constructor.
        /// </summary>
        private void LoadDeviceConfig()
        {
            var formatter = new XmlSerializer(typeof(MelravexDeviceConfig));
            using (var reader = new StreamReader(DeviceCfg))
                _cfg = (MelravexDeviceConfig)formatter.Deserialize(reader);
        }

        /// <summary>
        /// Sets the handle even when there is no research, so any waiting task goes on to stop the
        /// device.
        /// </summary>
        public override void CancelResearchAsync()
        {
            TotalResearch?.Cancel();
            _ewhResearchCompleted.Set();
        }

        /// <summary>
        /// Clears the interval state and creates a fresh Research, and subscribes before
        /// BeginTransmit so the first packets are handled.
        /// </summary>
        public override void StartResearchAsync(int duration)
        {
            _lastInterval = 0;

            TotalResearch = new Research(duration) { HasData = true };

            lock (_device)
            {
                _device.ReceiveData += Device_ReceiveData;
                _device.DeviceError += Device_DeviceError;

                _device.BeginTransmit();
            }

            // The task resets the handle before waiting, so a signal left over from an earlier
            // research does not stop this one at once.
            Task.Factory.StartNew(() =>
            {
                _ewhResearchCompleted.Reset();
                _ewhResearchCompleted.WaitOne();
                StopDevice();
            });
        }

        /// <summary>
        /// Both handlers are removed before transmission stops; a failure in StopTransmit is only
        /// written to the console, so Dispose still goes on to Close.
        /// </summary>
        protected override void StopDevice()
        {
            lock (_device)
            {
                _device.ReceiveData -= Device_ReceiveData;
                _device.DeviceError -= Device_DeviceError;

                try
                {
                    _device.StopTransmit();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (IsDisposed) 
                return;

            // Stop, close and the base cleanup run under the device lock; the lock is re-entrant,
            // so StopDevice taking it again does not block.
            lock (_device)
            {
                StopDevice();
                _device.Close();
                _device.DirectDataTransmition = false;

                base.Dispose(disposing);
            }
        }
    }
}
