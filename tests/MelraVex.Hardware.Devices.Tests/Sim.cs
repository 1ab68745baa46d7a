/*
 * Builds raw USB descriptors by hand and plugs simulated devices carrying them into a
 * SimUsbDriver. Each device gets a vendor-request handler that answers the device-side lock
 * requests and can pass every other request down a chain. The small device classes derive from the
 * library's device bases so a creator delegate can build them from UsbConstructorArgs, and some
 * expose base members for tests to inspect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelraVex.Hardware.Devices;
using MelraVex.Hardware.Devices.Base;
using MelraVex.Hardware.Usb;
using SimUsb;

namespace MelraVex.Hardware.Devices.Tests
{
    /// <summary>Simulated USB devices: raw descriptors and the test devices opened on them.</summary>
    static class Sim
    {
        /// <summary>
        /// Standard 18-byte device descriptor: USB 2.00, vendor-specific class, 64-byte control
        /// packets, VID and PID little-endian at bytes 8 to 11, string indexes 1, 2 and 3 for
        /// manufacturer, product and serial, and one configuration. Byte 14 is the manufacturer
        /// index that the Romanov test rewrites.
        /// </summary>
        public static byte[] DeviceDescriptor(ushort vid, ushort pid) =>
            new byte[] { 18, 1, 0, 2, 0xFF, 0, 0, 64, (byte)vid, (byte)(vid >> 8), (byte)pid, (byte)(pid >> 8), 0, 1, 1, 2, 3, 1 };

        public static byte[] Endpoint(byte address, byte attributes, ushort maxPacketSize) =>
            new byte[] { 7, 5, address, attributes, (byte)maxPacketSize, (byte)(maxPacketSize >> 8), 1 };

        public static byte[] Configuration(params byte[][] endpoints)
        {
            // A single interface 0 with vendor-specific class, declaring as many endpoints as are
            // passed in.
            var body = new List<byte> { 9, 4, 0, 0, (byte)endpoints.Length, 0xFF, 0, 0, 0 };
            foreach (var ep in endpoints) body.AddRange(ep);
            // wTotalLength counts the 9-byte configuration header plus the interface and endpoint
            // bytes: with one endpoint, 9 + 9 + 7 = 25.
            int total = 9 + body.Count;
            return new byte[] { 9, 2, (byte)total, (byte)(total >> 8), 1, 1, 0, 0x80, 50 }.Concat(body).ToArray();
        }

        /// <summary>Plugs a device with serial string 3 into the driver.</summary>
        public static SimUsbDeviceModel Add(SimUsbDriver driver, ushort vid, ushort pid, string serial, SimVendorRequestHandler handler, params byte[][] endpoints)
        {
            var model = driver.Add(new SimUsbDeviceModel(DeviceDescriptor(vid, pid), Configuration(endpoints)));
            model.SetString(1, "MelraVex");
            model.SetString(3, serial);
            model.VendorRequestHandler = handler;
            return model;
        }

        /// <summary>Answers the Tordeno lock protocol: 0xC1 -> 1, 0xC2 -> 0; other requests go to next.</summary>
        public static SimVendorRequestHandler Tordeno(List<byte> log = null, SimVendorRequestHandler next = null) => (isIn, req, value, index, data) =>
        {
            // Every request is logged, including the ones forwarded to next, so a log shows the
            // full order of requests.
            log?.Add(req);
            if (req == 0xC1) return new byte[] { 1 };
            if (req == 0xC2) return new byte[] { 0 };
            return next?.Invoke(isIn, req, value, index, data);
        };
    }

    class TordenoDevice : TordenoUsbSylaRix
    {
        public TordenoDevice(UsbConstructorArgs args) : base(args) { }
        public IUsbDevice Usb => usbDeviceInterface;
        public IUsbDevice PowerUnit => usbPowerUnit;
        public IMemory CreateEeprom() => new EepromMemoryUsbVendReqE0(this);
    }

    class TordenoExtDevice : TordenoUsbSylaRixExt
    {
        public TordenoExtDevice(UsbConstructorArgs args) : base(args) { }
        public UsbSpeed Speed => usbDeviceSpeed;
    }

    class RomanovDevice : RomanovUsbSylaRix
    {
        public RomanovDevice(UsbConstructorArgs args) : base(args) { }
    }

    /// <summary>A device class without a device-side lock of its own.</summary>
    class PlainDevice : UsbSylaRix
    {
        public PlainDevice(UsbConstructorArgs args) : base(args) { }
    }
}
