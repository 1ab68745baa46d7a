/*
 * Keeps Devices in step with the USB ECG devices that are plugged in. The constructor wraps each
 * device present at start, then a background task polls every 200 ms. For each new descriptor it
 * adds a MelravexDevice and raises DeviceConnected, and for each vanished one it removes the
 * device and raises DeviceDisconnected. Dispose cancels the polling and waits for it before the
 * base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommonPlugin;
using MelraVex.Devices;

namespace MelravexPlugin
{
    public class MelravexPlugin : APlugin
    {
        #region Constants

        // Частота сканирования наличия подключенных мобильных устройств
        private const int DevicePollingFrequency = 200; // ms

        #endregion

        // События
        public override event DeviceConnectedEventHandler DeviceConnected;
        public override event DeviceDisconnectedEventHandler DeviceDisconnected;

        public override ICollection<IDevice> Devices { get; }

        private readonly CancellationTokenSource _cTokenSource;
        private readonly Task _deviceObserving;

        public MelravexPlugin()
        {
            Devices = new List<IDevice>();

            var currentDevices = ECGDevice.EnumerateDevices(ECGDeviceEnumeratorFlags.USB);

            foreach (var dsc in currentDevices)
            {
                AddDevice(new MelravexDevice(dsc));
            }

            _cTokenSource = new CancellationTokenSource();
            
            _deviceObserving = Task.Factory.StartNew(CheckingTask, _cTokenSource.Token);
        }
        
        protected override void Dispose(bool disposing)
        {
            _cTokenSource.Cancel();
            
            // Blocks until the loop sees the cancellation, which can take up to one polling delay.
            _deviceObserving.Wait();

            base.Dispose(disposing);
        }

        private void CheckingTask()
        {
            // The task keeps its own descriptor list and compares each scan against it with
            // Contains.
            var currentDevices = ECGDevice.EnumerateDevices(ECGDeviceEnumeratorFlags.USB);

            while (!_cTokenSource.IsCancellationRequested)
            {
                // Await
                Task.Delay(DevicePollingFrequency).Wait();

                var tDevices = ECGDevice.EnumerateDevices(ECGDeviceEnumeratorFlags.USB);

                foreach (var dsc in tDevices)
                    if (!currentDevices.Contains(dsc))
                    {
                        // The descriptor is recorded even if AddDevice refuses it, so a rejected
                        // device is not retried; on success the event carries the serial of the
                        // last entry in Devices.
                        currentDevices.Add(dsc);
                        if (AddDevice(new MelravexDevice(dsc)))
                            DeviceConnected?.Invoke(this, DeviceType.Main, Devices.Last().SerialNumber);
                    }

                for (var i = 0; i < currentDevices.Count; i++)
                    if (!tDevices.Contains(currentDevices[i]))
                    {
                        var sn = currentDevices[i].SerialNumber;
                        // Every descriptor with that serial is removed, and devices are removed
                        // from Devices only when it is a List.
                        var delCount = currentDevices.RemoveAll(x => x.SerialNumber.Equals(sn));
                        (Devices as List<IDevice>)?.RemoveAll(x => x.SerialNumber.Equals(sn));
                        DeviceDisconnected?.Invoke(this, DeviceType.Main, sn);
                        // Steps back by the number removed so the entry that moved into slot i is
                        // checked next; for example, at i = 2 with one removal, i becomes 1 and
                        // the increment brings it back to 2.
                        i -= delCount;
                    }
            }
        }
    }
}
