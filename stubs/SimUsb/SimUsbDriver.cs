// Stand-in (stubs/SimUsb): simulated USB driver in place of the Windows USB drivers (EzUsb, CyUsb,
// WinUsb, LibUsb). It enumerates the device models plugged into it; the real layer of MelraVex.Hardware.Usb
// (descriptor parser, configuration tree, UsbHelper) runs on top.
using System.Collections.Generic;
using MelraVex.Hardware.Usb;

namespace SimUsb
{
    /// <summary>
    /// Simulated USB driver: each enumeration opens a new device object for every model in
    /// <see cref="Devices"/>. Add it to a driver list (e.g. NSUSB2.Drivers) or pass it where a
    /// <see cref="UsbDriver"/> is asked for.
    /// </summary>
    public class SimUsbDriver : UsbDriver
    {
        /// <summary>The plugged-in devices; removing a model unplugs it.</summary>
        public readonly List<SimUsbDeviceModel> Devices = new List<SimUsbDeviceModel>();

        /// <summary>Restrictions reported to the code above (and honoured by it).</summary>
        private readonly UsbDriverRestrictions restrictions;

        public SimUsbDriver(UsbDriverRestrictions restrictions = 0)
        {
            this.restrictions = restrictions;
        }

        /// <summary>Plugs in a device model.</summary>
        public SimUsbDeviceModel Add(SimUsbDeviceModel model)
        {
            lock (Devices) Devices.Add(model);
            model.IsConnected = true;
            return model;
        }

        /// <summary>Unplugs a device model: open device objects report ERROR_DEVICE_NOT_CONNECTED.</summary>
        public void Remove(SimUsbDeviceModel model)
        {
            lock (Devices) Devices.Remove(model);
            model.IsConnected = false;
        }

        public override IEnumerable<IUsbDevice> DevicesEnumerator
        {
            get
            {
                SimUsbDeviceModel[] models;
                lock (Devices) models = Devices.ToArray();
                foreach (var model in models)
                    yield return new SimUsbDevice(this, model);
            }
        }

        public override string Name
        {
            get { return "SimUsb"; }
        }

        public override UsbDriverRestrictions DriverRestrictions
        {
            get { return restrictions; }
        }
    }
}
